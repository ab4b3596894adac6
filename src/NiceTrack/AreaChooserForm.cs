/*
 * A dialog for choosing the areas that belong to one event: a left list shows every named area and
 * a right list shows the event's areas. On load, refreshSelectedAreas builds GSMCell objects from
 * the CellDB.DTAreas rows and sorts the named ones into the left list. It then fills the right
 * list from eventBase.ListAreas(). Add and Remove keep alSelectedAreas and the right list box in
 * step. OK closes the dialog with DialogResult.OK, and the caller then reads SelectedAreas.
 */
using System; 
using System.Collections;
using System.ComponentModel; 
using System.Drawing; 
using System.Data; 
using System.Windows.Forms;
using System.Text; 

using NiceTrack.Events;

namespace NiceTrack
{
	public class AreaChooserForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemOK;
		private System.Windows.Forms.Label labelAvailable;
		private System.Windows.Forms.Label labelEventAreas;
		private System.Windows.Forms.ListBox listBoxEventAreas;
		private System.Windows.Forms.Button buttonAdd;
		private System.Windows.Forms.Button buttonRemove;
		private System.Windows.Forms.ListBox listBoxAreas;
		/// <summary>
		/// Holds only the named cells, in the same sorted order as listBoxAreas, so a list index is
		/// also an index here.
		/// </summary>
		private System.Collections.ArrayList alAreas = new ArrayList();
		/// <summary>
		/// Matches listBoxEventAreas item for item; every change must touch both at the same index.
		/// </summary>
		private System.Collections.ArrayList alSelectedAreas = new ArrayList();

		/// <summary>
		/// Read only in refreshSelectedAreas, where its ListAreas supplies the starting contents of
		/// the right list.
		/// </summary>
		private EventBase eventBase = null;

