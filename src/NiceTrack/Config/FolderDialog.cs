using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using System.IO;
using NiceTrack.Libraries;

namespace NiceTrack.Config
{
	/// <summary>
	/// The form that is used to display the folder selection interface
	/// </summary>
	public class FolderDialog : System.Windows.Forms.Form
	{
		/// <summary>
		/// Constants that identify the two icons used in the
		/// folder selection treeview, closed and opened.
		/// </summary>
		private static readonly string ROOT_PATH = Path.DirectorySeparatorChar.ToString();
		/// <summary>
		/// These must follow the order the two images are added to imageList1.
		/// </summary>
		private const int icoClosed = 0;
		private const int icoOpen = 1;

		/// <summary>
		/// The instance of the FolderTreeView object, used to view
		/// the folders
		/// </summary>
		private System.Windows.Forms.TreeView treeViewFolders;
		
		/// <summary>
		/// The image list object, used to hold the two images displayed next
		/// to the folder names.
		/// </summary>
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.TextBox textBoxPath;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemOK;
		
		/// <summary>
		/// The root node of the folder tree
		/// </summary>
		private FolderTreeNode rootNode = null;

		public FolderDialog()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FolderDialog));
            this.treeViewFolders = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.textBoxPath = new System.Windows.Forms.TextBox();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuItemOK = new System.Windows.Forms.MenuItem();
            this.mainMenu1.MenuItems.Add(this.menuItemOK);
            this.menuItemOK.Text = "OK";
            this.menuItemOK.Click += new System.EventHandler(this.buttonOK_Click);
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
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.imageList1.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList1.ImageSize")));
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
            this.Menu = this.mainMenu1;
            this.Text = resources.GetString("$this.Text");
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
            this.Load += new System.EventHandler(this.FolderDialog_Load);

        }
		#endregion

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			this.Close();
		}

		/// <summary>
		/// The root is marked Loaded so BeforeExpand never rereads it. prepareFolders fills it
		/// right here instead.
		/// </summary>
		private void FolderDialog_Load(object sender, System.EventArgs e)
		{
			//create the root node of the tree, do not load the children...
			rootNode = new FolderTreeNode(ROOT_PATH, ROOT_PATH);
			rootNode.Loaded = true;
			rootNode.ImageIndex = icoOpen;
			treeViewFolders.Nodes.Add(rootNode);

			//enumerate tree now...
			prepareFolders(this.rootNode);

			//select and expand the root node
			treeViewFolders.SelectedNode = rootNode;				
			rootNode.Expand();
			// The handler is attached only after the root is expanded. Expanding the root
			// therefore never runs the lazy loader, and the root was already filled above.
			treeViewFolders.BeforeExpand += new TreeViewCancelEventHandler(treeViewFolders_BeforeExpand);

		}

		/// <summary>
		/// This function enumerates folders on the device on the fly.
		/// The folder path is acquired from the folderTreeNode.FolderPath.
		/// For every folder found, a new FolderTreeNode is created and added
		/// to the folderTreeNode passed as a parameter as folderTreeNode.Nodes.Add(childNode).
		/// The new node's ImageIndex should be set to icoClose.  Each found folder
		/// should also be added with a dummy node just so the plus appears next to
		/// the item in the TreeView. 
		/// The found folder name is acquired from the getFolderName method. 
		/// A folder that may not be read shows no subfolders.
		/// </summary>
		/// <param name="folderTreeNode"></param>
		private void prepareFolders(FolderTreeNode folderTreeNode)
		{
			string currentPath = folderTreeNode.FolderPath;

			string[] dirs = new string[0];
			try
			{
				dirs = Directory.GetDirectories(currentPath);
			}
			catch (UnauthorizedAccessException)
			{
			}

			foreach(string dir in dirs)
			{
				FolderTreeNode newNode = new FolderTreeNode(getFolderName(dir), dir);
				folderTreeNode.Nodes.Add(newNode);
				// Each subfolder shows the closed icon; the parent keeps its own.
				newNode.ImageIndex = icoClosed;

				//add dummy node
				FolderTreeNode dummyNode = new FolderTreeNode("", "");
				dummyNode.IsDummy = true;
				newNode.Nodes.Add(dummyNode);	
			}			
		}
		

		private void treeViewFolders_BeforeExpand(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
		{
			FolderTreeNode folderClicked = e.Node as FolderTreeNode;			

			// Loaded keeps a folder from being read twice. Reading it again would add duplicate
			// children on every expand.
			if (!folderClicked.Loaded)
			{
				//expand items under the selected folder.
				if ((folderClicked.Nodes[0] as FolderTreeNode).IsDummy)
				{
					//remove the dummy node
					folderClicked.Nodes.RemoveAt(0);					
				}
				
				prepareFolders(folderClicked);					
				folderClicked.Loaded = true;
			}
		}


		private void treeViewFolders_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			FolderTreeNode FolderClicked = e.Node as FolderTreeNode;
			// SelectedPath returns this text, so it always mirrors the last selected node.
			textBoxPath.Text = FolderClicked.FolderPath;
		}

		/// <summary>
		/// Gets the last folder name of a path.
		/// </summary>
		/// <param name="str"></param>
		/// <returns></returns>
		private string getFolderName(string str)
		{
			//find the last separator and extract the rest
			int lastPos = str.LastIndexOf(Path.DirectorySeparatorChar);

			
			// "\Windows\Fonts" gives "Fonts". A one-character path such as "\" is returned as is.
			if (lastPos != -1 && str.Length > 1) 
			{
				int start = lastPos + 1;
				int  length = str.Length-start;
			    return str.Substring(start,length);
			}
			
			return str;			
		}

		private string stripExtraSlash(string str)
		{
			string ret = "";
			
			// "\Temp" gives "Temp". A lone "\" is kept.
			if (str.Length > 1 && str[0] == '\\') ret = str.Substring(1,str.Length-1);
			else ret = str;

			return ret;
		}

		/// <summary>
		/// Gets or sets the selected path.
		/// </summary>
		/// <value>The selected path.</value>
		public string SelectedPath
		{
			get
			{
                return textBoxPath.Text;
			}
			set
			{
				// A path that does not exist, or null, falls back to the root. Only the text box
				// changes, not the tree selection.
				if (Directory.Exists(value)) textBoxPath.Text = value;
				else textBoxPath.Text = ROOT_PATH;
			}
		}
	}
}
