/*
 * A tree node that carries a folder's display name and full path, plus flags telling whether its
 * children were read and whether it is a placeholder.
 */
using System.Windows.Forms;

namespace NiceTrack.Config
{
	/// <summary>
	/// Summary description for FolderTreeNode.
	/// </summary>
	public class FolderTreeNode : TreeNode
	{
		public string FolderName	= "";
		public string FolderPath	= "";
		public bool Loaded			= false;
		public bool IsDummy			= false;
    
		public FolderTreeNode()
		{			
		}
    
    
		public FolderTreeNode(string name, string path)
		{
			Text				= name;
			FolderName			= name;
			FolderPath			= path;          
		}    
	}
}
