using System.Windows.Forms;
using Fenvero.RoSyVision.Core.Editor.Zoom;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Viewport;

namespace Fenvero.RoSyVision.Core.Editor {
	/// <summary>
	/// A scrolling graphical viewer. This viewer puts a <see cref="ViewportFigure" />
	/// between the root figure and the lightweightsystem.
	/// </summary>
	public class ScrollingGraphicalViewer : GraphicalViewer {
		/// <summary> the viewport </summary>
		ViewportFigure viewport;

		/// <summary>
		/// Gets/sets the viewport for this viewer.
		/// </summary>
		public ViewportFigure Viewport {
			get {
				if (viewport == null) {
					// Goes through the setter so a lazily made viewport is installed as the
					// lightweight system contents.
					Viewport=new ViewportFigure();
				}
				return viewport;
			}
			set {
				viewport = value;
				// Replaces the contents set by the base RootFigure setter, putting the viewport
				// above the root figure.
				LightweightSystem.Contents = viewport;
			}
		}

		/// <summary>
		/// Gets the Viewport's ScrollableControl, as type ScrollableControl.
		/// </summary>
		public ScrollableControl ScrollableControl {
			get { return Control as ScrollableControl; }
		}


		/// <inheritdoc />
		protected override void HookControl() {
			base.HookControl();
			// Null when the control is not a ScrollableControl.
			Viewport.Control = ScrollableControl;
		}

		/// <summary>
		/// Gets/sets the contents figure, a shortcut for viewing port.
		/// </summary>
		public IFigure ContentsFigure {
			get { return Viewport.Contents; }
			set { Viewport.Contents = value; }
		}

		void InstallRootFigure() {
			// A root that is already a viewport becomes the viewport itself instead of being
			// nested inside another.
			if (RootFigure is ViewportFigure) {
				Viewport = (ViewportFigure)RootFigure;
			}else {
				Viewport.Contents = RootFigure;
			}
		}

		/// <inheritdoc />
		protected override IFigure RootFigure {
			get { return base.RootFigure; }
			set { base.RootFigure = value;
				InstallRootFigure();
			}
		}
	}
}
