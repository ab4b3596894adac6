// Stand-in for the Compact Framework's Microsoft.WindowsCE.Forms.InputPanel (the Pocket PC's
// soft input panel). This desktop has no input panel: the component only holds Enabled.
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel : Component
	{
		private bool enabled = false;

		public bool Enabled
		{
			get { return enabled; }
			set { enabled = value; }
		}
	}
}
