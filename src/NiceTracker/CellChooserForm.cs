using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using System.Data;

namespace NiceTracker
{
	public class CellChooserForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label labelAvailable;
		private System.Windows.Forms.Label labelEventCells;
		private System.Windows.Forms.ListBox listBoxEventCells;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.ListBox listBoxCells;

		private ArrayList alCells = new ArrayList();
		private ArrayList alSelectedCells = new ArrayList();

		private NiceTracker.Events.EventBase eventBase = null;

		 	
		public CellChooserForm()
		{
			// required call for the windows form designer
			InitializeComponent();
		}

		public CellChooserForm(NiceTracker.Events.EventBase evtBase)
		{
			eventBase = evtBase;
			InitializeComponent();
		}

		// overrides form dispose method
		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		// required method for designer support to load components, do not edit
		// the contents of this method with the code editor
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CellChooserForm));
			this.listBoxCells = new System.Windows.Forms.ListBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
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
			bool r = refreshSelectedCells();

			if ( r )
			{
				MessageBox.Show( "Some cells have no names and will be omitted from this list." );
			}

		}

		private bool refreshSelectedCells()
		{
			// clear lists
			alCells.Clear();
			alSelectedCells.Clear();
			listBoxCells.Items.Clear();
			listBoxEventCells.Items.Clear();

			bool anyemptynames = false;

			// Load DB cells
			GSMCell dbcellitem;
			foreach ( DataRow dr in CellDB.DTCells.Rows )
			{
				// put each one into an array list
				dbcellitem = new GSMCell( dr );

				if ( dbcellitem.Description != "" )
					this.alCells.Add( dbcellitem );
				else
					anyemptynames = true;
			}

			// sort
			this.alCells.Sort( new GSMCellComparer() );

			// insert into 
			foreach( GSMCell c in this.alCells )
			{
				// put in display
				this.listBoxCells.Items.Add( c.Description );
			}

            foreach (GSMCell ec in eventBase.ListCells())
            {
                ec.Description = CellDB.GetCellDescription( ec );

				// add it to the eventcells list
				this.alSelectedCells.Add( ec );

				// put into display
				this.listBoxEventCells.Items.Add( ec.Description );
            }
 
			return anyemptynames;
		}


		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			if ( this.listBoxCells.SelectedIndex != -1 )
			{
				// add selected cell to eventcells list
				GSMCell newcell = alCells[this.listBoxCells.SelectedIndex] as GSMCell;

				this.alSelectedCells.Add( newcell );

				// add the item to the list selection
				this.listBoxEventCells.Items.Add( newcell.Description );
			}
			else
				MessageBox.Show("Please select a cell");
			
		}

		private void buttonRemove_Click(object sender, System.EventArgs e)
		{
			if ( this.listBoxEventCells.SelectedIndex != -1 )
			{
				// confirm
				DialogResult response = MessageBox.Show("Are you sure you want to delete this cell?", "Delete cell", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);

				if ( response == DialogResult.Yes )
				{
					// remove selected cell from eventcells list
					alSelectedCells.RemoveAt( this.listBoxEventCells.SelectedIndex );
					this.listBoxEventCells.Items.RemoveAt( this.listBoxEventCells.SelectedIndex );

				}
			}
			else
				MessageBox.Show("Please select a cell");
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// close and return OK
			this.DialogResult = DialogResult.OK;
			this.Close();
		
		}

		public ICollection SelectedCells
		{
			get { return alSelectedCells; }
		}
		
	}
}