		public AreaChooserForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// The dialog needs an event; the parameterless constructor leaves eventBase null.
		/// </summary>
		public AreaChooserForm(EventBase evtBase) 
		{
			eventBase = evtBase;
			InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(AreaChooserForm));
			this.listBoxAreas = new System.Windows.Forms.ListBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemOK = new System.Windows.Forms.MenuItem();
			this.mainMenu1.MenuItems.Add(this.menuItemOK);
			this.menuItemOK.Text = "OK";
			this.menuItemOK.Click += new System.EventHandler(this.buttonOk_Click);
			this.listBoxEventAreas = new System.Windows.Forms.ListBox();
			this.labelAvailable = new System.Windows.Forms.Label();
			this.labelEventAreas = new System.Windows.Forms.Label();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			// 
			// listBoxAreas
			// 
			this.listBoxAreas.Enabled = ((bool)(resources.GetObject("listBoxAreas.Enabled")));
			this.listBoxAreas.Font = ((System.Drawing.Font)(resources.GetObject("listBoxAreas.Font")));
			this.listBoxAreas.Location = ((System.Drawing.Point)(resources.GetObject("listBoxAreas.Location")));
			this.listBoxAreas.Size = ((System.Drawing.Size)(resources.GetObject("listBoxAreas.Size")));
			this.listBoxAreas.Visible = ((bool)(resources.GetObject("listBoxAreas.Visible")));
			this.listBoxEventAreas.Enabled = ((bool)(resources.GetObject("listBoxEventAreas.Enabled")));
			this.listBoxEventAreas.Font = ((System.Drawing.Font)(resources.GetObject("listBoxEventAreas.Font")));
			this.listBoxEventAreas.Location = ((System.Drawing.Point)(resources.GetObject("listBoxEventAreas.Location")));
			this.listBoxEventAreas.Size = ((System.Drawing.Size)(resources.GetObject("listBoxEventAreas.Size")));
			this.listBoxEventAreas.Visible = ((bool)(resources.GetObject("listBoxEventAreas.Visible")));
			this.labelAvailable.Enabled = ((bool)(resources.GetObject("labelAvailable.Enabled")));
			this.labelAvailable.Font = ((System.Drawing.Font)(resources.GetObject("labelAvailable.Font")));
			this.labelAvailable.Location = ((System.Drawing.Point)(resources.GetObject("labelAvailable.Location")));
			this.labelAvailable.Size = ((System.Drawing.Size)(resources.GetObject("labelAvailable.Size")));
			this.labelAvailable.Text = resources.GetString("labelAvailable.Text");
			this.labelAvailable.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelAvailable.TextAlign")));
			this.labelAvailable.Visible = ((bool)(resources.GetObject("labelAvailable.Visible")));
			this.labelEventAreas.Enabled = ((bool)(resources.GetObject("labelEventAreas.Enabled")));
			this.labelEventAreas.Font = ((System.Drawing.Font)(resources.GetObject("labelEventAreas.Font")));
			this.labelEventAreas.Location = ((System.Drawing.Point)(resources.GetObject("labelEventAreas.Location")));
			this.labelEventAreas.Size = ((System.Drawing.Size)(resources.GetObject("labelEventAreas.Size")));
			this.labelEventAreas.Text = resources.GetString("labelEventAreas.Text");
			this.labelEventAreas.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelEventAreas.TextAlign")));
			this.labelEventAreas.Visible = ((bool)(resources.GetObject("labelEventAreas.Visible")));
			this.buttonAdd.Enabled = ((bool)(resources.GetObject("buttonAdd.Enabled")));
			this.buttonAdd.Font = ((System.Drawing.Font)(resources.GetObject("buttonAdd.Font")));
			this.buttonAdd.Location = ((System.Drawing.Point)(resources.GetObject("buttonAdd.Location")));
			this.buttonAdd.Size = ((System.Drawing.Size)(resources.GetObject("buttonAdd.Size")));
			this.buttonAdd.Text = resources.GetString("buttonAdd.Text");
			this.buttonAdd.Visible = ((bool)(resources.GetObject("buttonAdd.Visible")));
			this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
			this.buttonRemove.Enabled = ((bool)(resources.GetObject("buttonRemove.Enabled")));
			this.buttonRemove.Font = ((System.Drawing.Font)(resources.GetObject("buttonRemove.Font")));
			this.buttonRemove.Location = ((System.Drawing.Point)(resources.GetObject("buttonRemove.Location")));
			this.buttonRemove.Size = ((System.Drawing.Size)(resources.GetObject("buttonRemove.Size")));
			this.buttonRemove.Text = resources.GetString("buttonRemove.Text");
			this.buttonRemove.Visible = ((bool)(resources.GetObject("buttonRemove.Visible")));
			this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.listBoxAreas);
			this.Controls.Add(this.listBoxEventAreas);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.labelEventAreas);
			this.Controls.Add(this.labelAvailable);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Menu = this.mainMenu1;
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.Load += new System.EventHandler(this.AreaChooserForm_Load);
		}

		private void AreaChooserForm_Load(object sender, System.EventArgs e)
		{
			// Refresh first, then warn, since only the refresh knows whether unnamed areas were
			// dropped.
			bool bNoName = refreshSelectedAreas();

			if (bNoName) 
				MessageBox.Show("Some Areas have no names and will be omitted from this list.");
		}

		private bool refreshSelectedAreas() 
		{
			// All four collections are cleared together so a repeat call cannot leave them out of
			// alignment.
			alAreas.Clear();
			alSelectedAreas.Clear();
			listBoxAreas.Items.Clear();
			listBoxEventAreas.Items.Clear();

			bool bNoName = false;

			foreach (DataRow row in CellDB.DTAreas.Rows)
			{
				GSMCell cell = new GSMCell(row);
				// Only an exactly empty description counts as unnamed; for example, three rows
				// with one empty description give two left-list entries and a return of true.
				if (cell.Description != "")
					alAreas.Add(cell);
				else 
					bNoName = true;
			}
			// Sort before filling listBoxAreas so each list index maps to the same cell in
			// alAreas.
			alAreas.Sort(new GSMCellComparer());

			foreach (GSMCell c in alAreas) 
			{
				listBoxAreas.Items.Add(c.Description);
			}
						
			foreach (GSMCell c in eventBase.ListAreas())
			{
				// Each event area's description is looked up again from CellDB, so the list shows
				// the current name; it may be empty for an unnamed area.
				c.Description = CellDB.GetAreaDescription(c);

				alSelectedAreas.Add(c);
				listBoxEventAreas.Items.Add(c.Description);
			}
			return bNoName;
		}

		private void buttonAdd_Click(object sender, System.EventArgs e)
		{
			if (listBoxAreas.SelectedIndex != -1) 
			{
				// Indexes into alAreas by list position, which holds because listBoxAreas is
				// filled from alAreas after sorting and unnamed cells are left out of both.
				GSMCell newCell = alAreas[listBoxAreas.SelectedIndex] as GSMCell;

				// Adding the same area twice is not prevented.
				alSelectedAreas.Add(newCell);
				listBoxEventAreas.Items.Add(newCell.Description);
				
			} 
			else 
			{
				MessageBox.Show("Please select a cell");
			}
		}

		private void buttonRemove_Click(object sender, System.EventArgs e)
		{
			if (listBoxEventAreas.SelectedIndex != -1) 
			{
				if (MessageBox.Show("Are you sure you want to delete this area?", "Delete cell", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes) 
				{
					alSelectedAreas.RemoveAt(listBoxEventAreas.SelectedIndex);
					// Removes from the list box after the array list, both at the same
					// SelectedIndex; removing the item first would move or clear the selection, so
					// the array list would lose a different entry or get -1.
					listBoxEventAreas.Items.RemoveAt(listBoxEventAreas.SelectedIndex);
				}
			} 
			else 
			{
				MessageBox.Show("Please select an area");
			}
				
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// A caller using ShowDialog sees OK only when the dialog closes through this menu
			// item.
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		/// Returns the field itself rather than a copy, in the same order as the right list.
		/// </summary>
		public System.Collections.ICollection SelectedAreas 
		{
			get 
			{
				return alSelectedAreas;
			}
		}
	}
}
