using System;
using NiceTrack.Config;
using System.Windows.Forms;

namespace NiceTrack.Events
{
    /// <summary>
    /// EventShowPicture class.
    /// </summary>
    public class EventShowPicture : EventBase
    {
        /// <summary>
        /// The filename
        /// </summary>
        public string Filename = "";
        /// <summary>
        /// The picture mode
        /// </summary>
        public PictureBoxSizeMode PictureMode = PictureBoxSizeMode.Normal;

        /// <summary>
        /// The m_main form
        /// </summary>
        private MainForm m_mainForm = null;
        /// <summary>
        /// Initializes a new instance of the <see cref="EventShowPicture"/> class.
        /// </summary>
        /// <param name="mainForm">MainForm</param>
        public EventShowPicture(MainForm mainForm)
        {
            // Action dereferences this, so it must not be null.
            m_mainForm = mainForm;
        }
        /// <summary>
        /// Do the action.
        /// </summary>
        public override void Action()
        {
            // Passes itself so the form can read Filename and PictureMode.
            m_mainForm.UpdatePicture(this);
        }
        /// <summary>
        /// Load parameters
        /// </summary>
        /// <param name="eventParameters">EventParameters</param>
        public override void LoadParameters(EventParameters eventParameters)
        {
            Filename = eventParameters.Get("Filename");
            // Goes through the string property, so names rather than enum numbers are stored. An
            // unknown name leaves PictureMode as it was.
            PictureModeString = eventParameters.Get("PictureMode");
        }
        /// <summary>
        /// Save parameters
        /// </summary>
        /// <param name="eventParameters"></param>
        public override void SaveParameters(EventParameters eventParameters)
        {
            eventParameters.Set("Filename", Filename);
            eventParameters.Set("PictureMode", PictureModeString);
        }

        /// <summary>
        /// Gets the picture mode string.
        /// </summary>
        /// <value>The picture mode string.</value>
        public string PictureModeString
        {
            get
            {
                // Only three modes have names. Any other mode saves as "", which the setter
                // ignores, so on reload the previous mode is kept.
                if (PictureMode == PictureBoxSizeMode.CenterImage) return "Centered";
                else if (PictureMode == PictureBoxSizeMode.StretchImage) return "Stretched";
                else if (PictureMode == PictureBoxSizeMode.Normal) return "Normal";
                else return "";
            }
            set
            {
                // Names must match exactly, including case.
                if (value == "Centered") PictureMode = PictureBoxSizeMode.CenterImage;
                else if (value == "Stretched") PictureMode = PictureBoxSizeMode.StretchImage;
                else if (value == "Normal") PictureMode = PictureBoxSizeMode.Normal;
            }
        }

    }
}
