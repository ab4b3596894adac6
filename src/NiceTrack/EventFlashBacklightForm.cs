/*
 * Shows a Windows CE dialog that edits a backlight-flash event: its description, trigger, trigger
 * mode, duration, cells and areas. The event passed to the constructor is loaded into the controls
 * on Load. The Cells and Areas buttons write their picks straight into that event, while
 * MakeChanges copies the duration and the other fields back into it. So MakeChanges, the chooser
 * buttons and the test button all need the event-taking constructor.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;


namespace NiceTrack
{
	/// <summary>
	/// Summary description for EventFlashBacklightForm.
	/// </summary>
	public class EventFlashBacklightForm : System.Windows.Forms.Form, NiceTrack.Events.IEventConfigForm
	{
		private NumericUpDown numericUpDownDuration;
		private Label labelDescription;
		private TextBox textBoxDescription;
		private Label labelTrigger;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private MainMenu mainMenu1;
		private MenuItem menuItemOK;
		private Button buttonCells;
		private Label labelMode;
		private Button buttonAreas;
		private Button buttonTestEvent;
		private ComboBox comboBoxTrigger;
		private ComboBox comboBoxTriggerMode;
        /// <summary>
        /// The event-taking constructor sets this field. The parameterless one leaves it null.
        /// </summary>
        private NiceTrack.Events.EventFlashBacklight configEvent = null;
		private Label labelTitle;
		#region Properties	
		public NiceTrack.Events.EventFlashBacklight ConfiguredEvent
		{
			get{return configEvent;}
		}
		#endregion
		#region Constructor
		public EventFlashBacklightForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Without an event there is nothing to run, so the test button is hidden.
			buttonTestEvent.Visible= false;

		}
		public EventFlashBacklightForm(NiceTrack.Events.EventFlashBacklight evt)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.configEvent = evt;
			buttonTestEvent.Visible = true;
		}

		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		
		
		#region PropertiesGeneratedCode
		public string Description
		{
			get{return this.textBoxDescription.Text;}
			set{textBoxDescription.Text = value;}
		}
		/// <summary>
		/// These are raw combo indexes, so their meaning depends on the item order the populate
		/// helpers use. Set them only after Load has filled the lists, or the index is out of
		/// range.
		/// </summary>
		public int Trigger
		{
			get{return this.comboBoxTrigger.SelectedIndex;}
			set{comboBoxTrigger.SelectedIndex = value;}
		}
		public int TriggerMode
		{
			get{return this.comboBoxTriggerMode.SelectedIndex;}
			set{comboBoxTriggerMode.SelectedIndex = value;}
		}
		#endregion
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(EventFlashBacklightForm));
			this.numericUpDownDuration = new System.Windows.Forms.NumericUpDown();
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
			// 
			// numericUpDownDuration
			// 
			this.numericUpDownDuration.Enabled = ((bool)(resources.GetObject("numericUpDownDuration.Enabled")));
			this.numericUpDownDuration.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownDuration.Location")));
			this.numericUpDownDuration.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownDuration.Size")));
			this.numericUpDownDuration.Visible = ((bool)(resources.GetObject("numericUpDownDuration.Visible")));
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
			// EventFlashBacklightForm
			// 
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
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
			this.Controls.Add(this.numericUpDownDuration);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Menu = this.mainMenu1;
			this.Text = resources.GetString("$this.Text");
			this.Visible = ((bool)(resources.GetObject("$this.Visible")));
			this.Load += new System.EventHandler(this.EventFlashBacklightForm_Load);

		}

		#endregion

		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			DialogResult= System.Windows.Forms.DialogResult.OK;
			this.Close();
		}


		/// <summary>
		/// The soft input panel is shown only while the description box has focus.
		/// </summary>
		private void textBoxDescription_GotFocus(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled		= true;
		}

		private void textBoxDescription_LostFocus(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled		= false;
		}

		private void EventFlashBacklightForm_Load(object sender, System.EventArgs e)
		{
			// The lists are filled before Adapt, so that copying the event's indexes into them is
			// valid.
			NiceTrack.Events.EventConfigBase.PopulateTriggerType(comboBoxTrigger);
			NiceTrack.Events.EventConfigBase.PopulateTriggerModeType(comboBoxTriggerMode);


			// The parameterless constructor sets no event, so there is nothing to show then.
			if(this.configEvent != null)
			{
				NiceTrack.Events.EventConfigBase.Adapt(configEvent, this);
				this.numericUpDownDuration.Value = this.configEvent.Duration;
			}
			//force an update
			System.Windows.Forms.Application.DoEvents();	
		}

		private void buttonCells_Click(object sender, System.EventArgs e)
		{
			CellChooserForm ccf = new CellChooserForm(this.configEvent);
			if(ccf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				// The list is replaced whole, and only when the chooser returns OK. This change
				// applies to the event at once, even if the form is later left without OK.
				configEvent.ClearCells();
				foreach(GSMCell cell in ccf.SelectedCells)
				{
					configEvent.AddCell(cell);
				}
			}
			ccf.Dispose();
		}

		private void buttonAreas_Click(object sender, System.EventArgs e)
		{
			AreaChooserForm acf =new AreaChooserForm(this.configEvent);
			if(acf.ShowDialog()==System.Windows.Forms.DialogResult.OK)
			{
				configEvent.ClearAreas();
				foreach(GSMCell cell in acf.SelectedAreas)
				{
					configEvent.AddArea(cell);
				}

			}
			acf.Dispose();
		}

		public void MakeChanges()
		{
			// NumericUpDown holds a decimal, so Convert.ToInt32 rounds any fraction to the nearest
			// whole number.
			this.configEvent.Duration = Convert.ToInt32(this.numericUpDownDuration.Value);
			NiceTrack.Events.EventConfigBase.Adapt(this,configEvent);

		}

		private void buttonTestEvent_Click(object sender, System.EventArgs e)
		{

			// This check keeps the test from running when no event was given.
			if(this.configEvent != null)
				configEvent.Action();
		}


	}
}
