/*
 * A form letting the user pick a folder from a tree rooted at "\", with the chosen path shown in a
 * text box. The root's direct subfolders are read on load; deeper levels are read only when a node
 * is first expanded, by swapping its placeholder child for real subfolder nodes. Selecting a node
 * copies its path into the text box, which SelectedPath reads and writes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace NiceTracker.Config
{
	/// <summary>
	/// Summary description for FolderDialog.
	/// </summary>
	public class FolderDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TreeView treeViewFolders;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.TextBox textBoxPath;
		private const string ROOT_PATH	= "\\";
		private FolderTreeNode rootNode = null;

		/// <summary>
		/// Indices into imageList1's two images, in the order they are added.
		/// </summary>
		private const int icoClosed = 0;
		private const int icoOpen = 1;
	
		public FolderDialog()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FolderDialog));
			this.treeViewFolders = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList();
			this.textBoxPath = new System.Windows.Forms.TextBox();
			// 
			// treeViewFolders
			// 
			this.treeViewFolders.Enabled = ((bool)(resources.GetObject("treeViewFolders.Enabled")));
			this.treeViewFolders.ImageIndex = ((int)(resources.GetObject("treeViewFolders.ImageIndex")));
			this.treeViewFolders.ImageList = this.imageList1;
			this.treeViewFolders.Location = ((System.Drawing.Point)(resources.GetObject("treeViewFolders.Location")));
			this.treeViewFolders.SelectedImageIndex = ((int)(resources.GetObject("treeViewFolders.SelectedImageIndex")));
			this.treeViewFolders.Size = ((System.Drawing.Size)(resources.GetObject("treeViewFolders.Size")));
			this.treeViewFolders.Text = resources.GetString("treeViewFolders.Text");
			this.treeViewFolders.Visible = ((bool)(resources.GetObject("treeViewFolders.Visible")));
			this.treeViewFolders.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewFolders_AfterSelect);
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList1.ImageSize")));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
			this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
			// 
			// textBoxPath
			// 
			this.textBoxPath.Enabled = ((bool)(resources.GetObject("textBoxPath.Enabled")));
			this.textBoxPath.Font = ((System.Drawing.Font)(resources.GetObject("textBoxPath.Font")));
			this.textBoxPath.Location = ((System.Drawing.Point)(resources.GetObject("textBoxPath.Location")));
			this.textBoxPath.MaxLength = ((int)(resources.GetObject("textBoxPath.MaxLength")));
			this.textBoxPath.Multiline = ((bool)(resources.GetObject("textBoxPath.Multiline")));
			this.textBoxPath.PasswordChar = ((char)(resources.GetObject("textBoxPath.PasswordChar")));
			this.textBoxPath.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxPath.ScrollBars")));
			this.textBoxPath.Size = ((System.Drawing.Size)(resources.GetObject("textBoxPath.Size")));
			this.textBoxPath.Text = resources.GetString("textBoxPath.Text");
			this.textBoxPath.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxPath.TextAlign")));
			this.textBoxPath.Visible = ((bool)(resources.GetObject("textBoxPath.Visible")));
			this.textBoxPath.WordWrap = ((bool)(resources.GetObject("textBoxPath.WordWrap")));
			// 
			// FolderDialog
			// 
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.textBoxPath);
			this.Controls.Add(this.treeViewFolders);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.Load += new System.EventHandler(this.FolderDialog_Load);

		}
		#endregion


		private void FolderDialog_Load(object sender, System.EventArgs e)
		{         
			// The root is marked loaded because its children are read right here, so BeforeExpand
			// must not read them again.
			rootNode				= new FolderTreeNode(ROOT_PATH, ROOT_PATH);
			rootNode.Loaded			=	true;
			rootNode.ImageIndex		=	icoOpen;         
			treeViewFolders.Nodes.Add(rootNode);

			prepareFolders(rootNode);

			treeViewFolders.SelectedNode = rootNode;
			rootNode.Expand();

			// Attached only after the root is expanded, so that initial Expand does not reach the
			// handler.
			treeViewFolders.BeforeExpand += new TreeViewCancelEventHandler(treeViewFolders_BeforeExpand);
		}


		/// <summary>
		/// Reads one level only. Each subfolder gets a placeholder child so the tree shows an
		/// expand marker before its contents are read. A folder that may not be read shows none.
		/// </summary>
		private void prepareFolders(FolderTreeNode folderTreeNode) 
		{
			string currentPath = folderTreeNode.FolderPath;
			string [] subFolders = new string[0];
			try
			{
				subFolders = Directory.GetDirectories(currentPath);
			}
			catch (UnauthorizedAccessException)
			{
			}

			foreach (string subFolder in subFolders)
			{
                
				FolderTreeNode subNode	= new FolderTreeNode(getFolderName(subFolder), subFolder);

				folderTreeNode.Nodes.Add(subNode);
				subNode.ImageIndex			= icoClosed;

				FolderTreeNode dummyNode	= new FolderTreeNode("", "");
				dummyNode.IsDummy			= true;
				subNode.Nodes.Add(dummyNode);           
			}
		}

		private void treeViewFolders_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			FolderTreeNode expandingNode	= (FolderTreeNode) e.Node;
			// Loaded keeps each folder from being read twice; collapsing and re-expanding reuses
			// the nodes already built.
			if (!expandingNode.Loaded) 
			{
				// Every unloaded node other than the root was given one placeholder child at index
				// 0, which is removed before the real children are added.
				FolderTreeNode dummyNode = (FolderTreeNode)expandingNode.Nodes[0];
				if (dummyNode.IsDummy) expandingNode.Nodes.RemoveAt(0);

				prepareFolders(expandingNode);
				expandingNode.Loaded = true;        
			}
		}    
    
		private void treeViewFolders_AfterSelect(object sender, TreeViewEventArgs e)
		{
			FolderTreeNode selectedNode	= (FolderTreeNode) e.Node;
			textBoxPath.Text		=	selectedNode.FolderPath;     
		}    

		/// <summary>
		/// Returns the text after the last backslash, e.g. "\Windows\Fonts" gives "Fonts"; the
		/// one-character root "\" is returned as is.
		/// </summary>
		private string getFolderName(string str)
		{
			int ndx		= str.LastIndexOf('\\');
			if((ndx != -1) && (str.Length > 1))
			{
				int pos		= ndx + 1;
				int len		= str.Length - pos;
				return str.Substring(pos, len);
			}
			else
			{
				return str;
			}
		}     
    
		/// <summary>
		/// Drops one leading backslash, e.g. "\Temp" becomes "Temp"; a lone "\" is left unchanged.
		/// </summary>
		private string stripExtraSlash(string str)
		{
			string s = "";
			if(str.Length > 1 && str[0] == '\\')
			{
				s = str.Substring(1, str.Length - 1);
			}
			else
			{
				s = str;
			}
			return s;      		
		}
    
    
		public string SelectedPath
		{
			get {return textBoxPath.Text;}
			// A path that does not exist falls back to the root; this setter does not change which
			// tree node is selected.
			set
			{
				if (Directory.Exists(value))
				{
					textBoxPath.Text	= value;
				}else{
					textBoxPath.Text	= ROOT_PATH;
				}
			}
		}    
	}
}
