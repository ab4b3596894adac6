/*
 * A settings dialog: the constructor loads every ConfigManager value into a control, and nothing
 * goes back to ConfigManager until the owner calls UpdateChanges. The OK button carries
 * DialogResult.OK, so tapping it closes the form with that result, while the cancel handler closes
 * it with Cancel. The browse and detect handlers change only the path text and the port selection.
 * UpdateChanges then stores those, moving the cell database file when the path has changed.
 */
using System;
using System.Windows.Forms;
using NiceTrack.Libraries;
using System.IO;

namespace NiceTrack.Config
{
	public class ConfigForm : System.Windows.Forms.Form
	{
		public ConfigForm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Each stored value must lie within its control's range; InitializeComponent sets the
			// timer frequency minimum to 5.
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

            comboBoxComPort.Items.Clear();
			// Entry i reads "COMi:", so a list index equals a port number: a stored ComPort of 3
			// selects "COM3:". UpdateChanges and the detect handler use the same mapping, which
			// limits ports to 0 through 9.
			for(int i = 0; i <= 9; i++)
				comboBoxComPort.Items.Add("COM" + i.ToString() + ":");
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConfigForm));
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
            this.SuspendLayout();
            // 
            // labelTimerFrequency
            // 
            resources.ApplyResources(this.labelTimerFrequency, "labelTimerFrequency");
            this.labelTimerFrequency.Name = "labelTimerFrequency";
            // 
            // numericUpDownTimerFrequency
            // 
            resources.ApplyResources(this.numericUpDownTimerFrequency, "numericUpDownTimerFrequency");
            this.numericUpDownTimerFrequency.Minimum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.numericUpDownTimerFrequency.Name = "numericUpDownTimerFrequency";
            this.numericUpDownTimerFrequency.Value = new decimal(new int[] {
            5,
            0,
            0,
            0});
            // 
            // checkBoxCollectCells
            // 
            resources.ApplyResources(this.checkBoxCollectCells, "checkBoxCollectCells");
            this.checkBoxCollectCells.Name = "checkBoxCollectCells";
            // 
            // checkBoxProcessEvents
            // 
            resources.ApplyResources(this.checkBoxProcessEvents, "checkBoxProcessEvents");
            this.checkBoxProcessEvents.Name = "checkBoxProcessEvents";
            // 
            // buttonBrowseFolder
            // 
            resources.ApplyResources(this.buttonBrowseFolder, "buttonBrowseFolder");
            this.buttonBrowseFolder.Name = "buttonBrowseFolder";
            this.buttonBrowseFolder.Click += new System.EventHandler(this.buttonBrowseFolder_Click);
            // 
            // labelDbPath
            // 
            resources.ApplyResources(this.labelDbPath, "labelDbPath");
            this.labelDbPath.Name = "labelDbPath";
            // 
            // textBoxCellDbPath
            // 
            resources.ApplyResources(this.textBoxCellDbPath, "textBoxCellDbPath");
            this.textBoxCellDbPath.Name = "textBoxCellDbPath";
            // 
            // numericUpDownChartWidth
            // 
            resources.ApplyResources(this.numericUpDownChartWidth, "numericUpDownChartWidth");
            this.numericUpDownChartWidth.Name = "numericUpDownChartWidth";
            // 
            // labelChartWidth
            // 
            resources.ApplyResources(this.labelChartWidth, "labelChartWidth");
            this.labelChartWidth.Name = "labelChartWidth";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // comboBoxComPort
            // 
            resources.ApplyResources(this.comboBoxComPort, "comboBoxComPort");
            this.comboBoxComPort.Name = "comboBoxComPort";
            // 
            // buttonDetect
            // 
            resources.ApplyResources(this.buttonDetect, "buttonDetect");
            this.buttonDetect.Name = "buttonDetect";
            this.buttonDetect.Click += new System.EventHandler(this.buttonDetect_Click);
            // 
            // checkBoxExpandSip
            // 
            resources.ApplyResources(this.checkBoxExpandSip, "checkBoxExpandSip");
            this.checkBoxExpandSip.Name = "checkBoxExpandSip";
            // 
            // checkBoxShowdBMChart
            // 
            resources.ApplyResources(this.checkBoxShowdBMChart, "checkBoxShowdBMChart");
            this.checkBoxShowdBMChart.Name = "checkBoxShowdBMChart";
            // 
            // checkBoxShowdBMValue
            // 
            resources.ApplyResources(this.checkBoxShowdBMValue, "checkBoxShowdBMValue");
            this.checkBoxShowdBMValue.Name = "checkBoxShowdBMValue";
            // 
            // checkBoxShowHex
            // 
            resources.ApplyResources(this.checkBoxShowHex, "checkBoxShowHex");
            this.checkBoxShowHex.Name = "checkBoxShowHex";
            // 
            // checkBoxUseCLF
            // 
            resources.ApplyResources(this.checkBoxUseCLF, "checkBoxUseCLF");
            this.checkBoxUseCLF.Name = "checkBoxUseCLF";
            // 
            // button1
            // 
            resources.ApplyResources(this.button1, "button1");
            this.button1.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button1.Name = "button1";
            // 
            // ConfigForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            resources.ApplyResources(this, "$this");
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
            this.Menu = this.mainMenu1;
            this.Name = "ConfigForm";
            this.ResumeLayout(false);

		}
		#endregion

        private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;

           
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


		#region Instance Members
		
		/// <summary>
		/// Copies every control back into ConfigManager. Called by the owner after the dialog
		/// returns OK.
		/// </summary>
		public void UpdateChanges()
		{
			// Convert.ToInt32 rounds a decimal to the nearest integer, with halves going to the
			// even neighbour, so 7.5 stores 8 and 6.5 stores 6.
			ConfigManager.UpdateFrequency = Convert.ToInt32(numericUpDownTimerFrequency.Value);
			ConfigManager.ChartWrapLimit = Convert.ToInt32(numericUpDownChartWidth.Value);
			ConfigManager.CollectCells = checkBoxCollectCells.Checked;
			ConfigManager.ProcessEvents = checkBoxProcessEvents.Checked;		
			ConfigManager.ComPort = comboBoxComPort.SelectedIndex;
            ConfigManager.ExpandSip = checkBoxExpandSip.Checked;
            ConfigManager.ShowDBMChart = checkBoxShowdBMChart.Checked;
            ConfigManager.ShowDBMValue = checkBoxShowdBMValue.Checked;
            ConfigManager.ShowLacCiInHex = checkBoxShowHex.Checked;
            ConfigManager.UseCLFFormat = checkBoxUseCLF.Checked;            
			// Only a changed path triggers moving cells.xml. A new folder that does not exist is
			// not stored; otherwise the new location is stored, even when there was nothing to move.
			if(textBoxCellDbPath.Text != ConfigManager.DBLocation)
			{
				// The comparison is exact, so "\Storage" and "\Storage\" count as different and
				// enter this branch even though they name one folder.
				string	origDir = ConfigManager.DBLocation, 
					newDir = textBoxCellDbPath.Text;

				// A trailing backslash is stripped, as MiscLib.ToFilename adds the separator below.
				if(origDir.Length > 1 && origDir.Substring(origDir.Length-1, 1) == "\\")
					origDir = origDir.Substring(0, origDir.Length-1);
				// "\Storage\" becomes "\Storage", while a lone "\" stays as it is because its
				// length is 1.
				if(newDir.Length > 1 && newDir.Substring(newDir.Length-1, 1) == "\\")
					newDir = newDir.Substring(0, newDir.Length-1);
						
				// When the original folder is missing, only a message is shown, and the new path
				// is then stored without checking that it exists.
				if(Directory.Exists(origDir))
				{
					// cells.xml is moved only when the old folder has one and the new one has none.
					if(Directory.Exists(newDir))
					{
						// If the new folder already holds cells.xml, the old file stays where it
						// is and the stored location then points at the file already in the new
						// folder.
						if(File.Exists(MiscLib.ToFilename(origDir, CellDB.Filename)) && !File.Exists(MiscLib.ToFilename(newDir, CellDB.Filename)))
							File.Move(MiscLib.ToFilename(origDir, CellDB.Filename), MiscLib.ToFilename(newDir, CellDB.Filename));
					}
					else
					{
						// Returning here skips the final assignment, so DBLocation keeps its old
						// value while every setting copied above has already been written.
						MessageBox.Show("New folder does not exist : \n\n" + newDir);
						return;
					}
				}
				else
					MessageBox.Show("Original folder does not exist");
			}

			ConfigManager.DBLocation = textBoxCellDbPath.Text;
		}

		#endregion
		
		/// <summary>
		/// The folder dialog opens at the current text, and only an OK result replaces it;
		/// ConfigManager is untouched until UpdateChanges.
		/// </summary>
		private void buttonBrowseFolder_Click(object sender, System.EventArgs e)
		{
			FolderDialog fd = new FolderDialog();
			fd.SelectedPath = this.textBoxCellDbPath.Text;
			if(fd.ShowDialog() == DialogResult.OK)
			{
			 this.textBoxCellDbPath.Text = fd.SelectedPath;
			}
		}

		private void buttonCancel_Click(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}

		/// <summary>
		/// The button is disabled while DetectModem runs and re-enabled in finally even if the call
		/// throws. An exception leaves detectedPort at -1, so it is reported as if no modem were
		/// found.
		/// </summary>
		private void buttonDetect_Click(object sender, System.EventArgs e)
		{
			int detectedPort = -1;

			try
			{
				buttonDetect.Enabled = false;
				detectedPort = GSMLib.DetectModem();
			}
			catch(Exception)
			{}
			finally
			{
				buttonDetect.Enabled = true;
			}

			if(detectedPort != -1)
			{
				MessageBox.Show("Modem found on COM" + detectedPort.ToString() + ":");
				comboBoxComPort.SelectedIndex = detectedPort;
			}
			else
			{
				MessageBox.Show("Modem not found, please restart the application and try again.");
			}
		}
        private CheckBox checkBoxExpandSip;
        private CheckBox checkBoxShowdBMChart;
        private CheckBox checkBoxShowdBMValue;
        private Button button1;
        private CheckBox checkBoxShowHex;
        private CheckBox checkBoxUseCLF;
        private MainMenu mainMenu1;
	}
}
