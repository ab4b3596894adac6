/*
 * Edits a show-picture event on a Windows CE form: an image path, one of three display modes, a
 * description, a trigger, a trigger mode, and lists of cells and areas. The Load handler fills the
 * combo boxes, copies the event's values in and draws a preview. EventConfigBase.Adapt is called
 * with the event first on load and with the form first in MakeChanges, and it uses the
 * Description, Trigger and TriggerMode properties. The cell and area buttons write into the event
 * as soon as their dialogs return OK, while filename and mode reach the event only through
 * MakeChanges.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using Microsoft.WindowsCE.Forms;

using NiceTrack.Events;
namespace NiceTrack
{
	/// <summary>
	/// Configuration form for the show-picture event.
	/// </summary>
	public class EventShowPictureForm : System.Windows.Forms.Form, IEventConfigForm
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
		private System.Windows.Forms.Label labelPictureMode;
		private System.Windows.Forms.ComboBox comboBoxPictureMode;
		private System.Windows.Forms.PictureBox pictureBoxPreview;
		private System.Windows.Forms.Label labelPreview;
		private System.Windows.Forms.Label labelNote;
		private System.Windows.Forms.Label labelTitle;
		/// <summary>
		/// The event being edited, held by reference, so the cell, area and MakeChanges edits
		/// change the caller's object, and ConfiguredEvent returns this same instance.
		/// </summary>
		private NiceTrack.Events.EventShowPicture configEvent=null;
		public EventShowPictureForm()
		{
			InitializeComponent();
			// Hidden because buttonTestEvent_Click does nothing while configEvent is null.
			this.buttonTestEvent.Visible=false;
		}
		public EventShowPictureForm(NiceTrack.Events.EventShowPicture evt)
		{
			this.InitializeComponent();
			configEvent=evt;
			this.buttonTestEvent.Visible=true;
		}

			
		
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EventShowPictureForm));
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
			this.labelPictureMode = new System.Windows.Forms.Label();
			this.comboBoxPictureMode = new System.Windows.Forms.ComboBox();
			this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
			this.labelPreview = new System.Windows.Forms.Label();
			this.labelNote = new System.Windows.Forms.Label();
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
			// labelPictureMode
			// 
			this.labelPictureMode.Enabled = ((bool)(resources.GetObject("labelPictureMode.Enabled")));
			this.labelPictureMode.Font = ((System.Drawing.Font)(resources.GetObject("labelPictureMode.Font")));
			this.labelPictureMode.Location = ((System.Drawing.Point)(resources.GetObject("labelPictureMode.Location")));
			this.labelPictureMode.Size = ((System.Drawing.Size)(resources.GetObject("labelPictureMode.Size")));
			this.labelPictureMode.Text = resources.GetString("labelPictureMode.Text");
			this.labelPictureMode.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPictureMode.TextAlign")));
			this.labelPictureMode.Visible = ((bool)(resources.GetObject("labelPictureMode.Visible")));
			// 
			// comboBoxPictureMode
			// 
			this.comboBoxPictureMode.Enabled = ((bool)(resources.GetObject("comboBoxPictureMode.Enabled")));
			this.comboBoxPictureMode.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxPictureMode.Font")));
			this.comboBoxPictureMode.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxPictureMode.Location")));
			this.comboBoxPictureMode.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxPictureMode.Size")));
			this.comboBoxPictureMode.Text = resources.GetString("comboBoxPictureMode.Text");
			this.comboBoxPictureMode.Visible = ((bool)(resources.GetObject("comboBoxPictureMode.Visible")));
			// 
			// pictureBoxPreview
			// 
			this.pictureBoxPreview.Image = ((System.Drawing.Image)(resources.GetObject("pictureBoxPreview.Image")));
			this.pictureBoxPreview.Location = ((System.Drawing.Point)(resources.GetObject("pictureBoxPreview.Location")));
			this.pictureBoxPreview.Size = ((System.Drawing.Size)(resources.GetObject("pictureBoxPreview.Size")));
			this.pictureBoxPreview.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBoxPreview.SizeMode")));
			this.pictureBoxPreview.Text = resources.GetString("pictureBoxPreview.Text");
			this.pictureBoxPreview.Visible = ((bool)(resources.GetObject("pictureBoxPreview.Visible")));
			this.pictureBoxPreview.Click += new System.EventHandler(this.pictureBoxPreview_Click);
			// 
			// labelPreview
			// 
			this.labelPreview.Enabled = ((bool)(resources.GetObject("labelPreview.Enabled")));
			this.labelPreview.Font = ((System.Drawing.Font)(resources.GetObject("labelPreview.Font")));
			this.labelPreview.Location = ((System.Drawing.Point)(resources.GetObject("labelPreview.Location")));
			this.labelPreview.Size = ((System.Drawing.Size)(resources.GetObject("labelPreview.Size")));
			this.labelPreview.Text = resources.GetString("labelPreview.Text");
			this.labelPreview.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelPreview.TextAlign")));
			this.labelPreview.Visible = ((bool)(resources.GetObject("labelPreview.Visible")));
			// 
			// labelNote
			// 
			this.labelNote.Enabled = ((bool)(resources.GetObject("labelNote.Enabled")));
			this.labelNote.Font = ((System.Drawing.Font)(resources.GetObject("labelNote.Font")));
			this.labelNote.Location = ((System.Drawing.Point)(resources.GetObject("labelNote.Location")));
			this.labelNote.Size = ((System.Drawing.Size)(resources.GetObject("labelNote.Size")));
			this.labelNote.Text = resources.GetString("labelNote.Text");
			this.labelNote.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNote.TextAlign")));
			this.labelNote.Visible = ((bool)(resources.GetObject("labelNote.Visible")));
			// 
			// EventShowPictureForm
			// 
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.labelNote);
			this.Controls.Add(this.labelPreview);
			this.Controls.Add(this.pictureBoxPreview);
			this.Controls.Add(this.comboBoxPictureMode);
			this.Controls.Add(this.labelPictureMode);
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
			this.Load += new System.EventHandler(this.EventShowPictureForm_Load);

		}
		#endregion

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult before Close lets a ShowDialog caller see OK; MakeChanges is
			// not called here, so the caller must call it to store the edits.
			this.DialogResult=DialogResult.OK;
			this.Close();
		}

		private void textBoxDescription_GotFocus(object sender, System.EventArgs e)
		{
			// The soft input panel is shown only while the description box has focus; LostFocus
			// disables it again.
			this.inputPanel1.Enabled=true;
		}
		public NiceTrack.Events.EventShowPicture ConfiguredEvent
		{
			get {return configEvent;}
		}

		private void textBoxDescription_LostFocus(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled=false;
		}

		/// <summary>
		/// The parameterless constructor leaves configEvent null; the form then shows no event.
		/// </summary>
		private void EventShowPictureForm_Load(object sender, System.EventArgs e)
		{
			// These strings must match the ones loadImage compares against, since the mode is both
			// set and read by its text.
			this.comboBoxPictureMode.Items.Add("Normal");
			this.comboBoxPictureMode.Items.Add("Centered");
			this.comboBoxPictureMode.Items.Add("Stretched");
			if (configEvent!=null)
			{
				this.comboBoxPictureMode.SelectedItem=configEvent.PictureModeString;
				this.textBoxFilename.Text=configEvent.Filename;
			}

			// The lists are filled before Adapt runs, so index values set through Trigger and
			// TriggerMode refer to existing items.
			NiceTrack.Events.EventConfigBase.PopulateTriggerType(this.comboBoxTrigger);
			NiceTrack.Events.EventConfigBase.PopulateTriggerModeType(this.comboBoxTriggerMode);
			if (configEvent!=null)
				NiceTrack.Events.EventConfigBase.Adapt(this.configEvent,this);
			// Called after the picture mode is selected, since loadImage reads SelectedItem to
			// pick the preview size mode. A new event has no file yet, so nothing is loaded.
			if (this.textBoxFilename.Text!="")
				loadImage(this.textBoxFilename.Text);
			Application.DoEvents();
		}

		private void buttonCells_Click(object sender, System.EventArgs e)
		{
			CellChooserForm frm=new CellChooserForm(this.configEvent);
			if (frm.ShowDialog()==DialogResult.OK)
			{
				// On OK the chosen cells replace the stored list rather than adding to it; on
				// Cancel the event's cells stay as they were.
				configEvent.ClearCells();
				foreach(GSMCell cell in frm.SelectedCells)
				{
					configEvent.AddCell(cell);
				}
			}
			// Disposed here because ShowDialog does not dispose a modal form when it closes.
			frm.Dispose();
		}

		private void buttonAreas_Click(object sender, System.EventArgs e)
		{
			AreaChooserForm frm=new AreaChooserForm(this.configEvent);
			if (frm.ShowDialog()==DialogResult.OK)
			{
				// Areas follow the same replace-on-OK rule as cells, and the chooser reports them
				// as GSMCell items.
				configEvent.ClearAreas();
				foreach(GSMCell area in frm.SelectedAreas)
				{
					configEvent.AddArea(area);
				}
			}
			frm.Dispose();
		}

		public void MakeChanges()
		{
			// Copies the filename and mode text into the event before Adapt takes the shared
			// fields from the form.
			configEvent.Filename=this.textBoxFilename.Text;
			configEvent.PictureModeString=comboBoxPictureMode.SelectedItem.ToString();

			NiceTrack.Events.EventConfigBase.Adapt(this,this.configEvent);
		}

		private void buttonTestEvent_Click(object sender, System.EventArgs e)
		{
			if (configEvent!=null)
			{
				// The form is saved into the event first, so the preview and the note reflect the
				// current edits.
				MakeChanges();
				loadImage(this.textBoxFilename.Text);
				labelNote.Visible=true;
			}
		}

		private void buttonBrowse_Click(object sender, System.EventArgs e)
		{
			// The dialog opens at the current path; on OK the chosen file becomes the path and is
			// previewed at once.
			openFileDialog.FileName=this.textBoxFilename.Text;
			if (this.openFileDialog.ShowDialog()==DialogResult.OK)
			{
				this.textBoxFilename.Text=this.openFileDialog.FileName;
				loadImage(this.openFileDialog.FileName);

			}
		}
		private void loadImage(string filename)
		{

			if (File.Exists(filename))
			{
				// A new Bitmap is made on every call; the one it replaces in the preview is
				// disposed.
				Bitmap image=new Bitmap(filename);
				// Any text other than Centered or Stretched falls back to Normal; for example,
				// Stretched gives StretchImage, which fills the preview box.
				String sMode=this.comboBoxPictureMode.SelectedItem.ToString();
				if (sMode=="Centered") this.pictureBoxPreview.SizeMode=PictureBoxSizeMode.CenterImage; 
				else if (sMode=="Stretched") this.pictureBoxPreview.SizeMode=PictureBoxSizeMode.StretchImage; 
				else if (sMode=="Normal") this.pictureBoxPreview.SizeMode=PictureBoxSizeMode.Normal;
				else this.pictureBoxPreview.SizeMode=PictureBoxSizeMode.Normal;
				if (this.pictureBoxPreview.Image!=null) this.pictureBoxPreview.Image.Dispose();
				this.pictureBoxPreview.Image=image;
			}
			else
			{
				// A missing file only shows a message, and the existing preview and path text are
				// kept.
				MessageBox.Show("Image file not found");
			}
		}
		public string Description
		{
			set {this.textBoxDescription.Text=value;}
			get {return this.textBoxDescription.Text;}
		}

		public int Trigger
		{
			// Both properties are combo indexes, with -1 meaning no selection.
			set {this.comboBoxTrigger.SelectedIndex=value;}
			get {return comboBoxTrigger.SelectedIndex;}
		}

		public int TriggerMode
		{
			set {this.comboBoxTriggerMode.SelectedIndex=value;}
			get {return comboBoxTriggerMode.SelectedIndex;}
		}

		private void pictureBoxPreview_Click(object sender, System.EventArgs e)
		{
			if (this.textBoxFilename.Text!="")
			{
				// The path is passed as typed; whether the file exists is not checked here.
				NiceTrack.EventConfig.PicturePreviewForm frm=new NiceTrack.EventConfig.PicturePreviewForm(this.textBoxFilename.Text);
				frm.ShowDialog();
			}
			
		}
	}
}
