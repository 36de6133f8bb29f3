using System;
using System.Drawing;
using System.Windows.Forms;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.View.Viewport;

namespace Fenvero.RoSyVision.Core.Editor.Zoom {
    /// <summary>
    /// Pans the viewport of a viewer (the figure of its root edit part). The view location is kept
    /// within the scrollable range of the viewport's control.
    /// </summary>
    [global::System.Reflection.Obfuscation(ApplyToMembers = false, Feature = "renaming")]
    public class PanManager {
        /// <summary>
        /// Property key under which the PanManager of an IEditPartViewer is stored.
        /// </summary>
        [global::System.Reflection.Obfuscation(Feature = "renaming")]
        public static readonly string Key = typeof(PanManager).ToString();

        /// <summary>
        /// Share of the visible size that one small step (arrow keys) pans.
        /// </summary>
        private const int StepDivisor = 10;

        /// <summary>
        /// The directions of <see cref="Pan"/>; Page* pan by the visible size, the others by a
        /// small step, diagonals by a small step on both axes.
        /// </summary>
        public enum PanDirections {
            Up, Down, Left, Right, PageUp, PageDown, PageLeft, PageRight, UpLeft, UpRight, DownLeft, DownRight
        }

        /// <summary>
        /// The viewer whose viewport is panned.
        /// </summary>
        public IEditPartViewer Viewer { get; set; }

        private ViewportFigure Viewport {
            get {
                IGraphicalEditPart root = Viewer != null ? Viewer.RootEditPart as IGraphicalEditPart : null;
                return root != null ? root.Figure as ViewportFigure : null;
            }
        }

        /// <summary>
        /// The top left point of the visible area; a new value is clamped to the scrollable range.
        /// </summary>
        public Point ViewLocation {
            get {
                ViewportFigure viewport = Viewport;
                return viewport != null ? viewport.ViewLocation : Point.Empty;
            }
            set {
                ViewportFigure viewport = Viewport;
                if (viewport == null || viewport.Control == null) {
                    return;
                }
                ScrollableControl control = viewport.Control;
                int maxX = Math.Max(0, control.AutoScrollMinSize.Width - control.ClientSize.Width);
                int maxY = Math.Max(0, control.AutoScrollMinSize.Height - control.ClientSize.Height);
                viewport.ViewLocation = new Point(Math.Min(Math.Max(value.X, 0), maxX),
                                                  Math.Min(Math.Max(value.Y, 0), maxY));
            }
        }

        /// <summary>
        /// Moves the view so that the given location becomes its top left point (clamped).
        /// </summary>
        public void PanTo(Point location) {
            ViewLocation = location;
        }

        /// <summary>
        /// Pans one step in the given direction.
        /// </summary>
        public void Pan(PanDirections direction) {
            ViewportFigure viewport = Viewport;
            if (viewport == null || viewport.Control == null) {
                return;
            }
            Size page = viewport.Control.ClientSize;
            int stepX = Math.Max(1, page.Width / StepDivisor);
            int stepY = Math.Max(1, page.Height / StepDivisor);
            int dx = 0;
            int dy = 0;
            switch (direction) {
                case PanDirections.Up: dy = -stepY; break;
                case PanDirections.Down: dy = stepY; break;
                case PanDirections.Left: dx = -stepX; break;
                case PanDirections.Right: dx = stepX; break;
                case PanDirections.PageUp: dy = -page.Height; break;
                case PanDirections.PageDown: dy = page.Height; break;
                case PanDirections.PageLeft: dx = -page.Width; break;
                case PanDirections.PageRight: dx = page.Width; break;
                case PanDirections.UpLeft: dx = -stepX; dy = -stepY; break;
                case PanDirections.UpRight: dx = stepX; dy = -stepY; break;
                case PanDirections.DownLeft: dx = -stepX; dy = stepY; break;
                case PanDirections.DownRight: dx = stepX; dy = stepY; break;
            }
            Point location = ViewLocation;
            location.Offset(dx, dy);
            PanTo(location);
        }
    }
}
