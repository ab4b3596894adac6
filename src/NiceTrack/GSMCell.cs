/*
 * Holds one GSM cell as five string fields (N, Stat, LAC, CI, Operator). They are filled by the
 * constructor arguments, from a DataRow, or by parsing a dash-separated string, and ToString
 * writes them back in braces. A separate comparer orders cells by their description.
 */
using System;

namespace NiceTrack
{
	//							CID
	//	SCELL (nSCell, Score, LAC, CID, oper)
	public class GSMCell
	{
		private string description="";
		private string extId="";
		//SCELL
		public string N="";
		public string Stat="";
		public string LAC="";
		public string CI="";
		public string Operator="";
		
		public GSMCell()
		{
		}
		public GSMCell(string inN,string inStat,string inLAC,string inCI, string op)
		{
			N=inN;
			Stat=inStat;
			LAC=inLAC;
			CI=inCI;
			Operator=op;
		}
		public GSMCell(System.Data.DataRow dr)
		{
			// Each column is read only if present, so absent columns leave the field empty, except
			// operator, which falls back to CellTrack.OperatorCode.
			if(dr.Table.Columns.Contains("description")) description=dr["description"].ToString();
			if(dr.Table.Columns.Contains("extId")) extId=dr["extId"].ToString();
			if(dr.Table.Columns.Contains("n")) N=dr["n"].ToString();
			if(dr.Table.Columns.Contains("stat")) Stat=dr["stat"].ToString();
			if(dr.Table.Columns.Contains("lac")) LAC=dr["lac"].ToString();
			if(dr.Table.Columns.Contains("ci")) CI=dr["ci"].ToString();
			if(dr.Table.Columns.Contains("operator")) Operator=dr["operator"].ToString();	else Operator=CellTrack.OperatorCode;
		}

		public string Description
		{
			set {description=value;}
			get {return description;}
		}
		public void ConfigureByString(string configString)
		{
			// Parse da string da configuração
			//					01234567890123.....
			//# Desconhecido;{9-1-51041-135-724}
			string tmp = configString.Replace(" ","");
			// Spaces are removed first; "9-1-51041-135" fills four fields and takes Operator from
			// CellTrack.OperatorCode, while fewer than four parts leaves every field unchanged.
			string[] setup = tmp.Split('-');
			if(setup.Length>=4)
			{
				N=setup[0];
				Stat=setup[1];
				LAC=setup[2];
				CI=setup[3];
				if(setup.Length>4) Operator=setup[4]; else Operator=CellTrack.OperatorCode;
			}

		}

		public override string ToString()
		{
			return("{"+	N+"-"+
				Stat+"-"+
				LAC+"-"+
				CI+"-"+
				Operator+"}");
		}
	}
	/// <summary>
	/// Class CellsArrayComparer. Comparador dos itens nas GSMCell.cellArray
	/// </summary>
	public class GSMCellComparer: System.Collections.IComparer  
	{
		int System.Collections.IComparer.Compare( Object x, Object y )  
		{
			GSMCell tx = x as GSMCell;
			GSMCell ty = y as GSMCell;
			// Orders by the string's culture-sensitive CompareTo on Description.
			return tx.Description.CompareTo(ty.Description);
		}

	}

	
}
