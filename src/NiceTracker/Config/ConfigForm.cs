/*
 * A settings dialog that copies each ConfigManager value into its controls when built and writes
 * them back when UpdateChanges is called. Cancel closes the dialog without writing anything. The
 * Detect button asks GSMLib for the modem's port and selects it in the port list. When the cell
 * database folder changes, UpdateChanges also moves the existing CellDB file from the old folder
 * to the new one.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Microsoft.WindowsCE.Forms;
using NiceTracker;
using NiceTracker.Libraries;
using System.IO;

namespace NiceTracker.Config
{
	/// <summary>
	/// Settings dialog.
	/// </summary>
	public class ConfigForm : System.Windows.Forms.Form
    {
        private InputPanel inputPanel1;
        private Label labelTimerFrequency;
        private NumericUpDown numericUpDownTimerFrequency;
        private CheckBox checkBoxCollectCells;
        private CheckBox checkBoxProcessEvents;
        private Button buttonBrowseFolder;
        private Label labelDbPath;
        private TextBox textBoxCellDbPath;
        private NumericUpDown numericUpDownChartWidth;
        private Label labelChartWidth;
        private Button buttonCancel;
        private Label label1;
        private ComboBox comboBoxComPort;
        private Button buttonDetect;
        private CheckBox checkBoxExpandSip;
        private CheckBox checkBoxShowdBMChart;
        private CheckBox checkBoxShowdBMValue;
        private CheckBox checkBoxShowHex;
        private CheckBox checkBoxUseCLF;
        private Button button1;
        private MainMenu mainMenu1;

		public ConfigForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			
            // InitializeComponent must run first, because it creates these controls. It also sets
            // this control's Minimum to 5, so the stored UpdateFrequency has to be 5 or more to be
            // accepted here.
            numericUpDownTimerFrequency.Value = ConfigManager.UpdateFrequency;
            numericUpDownChartWidth.Value = ConfigManager.ChartWrapLimit;
            checkBoxCollectCells.Checked = ConfigManager.CollectCells;
            checkBoxProcessEvents.Checked = ConfigManager.ProcessEvents;
            textBoxCellDbPath.Text = ConfigManager.DBLocation;
            checkBoxExpandSip.Checked = ConfigManager.ExpandSip;
            checkBoxShowdBMChart.Checked = ConfigManager.ShowDBMChart;
            checkBoxShowdBMValue.Checked = ConfigManager.ShowDBMValue;
            checkBoxShowHex.Checked = ConfigManager.ShowLacCiInHex;
            checkBoxUseCLF.Checked = ConfigManager.UseCLFFormat;

            // Ten entries are added, "COM0:" through "COM9:". An item's index therefore equals its
            // port number, and ComPort is read and written as a plain index.
            this.comboBoxComPort.Items.Clear();
            for(int l=0; l<=9; l++)
            {
                comboBoxComPort.Items.Add("COM" + l + ":");
            }
            // ConfigManager.ComPort must lie between 0 and 9 to match one of the ten entries added
            // above.
            comboBoxComPort.SelectedIndex = ConfigManager.ComPort;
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ConfigForm));
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.labelTimerFrequency = new System.Windows.Forms.Label();
            this.numericUpDownTimerFrequency = new System.Windows.Forms.NumericUpDown();
            this.checkBoxCollectCells = new System.Windows.Forms.CheckBox();
            this.checkBoxProcessEvents = new System.Windows.Forms.CheckBox();
            this.buttonBrowseFolder = new System.Windows.Forms.Button();
            this.labelDbPath = new System.Windows.Forms.Label();
            this.textBoxCellDbPath = new System.Windows.Forms.TextBox();
            this.numericUpDownChartWidth = new System.Windows.Forms.NumericUpDown();
            this.labelChartWidth = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.comboBoxComPort = new System.Windows.Forms.ComboBox();
            this.buttonDetect = new System.Windows.Forms.Button();
            this.checkBoxExpandSip = new System.Windows.Forms.CheckBox();
            this.checkBoxShowdBMChart = new System.Windows.Forms.CheckBox();
            this.checkBoxShowdBMValue = new System.Windows.Forms.CheckBox();
            this.checkBoxShowHex = new System.Windows.Forms.CheckBox();
            this.checkBoxUseCLF = new System.Windows.Forms.CheckBox();
            this.button1 = new System.Windows.Forms.Button();
            // 
            // labelTimerFrequency
            // 
            this.labelTimerFrequency.Enabled = ((bool)(resources.GetObject("labelTimerFrequency.Enabled")));
            this.labelTimerFrequency.Font = ((System.Drawing.Font)(resources.GetObject("labelTimerFrequency.Font")));
            this.labelTimerFrequency.Location = ((System.Drawing.Point)(resources.GetObject("labelTimerFrequency.Location")));
            this.labelTimerFrequency.Size = ((System.Drawing.Size)(resources.GetObject("labelTimerFrequency.Size")));
            this.labelTimerFrequency.Text = resources.GetString("labelTimerFrequency.Text");
            this.labelTimerFrequency.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelTimerFrequency.TextAlign")));
            this.labelTimerFrequency.Visible = ((bool)(resources.GetObject("labelTimerFrequency.Visible")));
            // 
            // numericUpDownTimerFrequency
            // 
            this.numericUpDownTimerFrequency.Enabled = ((bool)(resources.GetObject("numericUpDownTimerFrequency.Enabled")));
            this.numericUpDownTimerFrequency.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownTimerFrequency.Location")));
            this.numericUpDownTimerFrequency.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownTimerFrequency.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownTimerFrequency.Size")));
            this.numericUpDownTimerFrequency.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownTimerFrequency.Visible = ((bool)(resources.GetObject("numericUpDownTimerFrequency.Visible")));
            // 
            // checkBoxCollectCells
            // 
            this.checkBoxCollectCells.Enabled = ((bool)(resources.GetObject("checkBoxCollectCells.Enabled")));
            this.checkBoxCollectCells.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxCollectCells.Font")));
            this.checkBoxCollectCells.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxCollectCells.Location")));
            this.checkBoxCollectCells.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxCollectCells.Size")));
            this.checkBoxCollectCells.Text = resources.GetString("checkBoxCollectCells.Text");
            this.checkBoxCollectCells.Visible = ((bool)(resources.GetObject("checkBoxCollectCells.Visible")));
            // 
            // checkBoxProcessEvents
            // 
            this.checkBoxProcessEvents.Enabled = ((bool)(resources.GetObject("checkBoxProcessEvents.Enabled")));
            this.checkBoxProcessEvents.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxProcessEvents.Font")));
            this.checkBoxProcessEvents.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxProcessEvents.Location")));
            this.checkBoxProcessEvents.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxProcessEvents.Size")));
            this.checkBoxProcessEvents.Text = resources.GetString("checkBoxProcessEvents.Text");
            this.checkBoxProcessEvents.Visible = ((bool)(resources.GetObject("checkBoxProcessEvents.Visible")));
            // 
            // buttonBrowseFolder
            // 
            this.buttonBrowseFolder.Enabled = ((bool)(resources.GetObject("buttonBrowseFolder.Enabled")));
            this.buttonBrowseFolder.Font = ((System.Drawing.Font)(resources.GetObject("buttonBrowseFolder.Font")));
            this.buttonBrowseFolder.Location = ((System.Drawing.Point)(resources.GetObject("buttonBrowseFolder.Location")));
            this.buttonBrowseFolder.Size = ((System.Drawing.Size)(resources.GetObject("buttonBrowseFolder.Size")));
            this.buttonBrowseFolder.Text = resources.GetString("buttonBrowseFolder.Text");
            this.buttonBrowseFolder.Visible = ((bool)(resources.GetObject("buttonBrowseFolder.Visible")));
            this.buttonBrowseFolder.Click += new System.EventHandler(this.buttonBrowseFolder_Click);
            // 
            // labelDbPath
            // 
            this.labelDbPath.Enabled = ((bool)(resources.GetObject("labelDbPath.Enabled")));
            this.labelDbPath.Font = ((System.Drawing.Font)(resources.GetObject("labelDbPath.Font")));
            this.labelDbPath.Location = ((System.Drawing.Point)(resources.GetObject("labelDbPath.Location")));
            this.labelDbPath.Size = ((System.Drawing.Size)(resources.GetObject("labelDbPath.Size")));
            this.labelDbPath.Text = resources.GetString("labelDbPath.Text");
            this.labelDbPath.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelDbPath.TextAlign")));
            this.labelDbPath.Visible = ((bool)(resources.GetObject("labelDbPath.Visible")));
            // 
            // textBoxCellDbPath
            // 
            this.textBoxCellDbPath.Enabled = ((bool)(resources.GetObject("textBoxCellDbPath.Enabled")));
            this.textBoxCellDbPath.Font = ((System.Drawing.Font)(resources.GetObject("textBoxCellDbPath.Font")));
            this.textBoxCellDbPath.Location = ((System.Drawing.Point)(resources.GetObject("textBoxCellDbPath.Location")));
            this.textBoxCellDbPath.MaxLength = ((int)(resources.GetObject("textBoxCellDbPath.MaxLength")));
            this.textBoxCellDbPath.Multiline = ((bool)(resources.GetObject("textBoxCellDbPath.Multiline")));
            this.textBoxCellDbPath.PasswordChar = ((char)(resources.GetObject("textBoxCellDbPath.PasswordChar")));
            this.textBoxCellDbPath.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxCellDbPath.ScrollBars")));
            this.textBoxCellDbPath.Size = ((System.Drawing.Size)(resources.GetObject("textBoxCellDbPath.Size")));
            this.textBoxCellDbPath.Text = resources.GetString("textBoxCellDbPath.Text");
            this.textBoxCellDbPath.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxCellDbPath.TextAlign")));
            this.textBoxCellDbPath.Visible = ((bool)(resources.GetObject("textBoxCellDbPath.Visible")));
            this.textBoxCellDbPath.WordWrap = ((bool)(resources.GetObject("textBoxCellDbPath.WordWrap")));
            // 
            // numericUpDownChartWidth
            // 
            this.numericUpDownChartWidth.Enabled = ((bool)(resources.GetObject("numericUpDownChartWidth.Enabled")));
            this.numericUpDownChartWidth.Location = ((System.Drawing.Point)(resources.GetObject("numericUpDownChartWidth.Location")));
            this.numericUpDownChartWidth.Size = ((System.Drawing.Size)(resources.GetObject("numericUpDownChartWidth.Size")));
            this.numericUpDownChartWidth.Visible = ((bool)(resources.GetObject("numericUpDownChartWidth.Visible")));
            // 
            // labelChartWidth
            // 
            this.labelChartWidth.Enabled = ((bool)(resources.GetObject("labelChartWidth.Enabled")));
            this.labelChartWidth.Font = ((System.Drawing.Font)(resources.GetObject("labelChartWidth.Font")));
            this.labelChartWidth.Location = ((System.Drawing.Point)(resources.GetObject("labelChartWidth.Location")));
            this.labelChartWidth.Size = ((System.Drawing.Size)(resources.GetObject("labelChartWidth.Size")));
            this.labelChartWidth.Text = resources.GetString("labelChartWidth.Text");
            this.labelChartWidth.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelChartWidth.TextAlign")));
            this.labelChartWidth.Visible = ((bool)(resources.GetObject("labelChartWidth.Visible")));
            // 
            // buttonCancel
            // 
            this.buttonCancel.Enabled = ((bool)(resources.GetObject("buttonCancel.Enabled")));
            this.buttonCancel.Font = ((System.Drawing.Font)(resources.GetObject("buttonCancel.Font")));
            this.buttonCancel.Location = ((System.Drawing.Point)(resources.GetObject("buttonCancel.Location")));
            this.buttonCancel.Size = ((System.Drawing.Size)(resources.GetObject("buttonCancel.Size")));
            this.buttonCancel.Text = resources.GetString("buttonCancel.Text");
            this.buttonCancel.Visible = ((bool)(resources.GetObject("buttonCancel.Visible")));
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // label1
            // 
            this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
            this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
            this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
            this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
            this.label1.Text = resources.GetString("label1.Text");
            this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
            this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
            // 
            // comboBoxComPort
            // 
            this.comboBoxComPort.Enabled = ((bool)(resources.GetObject("comboBoxComPort.Enabled")));
            this.comboBoxComPort.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxComPort.Font")));
            this.comboBoxComPort.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxComPort.Location")));
            this.comboBoxComPort.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxComPort.Size")));
            this.comboBoxComPort.Text = resources.GetString("comboBoxComPort.Text");
            this.comboBoxComPort.Visible = ((bool)(resources.GetObject("comboBoxComPort.Visible")));
            // 
            // buttonDetect
            // 
            this.buttonDetect.Enabled = ((bool)(resources.GetObject("buttonDetect.Enabled")));
            this.buttonDetect.Font = ((System.Drawing.Font)(resources.GetObject("buttonDetect.Font")));
            this.buttonDetect.Location = ((System.Drawing.Point)(resources.GetObject("buttonDetect.Location")));
            this.buttonDetect.Size = ((System.Drawing.Size)(resources.GetObject("buttonDetect.Size")));
            this.buttonDetect.Text = resources.GetString("buttonDetect.Text");
            this.buttonDetect.Visible = ((bool)(resources.GetObject("buttonDetect.Visible")));
            this.buttonDetect.Click += new System.EventHandler(this.buttonDetect_Click);
            // 
            // checkBoxExpandSip
            // 
            this.checkBoxExpandSip.Enabled = ((bool)(resources.GetObject("checkBoxExpandSip.Enabled")));
            this.checkBoxExpandSip.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxExpandSip.Font")));
            this.checkBoxExpandSip.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxExpandSip.Location")));
            this.checkBoxExpandSip.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxExpandSip.Size")));
            this.checkBoxExpandSip.Text = resources.GetString("checkBoxExpandSip.Text");
            this.checkBoxExpandSip.Visible = ((bool)(resources.GetObject("checkBoxExpandSip.Visible")));
            // 
            // checkBoxShowdBMChart
            // 
            this.checkBoxShowdBMChart.Enabled = ((bool)(resources.GetObject("checkBoxShowdBMChart.Enabled")));
            this.checkBoxShowdBMChart.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxShowdBMChart.Font")));
            this.checkBoxShowdBMChart.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxShowdBMChart.Location")));
            this.checkBoxShowdBMChart.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxShowdBMChart.Size")));
            this.checkBoxShowdBMChart.Text = resources.GetString("checkBoxShowdBMChart.Text");
            this.checkBoxShowdBMChart.Visible = ((bool)(resources.GetObject("checkBoxShowdBMChart.Visible")));
            // 
            // checkBoxShowdBMValue
            // 
            this.checkBoxShowdBMValue.Enabled = ((bool)(resources.GetObject("checkBoxShowdBMValue.Enabled")));
            this.checkBoxShowdBMValue.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxShowdBMValue.Font")));
            this.checkBoxShowdBMValue.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxShowdBMValue.Location")));
            this.checkBoxShowdBMValue.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxShowdBMValue.Size")));
            this.checkBoxShowdBMValue.Text = resources.GetString("checkBoxShowdBMValue.Text");
            this.checkBoxShowdBMValue.Visible = ((bool)(resources.GetObject("checkBoxShowdBMValue.Visible")));
            // 
            // checkBoxShowHex
            // 
            this.checkBoxShowHex.Enabled = ((bool)(resources.GetObject("checkBoxShowHex.Enabled")));
            this.checkBoxShowHex.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxShowHex.Font")));
            this.checkBoxShowHex.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxShowHex.Location")));
            this.checkBoxShowHex.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxShowHex.Size")));
            this.checkBoxShowHex.Text = resources.GetString("checkBoxShowHex.Text");
            this.checkBoxShowHex.Visible = ((bool)(resources.GetObject("checkBoxShowHex.Visible")));
            // 
            // checkBoxUseCLF
            // 
            this.checkBoxUseCLF.Enabled = ((bool)(resources.GetObject("checkBoxUseCLF.Enabled")));
            this.checkBoxUseCLF.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxUseCLF.Font")));
            this.checkBoxUseCLF.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxUseCLF.Location")));
            this.checkBoxUseCLF.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxUseCLF.Size")));
            this.checkBoxUseCLF.Text = resources.GetString("checkBoxUseCLF.Text");
            this.checkBoxUseCLF.Visible = ((bool)(resources.GetObject("checkBoxUseCLF.Visible")));
            // 
            // button1
            // 
            this.button1.Enabled = ((bool)(resources.GetObject("button1.Enabled")));
            this.button1.Font = ((System.Drawing.Font)(resources.GetObject("button1.Font")));
            this.button1.Location = ((System.Drawing.Point)(resources.GetObject("button1.Location")));
            this.button1.Size = ((System.Drawing.Size)(resources.GetObject("button1.Size")));
            this.button1.Text = resources.GetString("button1.Text");
            this.button1.Visible = ((bool)(resources.GetObject("button1.Visible")));
            // 
            // ConfigForm
            // 
            this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
            this.Controls.Add(this.button1);
            this.Controls.Add(this.checkBoxUseCLF);
            this.Controls.Add(this.checkBoxShowHex);
            this.Controls.Add(this.checkBoxShowdBMValue);
            this.Controls.Add(this.checkBoxShowdBMChart);
            this.Controls.Add(this.checkBoxExpandSip);
            this.Controls.Add(this.buttonDetect);
            this.Controls.Add(this.comboBoxComPort);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.labelChartWidth);
            this.Controls.Add(this.numericUpDownChartWidth);
            this.Controls.Add(this.textBoxCellDbPath);
            this.Controls.Add(this.labelDbPath);
            this.Controls.Add(this.buttonBrowseFolder);
            this.Controls.Add(this.checkBoxProcessEvents);
            this.Controls.Add(this.checkBoxCollectCells);
            this.Controls.Add(this.numericUpDownTimerFrequency);
            this.Controls.Add(this.labelTimerFrequency);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Menu = this.mainMenu1;
            this.Text = resources.GetString("$this.Text");
            this.Visible = ((bool)(resources.GetObject("$this.Visible")));
        }
        #endregion

        /// <summary>
        /// The caller decides when settings are saved. Only the folder change can stop this method
        /// part way through.
        /// </summary>
        public void UpdateChanges()
        {
            // Convert.ToInt32 rounds the decimal control value to a whole number.
            ConfigManager.UpdateFrequency = Convert.ToInt32(numericUpDownTimerFrequency.Value);
            ConfigManager.ChartWrapLimit = Convert.ToInt32(numericUpDownChartWidth.Value);
            ConfigManager.CollectCells = checkBoxCollectCells.Checked;
            ConfigManager.ProcessEvents = checkBoxProcessEvents.Checked;
            ConfigManager.ComPort = comboBoxComPort.SelectedIndex;
            ConfigManager.ExpandSip = checkBoxExpandSip.Checked;
            ConfigManager.ShowDBMChart = checkBoxShowdBMChart.Checked;
            ConfigManager.ShowDBMValue = checkBoxShowdBMValue.Checked;
            ConfigManager.ShowLacCiInHex = checkBoxShowHex.Checked;
            // All simple settings are stored before the folder check. An early return for a
            // missing new folder keeps these values but leaves DBLocation unchanged.
            ConfigManager.UseCLFFormat = checkBoxUseCLF.Checked;

            // Try and move the locstion of the cache
            if (textBoxCellDbPath.Text != ConfigManager.DBLocation)
            {
                // Get the original and new file paths
                string origFile = ConfigManager.DBLocation;
                // The raw texts are compared before trimming. So "\Storage" against "\Storage\"
                // counts as a change, but after trimming both folders match, the target file
                // exists, and no move happens.
                string newFile = textBoxCellDbPath.Text;
                
                // The trailing backslash is removed, e.g. "\Storage\" becomes "\Storage", and a
                // lone "\" is kept, so the device root stays a valid folder.
                if (origFile.Length > 1 && origFile.Substring(origFile.Length - 1, 1) == "\\")
                    origFile = origFile.Substring(0, origFile.Length - 1);
                
                if (newFile.Length > 1 && newFile.Substring(newFile.Length - 1, 1) == "\\")
                    newFile = newFile.Substring(0, newFile.Length - 1);

                // Each check uses the trimmed paths.
                if (Directory.Exists(origFile))
                {
                    // If File.Move throws, the exception leaves this method before DBLocation is
                    // assigned, so the old location stays stored.
                    if (Directory.Exists(newFile))
                    {
                        // MiscLib.ToFilename adds no second separator after the root. cells.xml is
                        // moved only when the old folder has one and the new folder has none.
                        if (File.Exists(MiscLib.ToFilename(origFile, CellDB.Filename)) && !File.Exists(MiscLib.ToFilename(newFile, CellDB.Filename)))
                            File.Move(MiscLib.ToFilename(origFile, CellDB.Filename), MiscLib.ToFilename(newFile, CellDB.Filename));
                    }
                    else
                    {
                        // The dialog's text and DBLocation keep their current values, so the user
                        // can correct the path and try again.
                        MessageBox.Show("New folder does not exist : \n\n" + newFile);
                        return;
                    }
                }
                else
                {
                    // There is no return here, so execution falls through and the new path is
                    // saved without moving any file.
                    MessageBox.Show("Original folder does not exist");
                }
            }
            // DBLocation is saved unless the new folder is missing; with the old folder gone there
            // is nothing to move.
            ConfigManager.DBLocation = textBoxCellDbPath.Text;
        }

        #region Event Handlers

        /// <summary>
        /// The folder picker opens at the folder currently typed in. The text box changes only when
        /// the picker returns OK, and nothing is stored until UpdateChanges runs.
        /// </summary>
        private void buttonBrowseFolder_Click(object sender, EventArgs e)
        {
            FolderDialog folderDialog = new FolderDialog();
            folderDialog.SelectedPath = textBoxCellDbPath.Text;
            if (folderDialog.ShowDialog() == DialogResult.OK)
            {
                textBoxCellDbPath.Text = folderDialog.SelectedPath;
            }
        }

        /// <summary>
        /// UpdateChanges is never called on this path, so ConfigManager keeps every value it had
        /// before the dialog opened.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void buttonDetect_Click(object sender, EventArgs e)
        {
            // -1 means "no modem". It stays -1 both when detection fails to find a port and when
            // it throws, because the exception is swallowed.
            int modemPort = -1;
            
            try
            {
                // The button is disabled during detection so it cannot be pressed again. The
                // finally block turns it back on whether detection returns or throws.
                buttonDetect.Enabled = false;
                modemPort = GSMLib.DetectModem();
            }
            catch (Exception)
            {
            }
            finally
            {
                buttonDetect.Enabled = true;
            }

            if (modemPort != -1)
            {
                MessageBox.Show("Modem found on COM" + modemPort + ":");
                // The returned port number is used directly as the list index, so it must fall
                // within the COM0 to COM9 entries. The choice is stored only when UpdateChanges
                // runs.
                comboBoxComPort.SelectedIndex = modemPort;
            }
            else
            {
                MessageBox.Show("Modem not found, please restart the application and try again.");
            }
        }
        #endregion
	}
}
