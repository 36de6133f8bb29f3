/*
 * Scrollable Windows Forms control that hands itself to a LightweightSystem, which is created
 * fresh unless the caller supplies one.
 */
using System.ComponentModel;
using System.Windows.Forms;

using Fenvero.RoSyVision.Core.View;

namespace Fenvero.RoSyVision.Editor
{
	/// <summary>
	/// Zusammenfassung für FigureControl.
	/// </summary>
	internal class FigureControl : System.Windows.Forms.ScrollableControl
    {
		private LightweightSystem lws;

		public FigureControl()
            : this(new LightweightSystem())
        {
        }
        public FigureControl(LightweightSystem lws)
        {
			this.lws = lws;
			// Links the given system back to this control.
			lws.Control = this;
		}
	}
}
