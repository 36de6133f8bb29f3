/*
 * Shows a WinForms tooltip on one control, creating the ToolTip on first use. UpdateToolTip uses
 * only the text, not the figure or position.
 */
using System.Windows.Forms;

namespace Fenvero.RoSyVision.Core.View.WinForms
{
	public class ToolTipHelper
	{
		private Control control;
		
		public Control Control {
			get { return control; }
			set { this.control = value; }
		}
		
		private ToolTip toolTip;
		
		private ToolTip ToolTip {
			get {
				if (toolTip == null) {
					toolTip = new ToolTip();
				}
				return toolTip;
			}
		}

		public void UpdateToolTip(IFigure figureUnderMouse, string toolTip, int eventX, int eventY) {
			ToolTip.SetToolTip(control, toolTip);
		}
	}
}
