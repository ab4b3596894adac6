/*
 * Creates the picture box in InitializeComponent before the bitmap is loaded into it, so the image
 * is stretched to fill the form.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NiceTrack.EventConfig
{
	/// <summary>
	/// Shows a picture file on the whole form; a missing file gives an empty preview.
	/// </summary>
	public class PicturePreviewForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.PictureBox pictureBoxPreview;

		public PicturePreviewForm(string filename)
		{
			InitializeComponent();
			// A null or empty filename also fails File.Exists, so the preview stays blank instead
			// of throwing.
			if (File.Exists(filename))
				pictureBoxPreview.Image = new Bitmap(filename);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
			// 
			// pictureBoxPreview
			// 
			this.pictureBoxPreview.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			// 
			// PicturePreviewForm
			// 
			this.ClientSize = new System.Drawing.Size(240, 268);
			this.Controls.Add(this.pictureBoxPreview);
			this.Text = "Picture preview";
		}
		#endregion
	}
}
