using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Viewport;
using Fenvero.Util;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Core.Editor.Zoom {
    /// <summary>
    /// The zoom manager which performs viewer zooming
    /// on a scalable figure
    /// </summary>
    [global::System.Reflection.Obfuscation(ApplyToMembers = false, Feature = "renaming")]
    public class ZoomManager
    {
        #region fields
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Property key used to identify the ZoomManager
        /// object associated with the IEditPartViewer
        /// </summary>
        [global::System.Reflection.Obfuscation(Feature = "renaming")]
        public static readonly string Key = typeof(ZoomManager).ToString();

        /// <summary>
        /// The default zoom value, all other zooms are
        /// relative to this value
        /// </summary>
        public const double DefaultZoom = 1.0;

        /// <summary>
        /// A Zoom level that fits the figure to the width
        /// of the viewer
        /// </summary>
        [global::System.Reflection.Obfuscation(Feature = "renaming")]
        public static readonly IZoomLevel FitWidth = new ZoomFitPage(ZoomFitPage.FitModes.FitWidth);

        /// <summary>
        /// A Zoom level that fits the figure to the height
        /// of the viewer
        /// </summary>
        [global::System.Reflection.Obfuscation(Feature = "renaming")]
        public static readonly IZoomLevel FitHeight = new ZoomFitPage(ZoomFitPage.FitModes.FitHeight);

        /// <summary>
        /// A Zoom level that fits the figure to the viewer
        /// </summary>
        [global::System.Reflection.Obfuscation(Feature = "renaming")]
        public static readonly IZoomLevel FitPage = new ZoomFitPage(ZoomFitPage.FitModes.FitBoth);

        private IScalableFigure scalableFigure;

        private ViewportFigure viewport;

        // keep track of the current zoom level
        private IZoomLevel zoomLevel = new StaticZoomLevel(DefaultZoom);
        /// <summary>
        /// Default range used until ZoomRange is replaced. Setting ZoomRange to null turns off
        /// clamping and stepping: Min, Max, Next and Previous then all equal the current zoom.
        /// </summary>
        private IZoomRange zoomRange = new DynamicZoomRange(2.0);

        private double zoom = DefaultZoom;

        /// <summary>
        /// Kept and exposed through ZoomLevelContributions; nothing in this class reads it.
        /// </summary>
        private IList<IZoomLevel> zoomLevelContributions = new List<IZoomLevel>();
        #endregion

        #region constructors
        /// <summary>
        /// Creates a new zoom manager
        /// </summary>
        /// <param name="scalableFigure">the scalable figure
        /// to perform the zooming on</param>
        /// <param name="viewport">the viewport within which
        /// we're zooming</param>
        public ZoomManager(IScalableFigure scalableFigure, ViewportFigure viewport) {
            ScalableFigure = scalableFigure;
            Viewport = viewport;
        }
        #endregion

        #region properties
        /// <summary>
        /// The scalable figure being zoomed on
        /// </summary>
        public IScalableFigure ScalableFigure {
            get {
                return scalableFigure;
            }

            protected set {
                scalableFigure = value;
            }
        }

        /// <summary>
        /// The viewport within which we're zooming
        /// </summary>
        public ViewportFigure Viewport {
            get {
                return viewport;
            }

            protected set {
                // Detach from the old viewport before taking the new one, so only the current
                // viewport's moves re-run the zoom. Setting the same viewport again leaves exactly
                // one subscription.
                if (viewport != null) {
                    viewport.FigureMoved -= OnFigureMoved;
                }

                viewport = value;

                if (viewport != null) {
                    viewport.FigureMoved += OnFigureMoved;
                }
            }
        }

        /// <summary>
        /// The current view location, this is relative
        /// to the uppermost left hand corner of the Viewer.
        /// 
        /// The view location is used to scroll the viewport around
        /// without moving/changing the scrollable figure it displays.
        /// </summary>
        public Point ViewLocation {
            get {
                return Viewport.ViewLocation;
            }

            set {
                Viewport.ViewLocation = value;
            }
        }

        /// <summary>
        /// The zoom range of the scalable figure
        /// </summary>
        [global::System.Reflection.Obfuscation(Feature = "renaming")]
        public IZoomRange ZoomRange {
            get {
                return zoomRange;
            }

            set {
                zoomRange = value;
            }
        }

        /// <summary>
        /// The maximum zoom of the scalable figure
        /// </summary>
        [global::System.Reflection.Obfuscation(Feature = "renaming")]
        public double MaxZoom {
            get {
                // With no range, Max and Min equal the current zoom, so CanZoomIn and CanZoomOut
                // are both false.
                return (ZoomRange == null) ?
                    CurrentZoomValue :
                    ZoomRange.MaxZoom;
            }
        }

        /// <summary>
        /// The minimum zoom of the scalable figure
        /// </summary>
        [global::System.Reflection.Obfuscation(Feature = "renaming")]
        public double MinZoom {
            get {
                return (ZoomRange == null) ?
                    CurrentZoomValue :
                    ZoomRange.MinZoom;
            }
        }

        /// <summary>
        /// Returns the zoom level after the current zoom.
        /// The return value is not clamped between the min and max zoom values
        /// </summary>
        public double NextZoomLevel {
            get {
                return (ZoomRange == null) ?
                    CurrentZoomValue :
                    ZoomRange.GetNextZoom(CurrentZoomValue);
            }
        }

        /// <summary>
        /// Returns the zoom level before the current
        /// zoom level. The return value is not clamped between
        /// the min and max zoom values
        /// </summary>
        public double PreviousZoomLevel {
            get {
                return (ZoomRange == null) ?
                    CurrentZoomValue :
                    ZoomRange.GetPreviousZoom(CurrentZoomValue);
            }
        }

        /// <summary>
        /// True if the viewer can zoom in, false otherwise
        /// </summary>
        public bool CanZoomIn {
            get {
                // Uses the clamped Max, so at the upper limit ZoomIn still runs but SetZoom clamps
                // it back and nothing changes.
                return CurrentZoomValue < MaxZoom;
            }
        }

        /// <summary>
        /// True if the viewer can zoom out, false otherwise
        /// </summary>
        public bool CanZoomOut {
            get {
                return CurrentZoomValue > MinZoom;
            }
        }

        /// <summary>
        /// The zoom level currently being applied
        /// </summary>
        public IZoomLevel ZoomLevel {
            get {
                return zoomLevel;
            }

            set {
                SetZoom(value, null);
            }
        }

        /// <summary>
        /// Returns the zoom level of the scalable figure
        /// This will be an actual zoom value and not a zoom level.
        /// To change the zoom level of the figure use SetZoom()
        /// </summary>
        [global::System.Reflection.Obfuscation(Feature = "renaming")]
        public double CurrentZoomValue {
            get {
                return zoom;
            }

            set {
                ZoomLevel = new StaticZoomLevel(value);
            }
        }

        /// <summary>
        /// A list of IZoomLevel contributions that can be
        /// returned from CalculateZoom. The list is searched
        /// to find the instance whose configureable type
        /// is equal to the value passed to CalculateZoom.
        /// </summary>
        public IList<IZoomLevel> ZoomLevelContributions {
            get {
                return zoomLevelContributions;
            }

            set {
                zoomLevelContributions = value;
            }
        }
        #endregion

        #region events
        /// <summary>
        /// Event fired when the zoom value changes
        /// </summary>
        [global::System.Reflection.Obfuscation(Feature = "renaming")]
        public event Action<double> ZoomChanged;
        #endregion

        //======================================================================
        // Methods
        //======================================================================
        #region methods
        /// <summary>
        /// Zooms into the viewer
        /// </summary>
        public void ZoomIn() {
            CurrentZoomValue = NextZoomLevel;
        }

        /// <summary>
        /// Zooms out from the viewer
        /// </summary>
        public void ZoomOut() {
            CurrentZoomValue = PreviousZoomLevel;
        }

        /// <summary>
        /// Zooms into the given position
        /// </summary>
        /// <param name="center"></param>
        public void ZoomIn(PointF center) {
            SetZoom(NextZoomLevel, center);
        }

        /// <summary>
        /// Zooms out from the given position
        /// </summary>
        /// <param name="center"></param>
        public void ZoomOut(PointF center) {
            SetZoom(PreviousZoomLevel, center);
        }

        /// <summary>
        /// Zooms to the given figure area coordinates (i.e. the actual size
        /// of the image at its current zoom)
        /// </summary>
        /// <param name="area">in figure coordinates</param>
        public void ZoomTo(RectangleF area) {
            // Example: client area 800x600, area 400x200 at zoom 1. wZoom is 2 and hZoom is 3, so
            // the smaller, 2, is taken and the whole area fits. A zero width or height divides to
            // infinity, which only the range clamp bounds.
            RectangleF region = Viewport.TranslateFromParent(area);
            PointF center = new PointF(region.X + region.Width / 2, region.Y + region.Height / 2);
            RectangleF viewableArea = Viewport.ClientArea;
            PointF halfView = new PointF(viewableArea.Width / 2, viewableArea.Height / 2);
            double wZoom = viewableArea.Width * CurrentZoomValue / area.Width;
            double hZoom = viewableArea.Height * CurrentZoomValue / area.Height;
            double oldZoom = CurrentZoomValue;
            double newZoom = Math.Min(wZoom, hZoom);

            // Groups the zoom and the scroll into one update, so the view is not repainted at the
            // intermediate location.
            BeginUpdate();
            // PointF.Empty is a real (non-null) center at the top-left. The view location it
            // produces is overwritten just below.
            SetZoom(newZoom, PointF.Empty);
            // Re-read because SetZoom may have clamped the requested value. The location must use
            // the zoom actually applied.
            newZoom = CurrentZoomValue;
            // Scales the area's center to the new zoom and subtracts half the view, so the area
            // ends up centred in the viewport.
            Point newLocation = new Point(
                (int)Math.Round(center.X * newZoom / oldZoom - halfView.X),
                (int)Math.Round(center.Y * newZoom / oldZoom - halfView.Y));

            ViewLocation = newLocation;
            EndUpdate();
        }

        /// <summary>
        /// Sets the zoom of the figure
        /// </summary>
        /// <param name="zoom">the new zoom value</param>
        /// <param name="center">the center of the zoom</param>
        public void SetZoom(double zoom, PointF center) {
            SetZoom((IZoomLevel)new StaticZoomLevel(zoom), center);
        }

        /// <summary>
        /// Sets the zoom of the figure
        /// </summary>
        /// <param name="zoom">the new zoom value</param>
        /// <param name="center">the center of the zoom</param>
        public void SetZoom(IZoomLevel zoom, PointF center) {
            SetZoom(zoom, (PointF?)center);
        }

        /// <summary>
        /// Sets the zoom of the figure
        /// </summary>
        /// <param name="zoomLevel">the new zoom level</param>
        /// <param name="center">the center of the zoom</param>
        protected void SetZoom(IZoomLevel zoomLevel, PointF? center) {
            // set the new zoom level
            double oldZoom = CurrentZoomValue;
            // Store the level first: CalculateCurrentZoom reads ZoomLevel. A fit level stays
            // stored even when its value is clamped, so later viewport moves recompute the fit.
            this.zoomLevel = zoomLevel;

            double zoom = CalculateCurrentZoom();
            
            // clamp the zoom
            if (ZoomRange != null) {
                zoom = Math.Min(MaxZoom, zoom);
                zoom = Math.Max(MinZoom, zoom);
            }

            // adjust the zoom
            if (oldZoom != zoom) {
                // With no center given, zoom about the middle of the visible area.
                if (center == null) {
                    RectangleF viewableArea = Viewport.ClientArea;
                    center = new PointF(viewableArea.Width / 2, viewableArea.Height / 2);
                }
                ApplyZoom(oldZoom, zoom, center.Value);
            }
        }

        /// <summary>
        /// Applies the given zoom to the source figure. The center
        /// of the zoom is in Viewer space (i.e. where it appeared
        /// relative to the uppermost lefthand corner of the visible
        /// region of the Viewer)
        /// </summary>
        protected void ApplyZoom(double previousZoom, double newZoom, PointF center) {
            // determine the center of the zoom relative to the
            // scalable figure
            PointF figureCenter = Viewport.TranslateFromParent(new RectangleF(center, SizeF.Empty)).Location;

            zoom = newZoom;

            BeginUpdate();
            // Order matters: scale, notify, then validate. The layout reflects the new scale
            // before the view location is set against it.
            ScalableFigure.Scale = newZoom;
            OnZoomChanged();
            Viewport.Validate();

            //calculate the new view location
            Point viewLocation = new Point(
                (int)Math.Round(figureCenter.X * newZoom / previousZoom - center.X),
                (int)Math.Round(figureCenter.Y * newZoom / previousZoom - center.Y)
            );

            ViewLocation = viewLocation;
            EndUpdate();
        }

        /// <summary>
        /// Calculates the zoom value based on a zoom level.
        /// If the zoom level is an instance of StaticZoomLevel
        /// the zoom returned by the zoom level is simply returned
        /// unaltered.
        /// </summary>
        [global::System.Reflection.Obfuscation(Feature = "renaming")]
        public double CalculateZoomValue(IZoomLevel zoomLevel) {
            // A static level needs no sizes, so its value is returned without touching the
            // viewport.
            StaticZoomLevel staticZl = zoomLevel as StaticZoomLevel;
            if (staticZl != null) {
                return staticZl.Zoom;
            }

            // get the figure and the view size
            IFigure figure = ScalableFigure;
            SizeF viewSize = Viewport.ClientArea.Size;
            SizeF contentSize = ScalableFigure.PreferredSize;

            // we want to take the borders of the scalable figure into
            // account so that it doesn't fit to the extent of the screen
            contentSize.Width -= figure.Insets.Width;
            contentSize.Height -= figure.Insets.Height;

            // subtract out the insets of the enclosing figures from the visible view area
            for (; !ReferenceEquals(figure, Viewport) && figure != null; figure = figure.Parent) {
                viewSize.Width -= figure.Insets.Width;
                viewSize.Height -= figure.Insets.Height;
            }
            return zoomLevel.GetZoom(CurrentZoomValue, viewSize, contentSize);
        }

        /// <summary>
        /// Calculates the current zoom of the figure
        /// </summary>
        /// <returns></returns>
        protected double CalculateCurrentZoom() {
            // A null level keeps the current value, so SetZoom(null) changes nothing.
            if (ZoomLevel == null) {
                return CurrentZoomValue;
            }
            return CalculateZoomValue(ZoomLevel);
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Fires the ZoomChanged Event
        /// </summary>
        protected void OnZoomChanged() {
            if (ZoomChanged != null) {
                ZoomChanged(CurrentZoomValue);
            }
        }

        /// <summary>
        /// When the viewport moves or resizes, fit levels are recomputed. A static level yields the
        /// same value and does nothing.
        /// </summary>
        protected void OnFigureMoved(IFigure source) {
            SetZoom(ZoomLevel, null);
        }
        #endregion
        #region Private Functions

        /// <summary>
        /// Wrapper for BeginUpdate.
        /// </summary>
        private void BeginUpdate() {
            // Every BeginUpdate here is matched by EndUpdate in the same method.
            Viewport.UpdateManager.BeginUpdate();
        }

        /// <summary>
        /// Wrapper for EndUpdate.
        /// </summary>
        private void EndUpdate() {
            Viewport.UpdateManager.EndUpdate();
        }

        #endregion
    }
}
