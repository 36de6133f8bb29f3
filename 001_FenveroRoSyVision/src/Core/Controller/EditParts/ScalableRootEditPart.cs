/*
 * Builds a zoomable root figure: a ViewportFigure over an inner layered pane holding a scalable
 * pane and an unscaled "Feedback Layer". The scalable pane holds the printable pane, whose
 * "Primary Layer" uses a stack layout and receives child figures, plus a "Scaled Feedback Layer".
 * The constructor reads ScaledLayers and Figure, so the whole tree is built during construction
 * and handed to a ZoomManager. Zoom, pan and expose services come from GetService, and Register
 * and Unregister publish and clear the zoom and pan managers as viewer properties.
 */
using System;
using System.Reflection;
using Fenvero.RoSyVision.Core.Editor;
using Fenvero.RoSyVision.Core.Editor.Zoom;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Layers;
using Fenvero.RoSyVision.Core.View.Layouts;
using Fenvero.RoSyVision.Core.View.Viewport;
using Fenvero.Util.Logging;
using AbstractEditPart = Fenvero.RoSyVision.Core.Controller.EditParts.AbstractEditPart;
using IGraphicalEditPart = Fenvero.RoSyVision.Core.Controller.IGraphicalEditPart;
using SimpleRootEditPart = Fenvero.RoSyVision.Core.Controller.EditParts.SimpleRootEditPart;

namespace Fenvero.RoSyVision.Core.Controller.EditParts {
    public class ScalableRootEditPart : SimpleRootEditPart, ILayerManager {

        private static readonly ILog log
            = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        private LayeredPane innerLayers;
        private LayeredPane printableLayers;
        private ScalableLayeredPane scaledLayers;
        private ZoomManager zoomManager;
        private PanManager panManager;

        private IExposeHelper exposeHelper;


        public ScalableRootEditPart()
            : base() {

            // Reading ScaledLayers creates the scalable pane, then reading Figure runs
            // CreateFigure, whose CreateLayers gets the same pane back. The virtual Create methods
            // run here, before any subclass constructor body. The casts throw InvalidCastException
            // if ScaledLayers is not an IScalableFigure or Figure is not a ViewportFigure.
            zoomManager = new ZoomManager((IScalableFigure)ScaledLayers, (ViewportFigure)Figure);
            panManager = new PanManager();
        }


        protected LayeredPane PrintableLayers {
            get {
                if (printableLayers == null) {
                    printableLayers = CreatePrintableLayers();
                }

                return printableLayers;
            }
        }

        public LayeredPane ScaledLayers {
            get {
                if (scaledLayers == null) {
                    scaledLayers = CreateScaledLayers();
                }

                return scaledLayers;
            }
        }

        /// <inheritdoc />
        public override IFigure ContentPane {
            get {
                return GetLayer("Primary Layer");
            }
        }

        public virtual object Id {
            get {
                // This is the key that AbstractGraphicalEditPart.GetLayer looks up in the
                // EditPartRegistry to find the layer manager; Model returns it as well.
                return LayerConstants.Id;
            }
        }

        public override object Model {
            get {
                return Id;
            }
        }

        public ZoomManager ZoomManager {
            get {
                return zoomManager;
            }
        }

        public PanManager PanManager {
            get {
                return panManager;
            }
        }

        public IExposeHelper ExposeHelper {
            get {
                // Created on first use with a margin taken from ControllerSettings.
                if (exposeHelper == null) {
                    ScalingExposeHelper helper = new ScalingExposeHelper(this);
                    helper.Margin = new View.Geometry.Insets(ControllerSettings.Default.ExposeHelper_BorderSize);
                    exposeHelper = helper;
                }

                return exposeHelper;
            }
        }


        /// <inheritdoc />
        protected override IFigure CreateFigure() {
            ViewportFigure viewport = new ViewportFigure();

            innerLayers = new LayeredPane();
            CreateLayers(innerLayers);

            viewport.Contents = innerLayers;

            return viewport;
        }

        protected virtual GridLayer CreateGridLayer() {
            return new GridLayer();
        }

        protected virtual void CreateLayers(LayeredPane layeredPane) {
            layeredPane.Add(ScaledLayers, "Scalable Layers");
            layeredPane.Add(new FeedbackLayer(), "Feedback Layer");
        }

        protected virtual LayeredPane CreatePrintableLayers() {
            LayeredPane layer = new LayeredPane();

            Layer l = new Layer();
            // Child figures added to the primary layer are arranged by a StackLayout.
            l.LayoutManager = new StackLayout();
            layer.Add(l, "Primary Layer");

            return layer;
        }

        protected virtual ScalableLayeredPane CreateScaledLayers() {
            ScalableLayeredPane layer = new ScalableLayeredPane();

            layer.Add(PrintableLayers, "Printable Layers");
            layer.Add(new FeedbackLayer(), "Scaled Feedback Layer");

            return layer;
        }

        public override IFigure GetLayer(object key) {
            // CreateFigure assigns innerLayers before CreateLayers runs, and the constructor
            // triggers it, so after construction this check passes.
            if (innerLayers == null) {
                return null;
            }

            // Panes are tried in the order scaled, printable, inner; the first non-null layer
            // wins.
            IFigure layer = ScaledLayers.GetLayer(key);
            if (layer != null) {
                return layer;
            }

            layer = PrintableLayers.GetLayer(key);
            if (layer != null) {
                return layer;
            }

            return innerLayers.GetLayer(key);
        }

        protected void RefreshGridLayer() {
        }


        /// <summary>
        /// Types are compared exactly, so any other type, including a subclass of these managers,
        /// goes to the base lookup.
        /// </summary>
        public override object GetService(Type serviceType) {
            if (serviceType == typeof(ZoomManager)) {
                return ZoomManager;
            }

            if (serviceType == typeof(PanManager)) {
                return PanManager;
            }

            if (serviceType == typeof(IExposeHelper)) {
                return ExposeHelper;
            }

            return base.GetService(serviceType);
        }

        /// <summary>
        /// The viewport is attached to the viewer's control first, and PanManager.Viewer is set
        /// before the managers are published as viewer properties.
        /// </summary>
        protected override void Register() {
            ((ViewportFigure)Figure).Control = Viewer.Control as System.Windows.Forms.ScrollableControl;
            base.Register();
            if (GetLayer("Grid Layer") != null) {
                RefreshGridLayer();
            }

            PanManager.Viewer = Viewer;

            Viewer.SetProperty(PanManager.Key, PanManager);
            Viewer.SetProperty(ZoomManager.Key, ZoomManager);
        }

        protected override void Unregister() {
            base.Unregister();

            // Both properties are cleared after base.Unregister.
            Viewer.SetProperty(PanManager.Key, null);
            Viewer.SetProperty(ZoomManager.Key, null);
        }
    }
}
