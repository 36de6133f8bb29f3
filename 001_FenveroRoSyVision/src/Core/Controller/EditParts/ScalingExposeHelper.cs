/*
 * Scrolls or zooms a viewport so a set of edit parts comes into view. ExposeDescendant unions the
 * parts' absolute bounds, grows them by Margin and converts them to the viewport contents'
 * coordinates. On each axis it either clamps the view location so the target fits, or, when the
 * target is wider or taller than the client area and DoZoom is set, zooms the owner's ZoomManager
 * to it. Without a ZoomManager nothing happens; without a viewport the target is zoomed to
 * directly.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using Fenvero.RoSyVision.Core.Editor.Zoom;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Geometry;
using Fenvero.RoSyVision.Core.View.Viewport;

namespace Fenvero.RoSyVision.Core.Controller.EditParts {

    public class ScalingExposeHelper : IExposeHelper {

        private IGraphicalEditPart owner;
        private Insets exposeMargin;

        public ScalingExposeHelper(IGraphicalEditPart owner) {
            this.owner = owner;
        }

        public Insets Margin {
            get {
                return exposeMargin;
            }
            set {
                exposeMargin = value;
            }
        }

        private ZoomManager ZoomManager {
            get {
                return owner.GetService(typeof(ZoomManager)) as ZoomManager;
            }
        }


        /// <inheritdoc />
        public void ExposeDescendant(ICollection<IEditPart> editParts) {
            // The manager comes from the owner's GetService, so an owner that does not serve
            // ZoomManager makes this a no-op.
            ZoomManager manager = ZoomManager;
            if (manager == null) {
                return;
            }

            // Get the bounds of the figure in Absolute coordinates
            RectangleF target = RectangleF.Empty;
            // The union starts from the first bounds, because a union with Empty would stretch to
            // the origin: (100,100,50,50) with Empty gives (0,0,150,150). With no graphical parts
            // the target stays Empty.
            bool targetSet = false;
            foreach (IEditPart part in editParts) {
                IGraphicalEditPart graphical = part as IGraphicalEditPart;
                if (graphical != null) {
                    IFigure figure = graphical.Figure;
                    RectangleF bounds = figure.Bounds;
                    bounds = figure.TranslateToAbsolute(bounds);

                    if (targetSet) {
                        target = RectangleF.Union(target, bounds);
                    }
                    else {
                        target = bounds;
                        targetSet = true;
                    }
                }
            }

            if (Margin != null) {
                target = Margin.ExpandRectangle(target);
            }

            ViewportFigure port = ViewportHelper.FindViewport(owner);
            if (port == null) {
                manager.ZoomTo(target);
                return;
            }

            // convert to Relative coordinates
            target = port.Contents.TranslateToRelative(target);

            RectangleF clientArea = port.ClientArea;

            // Along an axis, l and t are the view positions that put the target's left or top edge
            // at the viewport's edge, while r and b put its right or bottom edge there. For a
            // target from 100 to 150 in a 200-wide client, l=100 and r=-50, and the fitting branch
            // gives Min(100, Max(-50, viewX)): 300 becomes 100, 20 stays 20, and -80 becomes -50.
            float t = target.Top;
            float l = target.Left;
            float b = target.Bottom - clientArea.Height;
            float r = target.Right - clientArea.Width;

            PointF hint = PointF.Empty;

            bool zoom = false;

            if (clientArea.Width < target.Width) {
                if (DoZoom) {
                    zoom = true;
                    hint.X = target.X;
                }
                else {
                    // Here r exceeds l, so the view is kept inside the oversized target.
                    hint.X = Math.Min(r, Math.Max(l, port.ViewLocation.X));
                }
            }
            else {
                hint.X = Math.Min(l, Math.Max(r, port.ViewLocation.X));
            }

            if (clientArea.Height < target.Height) {
                if (DoZoom) {
                    zoom = true;
                    hint.Y = target.Y;
                }
                else {
                    hint.Y = Math.Min(b, Math.Max(t, port.ViewLocation.Y));
                }
            }
            else {
                hint.Y = Math.Min(t, Math.Max(b, port.ViewLocation.Y));
            }

            if (zoom) {
                // The union with a zero-size rectangle at hint also covers any scroll position
                // chosen for an axis that needed no zoom.
                RectangleF zoomTo = RectangleF.Union(target, new RectangleF(hint, SizeF.Empty));
                // Converted back to absolute coordinates, as in the ZoomTo call used when no
                // viewport is found.
                zoomTo = port.Contents.TranslateToAbsolute(zoomTo);
                manager.ZoomTo(zoomTo);
            }
            else {
                port.ViewLocation = Point.Round(hint);
            }
        }

        /// <summary>
        /// Static, so this one setting applies to every instance.
        /// </summary>
        private static bool DoZoom = true;
    }
}
