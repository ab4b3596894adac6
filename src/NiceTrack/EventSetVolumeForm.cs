/*
 * Edits a set volume event in a dialog. On Load the trigger combos are filled,
 * EventConfigBase.Adapt copies the event's shared fields in through the Description, Trigger and
 * TriggerMode properties, and the two volumes are read. MakeChanges copies everything back the
 * other way, and Test calls it before running the event's Action. The Cells and Areas buttons
 * write the chooser's result to the event directly, without MakeChanges.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NiceTrack
{
	/// <summary>
	/// Configuration form for a set volume event; edits apply to the event only when
	/// MakeChanges runs.
	/// </summary>
	public class EventSetVolumeForm : System.Windows.Forms.Form, NiceTrack.Events.IEventConfigForm
	{
		private Label labelTitle;
		private Label labelDescription;
		private TextBox textBoxDescription;
		private Label labelTrigger;
		private ComboBox comboBoxTrigger;
		private Label labelMode;
		private ComboBox comboBoxTriggerMode;
		private Button buttonCells;
		private Button buttonAreas;
		private Label labelVolume;
		private NumericUpDown numericUpDownVolume;
		private Label labelRingVolume;
		private NumericUpDown numericUpDownRingVolume;
		private Button buttonTestEvent;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private MainMenu mainMenu1;
		private MenuItem menuItemOK;
		/// <summary>
		/// The event being edited. It is set by the constructor and used by Load, the choosers,
		/// MakeChanges and Test.
		/// </summary>
		private NiceTrack.Events.EventSetVolume configEvent = null;

		public EventSetVolumeForm(NiceTrack.Events.EventSetVolume evt)
		{
			InitializeComponent();
			this.configEvent = evt;
		}

		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelTitle = new System.Windows.Forms.Label();
			this.labelDescription = new System.Windows.Forms.Label();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.labelTrigger = new System.Windows.Forms.Label();
			this.comboBoxTrigger = new System.Windows.Forms.ComboBox();
			this.labelMode = new System.Windows.Forms.Label();
			this.comboBoxTriggerMode = new System.Windows.Forms.ComboBox();
			this.buttonCells = new System.Windows.Forms.Button();
			this.buttonAreas = new System.Windows.Forms.Button();
			this.labelVolume = new System.Windows.Forms.Label();
			this.numericUpDownVolume = new System.Windows.Forms.NumericUpDown();
			this.labelRingVolume = new System.Windows.Forms.Label();
			this.numericUpDownRingVolume = new System.Windows.Forms.NumericUpDown();
			this.buttonTestEvent = new System.Windows.Forms.Button();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItemOK = new System.Windows.Forms.MenuItem();
			// 
			// labelTitle
			// 
			this.labelTitle.Location = new System.Drawing.Point(4, 4);
			this.labelTitle.Size = new System.Drawing.Size(232, 20);
			this.labelTitle.Text = "Set volume";
			this.labelTitle.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
			// 
			// labelDescription
			// 
			this.labelDescription.Location = new System.Drawing.Point(4, 30);
			this.labelDescription.Size = new System.Drawing.Size(72, 20);
			this.labelDescription.Text = "Description";
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Location = new System.Drawing.Point(80, 28);
			this.textBoxDescription.Size = new System.Drawing.Size(156, 21);
			this.textBoxDescription.GotFocus += new System.EventHandler(this.textBoxDescription_GotFocus);
			this.textBoxDescription.LostFocus += new System.EventHandler(this.textBoxDescription_LostFocus);
			// 
			// labelTrigger
			// 
			this.labelTrigger.Location = new System.Drawing.Point(4, 58);
			this.labelTrigger.Size = new System.Drawing.Size(72, 20);
			this.labelTrigger.Text = "Trigger";
			// 
			// comboBoxTrigger
			// 
			this.comboBoxTrigger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTrigger.Location = new System.Drawing.Point(80, 56);
			this.comboBoxTrigger.Size = new System.Drawing.Size(156, 22);
			// 
			// labelMode
			// 
			this.labelMode.Location = new System.Drawing.Point(4, 86);
			this.labelMode.Size = new System.Drawing.Size(72, 20);
			this.labelMode.Text = "Mode";
			// 
			// comboBoxTriggerMode
			// 
			this.comboBoxTriggerMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxTriggerMode.Location = new System.Drawing.Point(80, 84);
			this.comboBoxTriggerMode.Size = new System.Drawing.Size(156, 22);
			// 
			// buttonCells
			// 
			this.buttonCells.Location = new System.Drawing.Point(80, 112);
			this.buttonCells.Size = new System.Drawing.Size(74, 22);
			this.buttonCells.Text = "Cells";
			this.buttonCells.Click += new System.EventHandler(this.buttonCells_Click);
			// 
			// buttonAreas
			// 
			this.buttonAreas.Location = new System.Drawing.Point(162, 112);
			this.buttonAreas.Size = new System.Drawing.Size(74, 22);
			this.buttonAreas.Text = "Areas";
			this.buttonAreas.Click += new System.EventHandler(this.buttonAreas_Click);
			// 
			// labelVolume
			// 
			this.labelVolume.Location = new System.Drawing.Point(4, 144);
			this.labelVolume.Size = new System.Drawing.Size(150, 20);
			this.labelVolume.Text = "Volume (-1 = silent profile)";
			// 
			// numericUpDownVolume
			// 
			this.numericUpDownVolume.Location = new System.Drawing.Point(162, 142);
			this.numericUpDownVolume.Size = new System.Drawing.Size(74, 22);
			this.numericUpDownVolume.Minimum = new decimal(-1);
			this.numericUpDownVolume.Maximum = new decimal(5);
			// 
			// labelRingVolume
			// 
			this.labelRingVolume.Location = new System.Drawing.Point(4, 172);
			this.labelRingVolume.Size = new System.Drawing.Size(150, 20);
			this.labelRingVolume.Text = "Ring volume";
			// 
			// numericUpDownRingVolume
			// 
			this.numericUpDownRingVolume.Location = new System.Drawing.Point(162, 170);
			this.numericUpDownRingVolume.Size = new System.Drawing.Size(74, 22);
			this.numericUpDownRingVolume.Minimum = new decimal(0);
			this.numericUpDownRingVolume.Maximum = new decimal(5);
			// 
			// buttonTestEvent
			// 
			this.buttonTestEvent.Location = new System.Drawing.Point(162, 204);
			this.buttonTestEvent.Size = new System.Drawing.Size(74, 22);
			this.buttonTestEvent.Text = "Test";
			this.buttonTestEvent.Click += new System.EventHandler(this.buttonTestEvent_Click);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItemOK);
			// 
			// menuItemOK
			// 
			this.menuItemOK.Text = "OK";
			this.menuItemOK.Click += new System.EventHandler(this.buttonOK_Click);
			// 
			// EventSetVolumeForm
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.buttonTestEvent);
			this.Controls.Add(this.numericUpDownRingVolume);
			this.Controls.Add(this.labelRingVolume);
			this.Controls.Add(this.numericUpDownVolume);
			this.Controls.Add(this.labelVolume);
			this.Controls.Add(this.buttonAreas);
			this.Controls.Add(this.buttonCells);
			this.Controls.Add(this.comboBoxTriggerMode);
			this.Controls.Add(this.labelMode);
			this.Controls.Add(this.comboBoxTrigger);
			this.Controls.Add(this.labelTrigger);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.labelDescription);
			this.Controls.Add(this.labelTitle);
			this.Menu = this.mainMenu1;
			this.Text = "Set volume";
			this.Load += new System.EventHandler(this.EventSetVolumeForm_Load);
		}
		#endregion

		/// <summary>
		/// Only sets the result and closes; the control values reach the event through MakeChanges.
		/// </summary>
		private void buttonOK_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.OK;
			this.Close();
		}

		private void textBoxDescription_GotFocus(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = true;
		}

		private void textBoxDescription_LostFocus(object sender, System.EventArgs e)
		{
			this.inputPanel1.Enabled = false;
		}

		private void EventSetVolumeForm_Load(object sender, System.EventArgs e)
		{
			// The combos are filled before Adapt, so that the indexes it sets have items.
			NiceTrack.Events.EventConfigBase.PopulateTriggerType(comboBoxTrigger);
			NiceTrack.Events.EventConfigBase.PopulateTriggerModeType(comboBoxTriggerMode);
			NiceTrack.Events.EventConfigBase.Adapt(configEvent, this);
			// The value must lie within the spinner's range, -1 to 5 for volume and 0 to 5 for
			// ring volume; NumericUpDown throws on a stored volume outside it.
			this.numericUpDownVolume.Value = configEvent.Volume;
			this.numericUpDownRingVolume.Value = configEvent.RingVolume;
			System.Windows.Forms.Application.DoEvents();
		}

		private void buttonCells_Click(object sender, System.EventArgs e)
		{
			CellChooserForm ccf = new CellChooserForm(this.configEvent);
			// On OK the event's cell list is cleared and refilled from the chooser; on any other
			// result the event keeps its cells.
			if (ccf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				configEvent.ClearCells();
				foreach (GSMCell cell in ccf.SelectedCells)
				{
					configEvent.AddCell(cell);
				}
			}
			ccf.Dispose();
		}

		private void buttonAreas_Click(object sender, System.EventArgs e)
		{
			AreaChooserForm acf = new AreaChooserForm(this.configEvent);
			if (acf.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				configEvent.ClearAreas();
				foreach (GSMCell cell in acf.SelectedAreas)
				{
					configEvent.AddArea(cell);
				}
			}
			acf.Dispose();
		}

		public void MakeChanges()
		{
			this.configEvent.Volume = Convert.ToInt32(this.numericUpDownVolume.Value);
			this.configEvent.RingVolume = Convert.ToInt32(this.numericUpDownRingVolume.Value);
			NiceTrack.Events.EventConfigBase.Adapt(this, configEvent);
		}

		/// <summary>
		/// Commits the edits before the action runs, so tested values stay on the event even if the
		/// dialog is then left without OK.
		/// </summary>
		private void buttonTestEvent_Click(object sender, System.EventArgs e)
		{
			MakeChanges();
			configEvent.Action();
		}

		public string Description
		{
			get { return this.textBoxDescription.Text; }
			set { textBoxDescription.Text = value; }
		}

		public int Trigger
		{
			// SelectedIndex is -1 when nothing is selected, and setting an index past the items
			// throws.
			get { return this.comboBoxTrigger.SelectedIndex; }
			set { comboBoxTrigger.SelectedIndex = value; }
		}

		public int TriggerMode
		{
			get { return this.comboBoxTriggerMode.SelectedIndex; }
			set { comboBoxTriggerMode.SelectedIndex = value; }
		}
	}
}
