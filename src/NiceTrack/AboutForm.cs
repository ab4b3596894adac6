/*
 * Shows the program name in bold, centred above a version line that is read from the running
 * assembly when the form is built.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace NiceTrack
{
	/// <summary>
	/// The About box: the program's name and version.
	/// </summary>
	public class AboutForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label labelName;
		private System.Windows.Forms.Label labelVersion;

		public AboutForm()
		{
			InitializeComponent();
			// Needs InitializeComponent first, because that is where labelVersion is created.
			labelVersion.Text = "Version " + Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.labelName = new System.Windows.Forms.Label();
			this.labelVersion = new System.Windows.Forms.Label();
			// 
			// labelName
			// 
			this.labelName.Location = new System.Drawing.Point(8, 40);
			this.labelName.Size = new System.Drawing.Size(224, 24);
			this.labelName.Text = "NiceTrack";
			this.labelName.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.labelName.Font = new System.Drawing.Font(this.Font.FontFamily, 14F, System.Drawing.FontStyle.Bold);
			// 
			// labelVersion
			// 
			this.labelVersion.Location = new System.Drawing.Point(8, 72);
			this.labelVersion.Size = new System.Drawing.Size(224, 20);
			this.labelVersion.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// AboutForm
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.labelVersion);
			this.Controls.Add(this.labelName);
			this.Text = "About NiceTrack";
		}
		#endregion
	}
}
