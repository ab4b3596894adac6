/*
 * A Windows CE dialog for editing an internet-post event. On Load it shows the event's URL, fills
 * the trigger and trigger-mode lists, then passes the event and this form to
 * EventConfigBase.Adapt. The cell and area buttons open chooser dialogs whose results are written
 * straight into the event. The URL and the shared fields reach the event only through MakeChanges,
 * which the test button calls before running the event. Description, Trigger and TriggerMode
 * expose the shared controls through IEventConfigForm.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Microsoft.WindowsCE.Forms;

namespace NiceTrack
{
	public class EventInternetPostForm : System.Windows.Forms.Form, NiceTrack.Events.IEventConfigForm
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
        private System.Windows.Forms.TextBox textBoxURL;
        private System.Windows.Forms.Label labelNoteText;
        private System.Windows.Forms.ComboBox comboBoxTrigger;
        private System.Windows.Forms.ComboBox comboBoxTriggerMode;
        private System.Windows.Forms.Label labelTitle;
        /// <summary>
        /// The event is edited in place. It is null when the parameterless constructor is used.
        /// </summary>
        private NiceTrack.Events.EventInternetPost configEvent = null;

		/// <summary>
		/// Without an event, configEvent stays null, so the test button is hidden and Load shows
		/// no event; the chooser buttons still dereference configEvent.
		/// </summary>
		public EventInternetPostForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            buttonTestEvent.Visible = false;
		}

        /// <summary>
        /// Keeps a reference to evt rather than a copy, so ConfiguredEvent returns this same
        /// object.
        /// </summary>
        public EventInternetPostForm(NiceTrack.Events.EventInternetPost evt)
        {
            InitializeComponent();
            configEvent = evt;
            buttonTestEvent.Visible = true;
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EventInternetPostForm));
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
            this.textBoxURL = new System.Windows.Forms.TextBox();
            this.labelNoteText = new System.Windows.Forms.Label();
            this.comboBoxTrigger = new System.Windows.Forms.ComboBox();
            this.comboBoxTriggerMode = new System.Windows.Forms.ComboBox();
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
            // textBoxURL
            // 
            this.textBoxURL.Enabled = ((bool)(resources.GetObject("textBoxURL.Enabled")));
            this.textBoxURL.Font = ((System.Drawing.Font)(resources.GetObject("textBoxURL.Font")));
            this.textBoxURL.Location = ((System.Drawing.Point)(resources.GetObject("textBoxURL.Location")));
            this.textBoxURL.MaxLength = ((int)(resources.GetObject("textBoxURL.MaxLength")));
            this.textBoxURL.Multiline = ((bool)(resources.GetObject("textBoxURL.Multiline")));
            this.textBoxURL.PasswordChar = ((char)(resources.GetObject("textBoxURL.PasswordChar")));
            this.textBoxURL.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxURL.ScrollBars")));
            this.textBoxURL.Size = ((System.Drawing.Size)(resources.GetObject("textBoxURL.Size")));
            this.textBoxURL.Text = resources.GetString("textBoxURL.Text");
            this.textBoxURL.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxURL.TextAlign")));
            this.textBoxURL.Visible = ((bool)(resources.GetObject("textBoxURL.Visible")));
            this.textBoxURL.WordWrap = ((bool)(resources.GetObject("textBoxURL.WordWrap")));
            // 
            // labelNoteText
            // 
            this.labelNoteText.Enabled = ((bool)(resources.GetObject("labelNoteText.Enabled")));
            this.labelNoteText.Font = ((System.Drawing.Font)(resources.GetObject("labelNoteText.Font")));
            this.labelNoteText.Location = ((System.Drawing.Point)(resources.GetObject("labelNoteText.Location")));
            this.labelNoteText.Size = ((System.Drawing.Size)(resources.GetObject("labelNoteText.Size")));
            this.labelNoteText.Text = resources.GetString("labelNoteText.Text");
            this.labelNoteText.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNoteText.TextAlign")));
            this.labelNoteText.Visible = ((bool)(resources.GetObject("labelNoteText.Visible")));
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
            // EventInternetPostForm
            // 
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.comboBoxTriggerMode);
            this.Controls.Add(this.comboBoxTrigger);
            this.Controls.Add(this.labelNoteText);
            this.Controls.Add(this.textBoxURL);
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
            this.Load += new System.EventHandler(this.EventInternetPostForm_Load);
        }
		#endregion

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			// Only the result is set here; the control values are not copied into the event on OK.
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

        private void textBoxDescription_GotFocus(object sender, EventArgs e)
        {
            // The soft input panel shows only while the description box has focus, and LostFocus
            // hides it again.
            inputPanel1.Enabled = true;
        }

        public NiceTrack.Events.EventInternetPost ConfiguredEvent
        {
            get { return configEvent; }
        }

        private void textBoxDescription_LostFocus(object sender, EventArgs e)
        {
            inputPanel1.Enabled = false;
        }

        private void EventInternetPostForm_Load(object sender, EventArgs e)
        {
            if (configEvent != null)
                textBoxURL.Text = configEvent.URL;
            // The lists are filled before Adapt, so any SelectedIndex set through Trigger or
            // TriggerMode refers to an existing item.
            NiceTrack.Events.EventConfigBase.PopulateTriggerType(comboBoxTrigger);
            NiceTrack.Events.EventConfigBase.PopulateTriggerModeType(comboBoxTriggerMode);
            if (configEvent != null)
                NiceTrack.Events.EventConfigBase.Adapt(configEvent, this);
            // Lets pending window messages, such as repaints of the filled controls, run before
            // Load returns.
            Application.DoEvents();
        }

        private void buttonCells_Click(object sender, EventArgs e)
        {
            CellChooserForm f = new CellChooserForm(configEvent);
            
            if (f.ShowDialog() == DialogResult.OK)
            {
                // On OK the chosen cells replace the event's cells: the old list is cleared and
                // each selection is added. Cancel leaves the cells unchanged.
                configEvent.ClearCells();
                foreach (GSMCell cell in f.SelectedCells)
                {
                    configEvent.AddCell(cell);
                }
            }
            // Forms shown with ShowDialog are not disposed when they close, so the chooser is
            // disposed here whatever the result.
            f.Dispose();
        }

        private void buttonAreas_Click(object sender, EventArgs e)
        {
            AreaChooserForm f = new AreaChooserForm(configEvent);
            
            if (f.ShowDialog() == DialogResult.OK)
            {
                configEvent.ClearAreas();
                // Areas are held as GSMCell items and follow the same replace-on-OK rule as cells.
                foreach (GSMCell cell in f.SelectedAreas)
                {
                    configEvent.AddArea(cell);
                }
            }
            f.Dispose();
        }

        /// <summary>
        /// The URL is copied first, then Adapt copies the shared fields from this form into
        /// configEvent.
        /// </summary>
        public void MakeChanges()
        {
            configEvent.URL = textBoxURL.Text;
            NiceTrack.Events.EventConfigBase.Adapt(this, configEvent);
        }

        private void buttonTestEvent_Click(object sender, EventArgs e)
        {
            if (configEvent != null)
            {
                // Unsaved control values are applied before the test, so the event runs with what
                // is on screen and keeps those values.
                MakeChanges();
                configEvent.Action();
            }
        }

        public string Description { get { return textBoxDescription.Text; } set { textBoxDescription.Text = value; } }
        /// <summary>
        /// Values are positions in the populated lists. A value of -1 means nothing is selected.
        /// </summary>
        public int Trigger { get { return comboBoxTrigger.SelectedIndex; } set { comboBoxTrigger.SelectedIndex = value; } }
        public int TriggerMode { get { return comboBoxTriggerMode.SelectedIndex; } set { comboBoxTriggerMode.SelectedIndex = value; } }
    }
}
