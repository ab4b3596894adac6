/*
 * Lets the user choose which cells belong to an event. On load, it reads every row of
 * CellDB.DTCells, keeps the rows that have a description, sorts them and lists them as available
 * cells. It also lists the cells the event already has. Add and Remove edit the chosen list and
 * its list box together. OK closes the form with DialogResult.OK, and the caller then reads
 * SelectedCells.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;
using NiceTrack.Events;

namespace NiceTrack
{
	public class CellChooserForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemOK;
		private System.Windows.Forms.Label labelAvailable;
		private System.Windows.Forms.Label labelEventCells;
		private System.Windows.Forms.ListBox listBoxEventCells;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.ListBox listBoxCells;

		/// <summary>
		/// Holds only cells with a non-empty description, in the same order as listBoxCells, so a
		/// list box index picks the matching cell.
		/// </summary>
		private ArrayList alCells = new ArrayList();
		/// <summary>
		/// Stays parallel to listBoxEventCells; every add or remove changes both at the same index.
		/// </summary>
		private ArrayList alSelectedCells = new ArrayList();

		private EventBase eventBase = null;

		public CellChooserForm()
		{		
			InitializeComponent();
		}

		public CellChooserForm(EventBase evtBase)
		{
			eventBase = evtBase;
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			base.Dispose (disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CellChooserForm));
			this.listBoxCells = new System.Windows.Forms.ListBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemOK = new System.Windows.Forms.MenuItem();
			this.mainMenu1.MenuItems.Add(this.menuItemOK);
			this.menuItemOK.Text = "OK";
			this.menuItemOK.Click += new System.EventHandler(this.buttonOk_Click);
			this.listBoxEventCells = new System.Windows.Forms.ListBox();
			this.labelAvailable = new System.Windows.Forms.Label();
			this.labelEventCells = new System.Windows.Forms.Label();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			// 
			// listBoxCells
			// 
			this.listBoxCells.Enabled = ((bool)(resources.GetObject("listBoxCells.Enabled")));
			this.listBoxCells.Font = ((System.Drawing.Font)(resources.GetObject("listBoxCells.Font")));
			this.listBoxCells.Location = ((System.Drawing.Point)(resources.GetObject("listBoxCells.Location")));
			this.listBoxCells.Size = ((System.Drawing.Size)(resources.GetObject("listBoxCells.Size")));
			this.listBoxCells.Visible = ((bool)(resources.GetObject("listBoxCells.Visible")));
			// 
			// listBoxEventCells
			// 
			this.listBoxEventCells.Enabled = ((bool)(resources.GetObject("listBoxEventCells.Enabled")));
			this.listBoxEventCells.Font = ((System.Drawing.Font)(resources.GetObject("listBoxEventCells.Font")));
			this.listBoxEventCells.Location = ((System.Drawing.Point)(resources.GetObject("listBoxEventCells.Location")));
			this.listBoxEventCells.Size = ((System.Drawing.Size)(resources.GetObject("listBoxEventCells.Size")));
			this.listBoxEventCells.Visible = ((bool)(resources.GetObject("listBoxEventCells.Visible")));
			// 
			// labelAvailable
			// 
			this.labelAvailable.Enabled = ((bool)(resources.GetObject("labelAvailable.Enabled")));
			this.labelAvailable.Font = ((System.Drawing.Font)(resources.GetObject("labelAvailable.Font")));
			this.labelAvailable.Location = ((System.Drawing.Point)(resources.GetObject("labelAvailable.Location")));
			this.labelAvailable.Size = ((System.Drawing.Size)(resources.GetObject("labelAvailable.Size")));
			this.labelAvailable.Text = resources.GetString("labelAvailable.Text");
			this.labelAvailable.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelAvailable.TextAlign")));
			this.labelAvailable.Visible = ((bool)(resources.GetObject("labelAvailable.Visible")));
			// 
			// labelEventCells
			// 
			this.labelEventCells.Enabled = ((bool)(resources.GetObject("labelEventCells.Enabled")));
			this.labelEventCells.Font = ((System.Drawing.Font)(resources.GetObject("labelEventCells.Font")));
			this.labelEventCells.Location = ((System.Drawing.Point)(resources.GetObject("labelEventCells.Location")));
			this.labelEventCells.Size = ((System.Drawing.Size)(resources.GetObject("labelEventCells.Size")));
			this.labelEventCells.Text = resources.GetString("labelEventCells.Text");
			this.labelEventCells.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelEventCells.TextAlign")));
			this.labelEventCells.Visible = ((bool)(resources.GetObject("labelEventCells.Visible")));
			// 
			// buttonAdd
			// 
			this.buttonAdd.Enabled = ((bool)(resources.GetObject("buttonAdd.Enabled")));
			this.buttonAdd.Font = ((System.Drawing.Font)(resources.GetObject("buttonAdd.Font")));
			this.buttonAdd.Location = ((System.Drawing.Point)(resources.GetObject("buttonAdd.Location")));
			this.buttonAdd.Size = ((System.Drawing.Size)(resources.GetObject("buttonAdd.Size")));
			this.buttonAdd.Text = resources.GetString("buttonAdd.Text");
			this.buttonAdd.Visible = ((bool)(resources.GetObject("buttonAdd.Visible")));
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			// 
			// buttonRemove
			// 
			this.buttonRemove.Enabled = ((bool)(resources.GetObject("buttonRemove.Enabled")));
			this.buttonRemove.Font = ((System.Drawing.Font)(resources.GetObject("buttonRemove.Font")));
			this.buttonRemove.Location = ((System.Drawing.Point)(resources.GetObject("buttonRemove.Location")));
			this.buttonRemove.Size = ((System.Drawing.Size)(resources.GetObject("buttonRemove.Size")));
			this.buttonRemove.Text = resources.GetString("buttonRemove.Text");
			this.buttonRemove.Visible = ((bool)(resources.GetObject("buttonRemove.Visible")));
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			// 
			// CellChooserForm
			// 
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.listBoxCells);
			this.Controls.Add(this.listBoxEventCells);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.labelEventCells);
			this.Controls.Add(this.labelAvailable);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Menu = this.mainMenu1;
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.Load += new System.EventHandler(this.CellChooserForm_Load);

		}
		#endregion

		private void CellChooserForm_Load(object sender, System.EventArgs e)
		{		
			bool bWarn = refreshSelectedCells();
			
			if(bWarn)
				MessageBox.Show("Some cells have no names and will be omitted from this " +
					"list." );
		}

		private bool refreshSelectedCells()
		{
			alCells.Clear();
			alSelectedCells.Clear();
			listBoxCells.Items.Clear();
			listBoxEventCells.Items.Clear();

			bool bWarn = false;

			// A row with an empty description is skipped and only sets the flag, so the load
			// handler shows one warning however many rows are skipped.
			foreach(DataRow dr in CellDB.DTCells.Rows)
			{
				GSMCell gsmCell = new GSMCell(dr);
 
				if(gsmCell.Description != "")
				{ 
					alCells.Add(gsmCell);
				}
				else
					bWarn = true;
			}

			// Sorting comes before filling the list box, so the list and the box share one order.
			alCells.Sort(new GSMCellComparer());

			foreach(GSMCell gsmCell in alCells)
				listBoxCells.Items.Add(gsmCell.Description);
			
			foreach(GSMCell gsmCell in eventBase.ListCells())
			{
				// The event's cells get their descriptions looked up from CellDB before they are
				// shown.
				gsmCell.Description = CellDB.GetCellDescription(gsmCell);
				alSelectedCells.Add(gsmCell);
				listBoxEventCells.Items.Add(gsmCell.Description);
			}



			return bWarn;
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			if(listBoxCells.SelectedIndex != -1)
			{
				GSMCell gsmCell = alCells[listBoxCells.SelectedIndex] as GSMCell;

				alSelectedCells.Add(gsmCell);
				listBoxEventCells.Items.Add(gsmCell.Description);

			}
			else
			{
				MessageBox.Show("Please select a cell");
			}
		}

		private void buttonRemove_Click(object sender, System.EventArgs e)
		{
			if(listBoxEventCells.SelectedIndex != -1)
			{
				if(MessageBox.Show("Are you sure you want to delete this cell?", "Delete cell", 
					MessageBoxButtons.YesNo, MessageBoxIcon.Question, 
					MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					// The selected index is read here before the list box item is removed, because
					// removing that item changes SelectedIndex.
					alSelectedCells.RemoveAt(listBoxEventCells.SelectedIndex);
					listBoxEventCells.Items.RemoveAt(listBoxEventCells.SelectedIndex);
				}
			}
			else
			{
				MessageBox.Show("Please select a cell");
			}
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// A caller that used ShowDialog can test for OK before reading SelectedCells.
			this.DialogResult = DialogResult.OK;
			Close();
		}

		public ICollection SelectedCells
		{
			get 
			{
				return alSelectedCells;
			}
		}
	}
}
