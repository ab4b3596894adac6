/*
 * Dialog for editing a sound-playing event: a file name, a description and trigger choices, plus
 * buttons that pick cells and areas. The event passed to the constructor is shown on Load and
 * changed in place: cell and area choices go into it as soon as their dialogs return OK, and the
 * other fields only when MakeChanges runs. The parameterless constructor leaves no event and hides
 * the test button. The Description, Trigger and TriggerMode properties let EventConfigBase.Adapt
 * reach the controls in both directions.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using NiceTrack.Events;

namespace NiceTrack
{
	public class EventPlaySoundForm : System.Windows.Forms.Form, IEventConfigForm
	{
		private System.Windows.Forms.Label labelDescription;
		private System.Windows.Forms.TextBox textBoxDescription;

		private System.Windows.Forms.Label labelTrigger;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItemOK;
		private System.Windows.Forms.Button buttonCells;
		private System.Windows.Forms.Label labelMode;
		private System.Windows.Forms.Button buttonAreas;
		private System.Windows.Forms.Button buttonTestEvent;
		private System.Windows.Forms.ComboBox comboBoxTrigger;
		private System.Windows.Forms.ComboBox comboBoxTriggerMode;
		private System.Windows.Forms.TextBox textBoxFilename;
		private System.Windows.Forms.Button buttonBrowse;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Label labelTitle;

		/// <summary>
		/// Null when built with the parameterless constructor; Load and the test button check for
		/// that.
		/// </summary>
		private EventPlaySound configEvent = null;

		public EventPlaySoundForm()
		{
			InitializeComponent();
			this.buttonTestEvent.Visible = false;
		}

		public EventPlaySoundForm(EventPlaySound evt)
		{
			InitializeComponent();
			this.configEvent = evt;
			this.buttonTestEvent.Visible = true;
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EventPlaySoundForm));
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelTrigger = new System.Windows.Forms.Label();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemOK = new System.Windows.Forms.MenuItem();
			this.mainMenu1.MenuItems.Add(this.menuItemOK);
			this.menuItemOK.Text = "OK";
			this.menuItemOK.Click += new System.EventHandler(this.buttonOK_Click);
			this.buttonCells = new System.Windows.Forms.Button();
			this.labelMode = new System.Windows.Forms.Label();
			this.buttonAreas = new System.Windows.Forms.Button();
			this.buttonTestEvent = new System.Windows.Forms.Button();
			this.comboBoxTrigger = new System.Windows.Forms.ComboBox();
			this.comboBoxTriggerMode = new System.Windows.Forms.ComboBox();
			this.textBoxFilename = new System.Windows.Forms.TextBox();
			this.buttonBrowse = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			// 
			// labelTitle
			// 
			this.labelTitle.Enabled = ((bool)(resources.GetObject("labelTitle.Enabled")));
			this.labelTitle.Font = ((System.Drawing.Font)(resources.GetObject("labelTitle.Font")));
			this.labelTitle.Location = ((System.Drawing.Point)(resources.GetObject("labelTitle.Location")));
			this.labelTitle.Size = ((System.Drawing.Size)(resources.GetObject("labelTitle.Size")));
			this.labelTitle.Text = resources.GetString("labelTitle.Text");
			this.labelTitle.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelTitle.TextAlign")));
			this.labelTitle.Visible = ((bool)(resources.GetObject("labelTitle.Visible")));
			// 
			// labelDescription
			// 
			this.labelDescription.Enabled = ((bool)(resources.GetObject("labelDescription.Enabled")));
			this.labelDescription.Font = ((System.Drawing.Font)(resources.GetObject("labelDescription.Font")));
			this.labelDescription.Location = ((System.Drawing.Point)(resources.GetObject("labelDescription.Location")));
			this.labelDescription.Size = ((System.Drawing.Size)(resources.GetObject("labelDescription.Size")));
			this.labelDescription.Text = resources.GetString("labelDescription.Text");
			this.labelDescription.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDescription.TextAlign")));
			this.labelDescription.Visible = ((bool)(resources.GetObject("labelDescription.Visible")));
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Enabled = ((bool)(resources.GetObject("textBoxDescription.Enabled")));
			this.textBoxDescription.Font = ((System.Drawing.Font)(resources.GetObject("textBoxDescription.Font")));
			this.textBoxDescription.Location = ((System.Drawing.Point)(resources.GetObject("textBoxDescription.Location")));
			this.textBoxDescription.MaxLength = ((int)(resources.GetObject("textBoxDescription.MaxLength")));
			this.textBoxDescription.Multiline = ((bool)(resources.GetObject("textBoxDescription.Multiline")));
			this.textBoxDescription.PasswordChar = ((char)(resources.GetObject("textBoxDescription.PasswordChar")));
			this.textBoxDescription.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxDescription.ScrollBars")));
			this.textBoxDescription.Size = ((System.Drawing.Size)(resources.GetObject("textBoxDescription.Size")));
			this.textBoxDescription.Text = resources.GetString("textBoxDescription.Text");
			this.textBoxDescription.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxDescription.TextAlign")));
			this.textBoxDescription.Visible = ((bool)(resources.GetObject("textBoxDescription.Visible")));
			this.textBoxDescription.WordWrap = ((bool)(resources.GetObject("textBoxDescription.WordWrap")));
			this.textBoxDescription.LostFocus += new System.EventHandler(this.textBoxDescription_LostFocus);
			this.textBoxDescription.GotFocus += new System.EventHandler(this.textBoxDescription_GotFocus);
			// 
			// labelTrigger
			// 
			this.labelTrigger.Enabled = ((bool)(resources.GetObject("labelTrigger.Enabled")));
			this.labelTrigger.Font = ((System.Drawing.Font)(resources.GetObject("labelTrigger.Font")));
			this.labelTrigger.Location = ((System.Drawing.Point)(resources.GetObject("labelTrigger.Location")));
			this.labelTrigger.Size = ((System.Drawing.Size)(resources.GetObject("labelTrigger.Size")));
			this.labelTrigger.Text = resources.GetString("labelTrigger.Text");
			this.labelTrigger.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelTrigger.TextAlign")));
			this.labelTrigger.Visible = ((bool)(resources.GetObject("labelTrigger.Visible")));
			// 
			// buttonCells
			// 
			this.buttonCells.Enabled = ((bool)(resources.GetObject("buttonCells.Enabled")));
			this.buttonCells.Font = ((System.Drawing.Font)(resources.GetObject("buttonCells.Font")));
			this.buttonCells.Location = ((System.Drawing.Point)(resources.GetObject("buttonCells.Location")));
			this.buttonCells.Size = ((System.Drawing.Size)(resources.GetObject("buttonCells.Size")));
			this.buttonCells.Text = resources.GetString("buttonCells.Text");
			this.buttonCells.Visible = ((bool)(resources.GetObject("buttonCells.Visible")));
			this.buttonCells.Click += new System.EventHandler(this.buttonCells_Click);
			// 
			// labelMode
			// 
			this.labelMode.Enabled = ((bool)(resources.GetObject("labelMode.Enabled")));
			this.labelMode.Font = ((System.Drawing.Font)(resources.GetObject("labelMode.Font")));
			this.labelMode.Location = ((System.Drawing.Point)(resources.GetObject("labelMode.Location")));
			this.labelMode.Size = ((System.Drawing.Size)(resources.GetObject("labelMode.Size")));
			this.labelMode.Text = resources.GetString("labelMode.Text");
			this.labelMode.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelMode.TextAlign")));
			this.labelMode.Visible = ((bool)(resources.GetObject("labelMode.Visible")));
			// 
			// buttonAreas
			// 
			this.buttonAreas.Enabled = ((bool)(resources.GetObject("buttonAreas.Enabled")));
			this.buttonAreas.Font = ((System.Drawing.Font)(resources.GetObject("buttonAreas.Font")));
			this.buttonAreas.Location = ((System.Drawing.Point)(resources.GetObject("buttonAreas.Location")));
			this.buttonAreas.Size = ((System.Drawing.Size)(resources.GetObject("buttonAreas.Size")));
			this.buttonAreas.Text = resources.GetString("buttonAreas.Text");
			this.buttonAreas.Visible = ((bool)(resources.GetObject("buttonAreas.Visible")));
			this.buttonAreas.Click += new System.EventHandler(this.buttonAreas_Click);
			// 
			// buttonTestEvent
			// 
			this.buttonTestEvent.Enabled = ((bool)(resources.GetObject("buttonTestEvent.Enabled")));
			this.buttonTestEvent.Font = ((System.Drawing.Font)(resources.GetObject("buttonTestEvent.Font")));
			this.buttonTestEvent.Location = ((System.Drawing.Point)(resources.GetObject("buttonTestEvent.Location")));
			this.buttonTestEvent.Size = ((System.Drawing.Size)(resources.GetObject("buttonTestEvent.Size")));
			this.buttonTestEvent.Text = resources.GetString("buttonTestEvent.Text");
			this.buttonTestEvent.Visible = ((bool)(resources.GetObject("buttonTestEvent.Visible")));
			this.buttonTestEvent.Click += new System.EventHandler(this.buttonTestEvent_Click);
			// 
			// comboBoxTrigger
			// 
			this.comboBoxTrigger.Enabled = ((bool)(resources.GetObject("comboBoxTrigger.Enabled")));
			this.comboBoxTrigger.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxTrigger.Font")));
			this.comboBoxTrigger.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxTrigger.Location")));
			this.comboBoxTrigger.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxTrigger.Size")));
			this.comboBoxTrigger.Text = resources.GetString("comboBoxTrigger.Text");
			this.comboBoxTrigger.Visible = ((bool)(resources.GetObject("comboBoxTrigger.Visible")));
			// 
			// comboBoxTriggerMode
			// 
			this.comboBoxTriggerMode.Enabled = ((bool)(resources.GetObject("comboBoxTriggerMode.Enabled")));
			this.comboBoxTriggerMode.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxTriggerMode.Font")));
			this.comboBoxTriggerMode.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxTriggerMode.Location")));
			this.comboBoxTriggerMode.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxTriggerMode.Size")));
			this.comboBoxTriggerMode.Text = resources.GetString("comboBoxTriggerMode.Text");
			this.comboBoxTriggerMode.Visible = ((bool)(resources.GetObject("comboBoxTriggerMode.Visible")));
			// 
			// textBoxFilename
			// 
			this.textBoxFilename.Enabled = ((bool)(resources.GetObject("textBoxFilename.Enabled")));
			this.textBoxFilename.Font = ((System.Drawing.Font)(resources.GetObject("textBoxFilename.Font")));
			this.textBoxFilename.Location = ((System.Drawing.Point)(resources.GetObject("textBoxFilename.Location")));
			this.textBoxFilename.MaxLength = ((int)(resources.GetObject("textBoxFilename.MaxLength")));
			this.textBoxFilename.Multiline = ((bool)(resources.GetObject("textBoxFilename.Multiline")));
			this.textBoxFilename.PasswordChar = ((char)(resources.GetObject("textBoxFilename.PasswordChar")));
			this.textBoxFilename.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxFilename.ScrollBars")));
			this.textBoxFilename.Size = ((System.Drawing.Size)(resources.GetObject("textBoxFilename.Size")));
			this.textBoxFilename.Text = resources.GetString("textBoxFilename.Text");
			this.textBoxFilename.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxFilename.TextAlign")));
			this.textBoxFilename.Visible = ((bool)(resources.GetObject("textBoxFilename.Visible")));
			this.textBoxFilename.WordWrap = ((bool)(resources.GetObject("textBoxFilename.WordWrap")));
			// 
			// buttonBrowse
			// 
			this.buttonBrowse.Enabled = ((bool)(resources.GetObject("buttonBrowse.Enabled")));
			this.buttonBrowse.Font = ((System.Drawing.Font)(resources.GetObject("buttonBrowse.Font")));
			this.buttonBrowse.Location = ((System.Drawing.Point)(resources.GetObject("buttonBrowse.Location")));
			this.buttonBrowse.Size = ((System.Drawing.Size)(resources.GetObject("buttonBrowse.Size")));
			this.buttonBrowse.Text = resources.GetString("buttonBrowse.Text");
			this.buttonBrowse.Visible = ((bool)(resources.GetObject("buttonBrowse.Visible")));
			this.buttonBrowse.Click += new System.EventHandler(this.buttonBrowse_Click);
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = resources.GetString("openFileDialog.Filter");
			// 
			// EventPlaySoundForm
			// 
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.buttonBrowse);
			this.Controls.Add(this.textBoxFilename);
			this.Controls.Add(this.comboBoxTriggerMode);
			this.Controls.Add(this.comboBoxTrigger);
			this.Controls.Add(this.buttonTestEvent);
			this.Controls.Add(this.buttonAreas);
			this.Controls.Add(this.labelMode);
			this.Controls.Add(this.buttonCells);
			this.Controls.Add(this.labelTrigger);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.labelTitle);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Menu = this.mainMenu1;
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.Load += new System.EventHandler(this.EventPlaySoundForm_Load);

		}

		/// <summary>
		/// Does not copy edits into the event; MakeChanges does that.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void textBoxDescription_GotFocus(object sender, System.EventArgs e)
		{
			// Shows the soft input panel only while the description box has focus; LostFocus hides
			// it again.
			this.inputPanel1.Enabled = true;
		}

		public EventPlaySound ConfiguredEvent
		{
			get
			{
				return this.configEvent;
			}
		}

		private void textBoxDescription_LostFocus(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = false;
		}

		private void EventPlaySoundForm_Load(object sender, System.EventArgs e)
		{
			// The parameterless constructor sets no event, so there is nothing to show then.
			if (this.configEvent != null)
				this.textBoxFilename.Text = this.configEvent.Filename;

			// The lists are filled before Adapt is given the form, since the Trigger and
			// TriggerMode setters select by index and an index needs existing items.
			EventConfigBase.PopulateTriggerType(this.comboBoxTrigger);
			EventConfigBase.PopulateTriggerModeType(this.comboBoxTriggerMode);
			if (this.configEvent != null)
				EventConfigBase.Adapt(this.configEvent, this);
			Application.DoEvents();
		}

		private void buttonCells_Click(object sender, System.EventArgs e)
		{
			CellChooserForm frm = new CellChooserForm(this.configEvent);

			if (frm.ShowDialog() == DialogResult.OK)
			{
				// An OK replaces the whole cell set with the dialog's selection; a cancel leaves
				// it unchanged.
				configEvent.ClearCells();
				foreach (GSMCell cell in frm.SelectedCells)
				{
					configEvent.AddCell(cell);
				}
			}
			frm.Dispose();
		}

		private void buttonAreas_Click(object sender, System.EventArgs e)
		{
			AreaChooserForm frm = new AreaChooserForm(this.configEvent);

			if (frm.ShowDialog() == DialogResult.OK)
			{
				configEvent.ClearAreas();
				foreach (GSMCell cell in frm.SelectedAreas)
				{
					configEvent.AddArea(cell);
				}
			}
			frm.Dispose();
		}

		public void MakeChanges()
		{
			this.configEvent.Filename = this.textBoxFilename.Text;

			EventConfigBase.Adapt(this, this.configEvent);
		}

		private void buttonTestEvent_Click(object sender, System.EventArgs e)
		{
			if (this.configEvent != null)
			{
				// Copies the current edits into the event first so the test uses them, which
				// changes the event even if the dialog is later closed without OK.
				this.MakeChanges();
				this.configEvent.Action();
			}
		}

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			// Starts the dialog at the current name; on cancel the text box keeps its value.
			this.openFileDialog.FileName = this.textBoxFilename.Text;

			if (this.openFileDialog.ShowDialog() == DialogResult.OK)
			{
				this.textBoxFilename.Text = this.openFileDialog.FileName;
			}
		}

		#region IEventConfigForm Members

		public string Description
		{
			get
			{
				return this.textBoxDescription.Text;
			}
			set
			{
				this.textBoxDescription.Text = value;
			}
		}

		public int Trigger
		{
			get
			{
				// SelectedIndex is -1 when nothing is selected.
				return this.comboBoxTrigger.SelectedIndex;
			}
			set
			{
				this.comboBoxTrigger.SelectedIndex = value;
			}
		}

		public int TriggerMode
		{
			get
			{
				return this.comboBoxTriggerMode.SelectedIndex;
			}
			set
			{
				this.comboBoxTriggerMode.SelectedIndex = value;
			}
		}
		#endregion
	}
}
