using System;
using Fenvero.RoSyVision.Core.Editor.Zoom;

namespace Fenvero.RoSyVision.Core.Editor.Action {
    /// <summary>
    /// Base of the actions that zoom through a <see cref="Zoom.ZoomManager"/>; it follows the
    /// manager's zoom changes until disposed.
    /// </summary>
    public abstract class ZoomAction : AbstractAction, IDisposable {
        private readonly ZoomManager zoomManager;

        protected ZoomAction(ZoomManager zoomManager) {
            this.zoomManager = zoomManager;
            zoomManager.ZoomChanged += ZoomChanged;
        }

        protected ZoomManager ZoomManager {
            get { return zoomManager; }
        }

        /// <summary>
        /// Called with the new zoom each time the manager's zoom changes.
        /// </summary>
        protected abstract void ZoomChanged(double zoom);

        /// <summary>
        /// Stops following the zoom manager.
        /// </summary>
        public void Dispose() {
            zoomManager.ZoomChanged -= ZoomChanged;
        }
    }
}
