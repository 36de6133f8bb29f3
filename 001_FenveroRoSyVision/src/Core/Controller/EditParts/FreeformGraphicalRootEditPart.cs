/*
 * Builds a freeform root figure: a FreeformViewport whose contents is a layered pane holding grid,
 * printable and handle layers, where the printable pane holds the "Primary Layer" that receives
 * child figures. Layer lookup tries the inner pane and then the printable pane. Register attaches
 * the viewport to the viewer's control before base registration.
 */
using System.Reflection;
using Fenvero.RoSyVision.Core.Editor;
using Fenvero.RoSyVision.Core.View.Freeform;
using Fenvero.RoSyVision.Core.View.Layers;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Core.Controller.EditParts {
    public class FreeformGraphicalRootEditPart : SimpleRootEditPart, ILayerManager {

        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private LayeredPane innerLayers;

        private LayeredPane printableLayers;


        /// <inheritdoc />
        protected override View.IFigure CreateFigure() {
            FreeformViewport viewport = new FreeformViewport();

            // innerLayers is set only here, so GetLayer and ContentPane return null until Figure
            // has been read.
            innerLayers = new FreeformLayeredPane();
            CreateLayers(innerLayers);

            viewport.Contents = innerLayers;

            return viewport;
        }

        protected virtual GridLayer CreateGridLayer() {
            return new GridLayer();
        }

        protected virtual void CreateLayers(LayeredPane layeredPane) {
            layeredPane.Add(CreateGridLayer(), "Grid Layer");
            // Reading PrintableLayers creates the printable pane on first use; layers are added in
            // the order grid, printable, handle.
            layeredPane.Add(PrintableLayers, "Printable Layers");
            layeredPane.Add(new FreeformLayer(), "Handle Layer");
        }

        protected virtual LayeredPane CreatePrintableLayers() {
            FreeformLayeredPane layer = new FreeformLayeredPane();

            layer.Add(new FreeformLayer(), "Primary Layer");

            return layer;
        }

        /// <inheritdoc />
        public override View.IFigure ContentPane {
            get {
                // Resolves to the layer inside the printable pane; before the figure exists this
                // is null, and adding a child visual would then throw NullReferenceException.
                return GetLayer("Primary Layer");
            }
        }

        /// <inheritdoc />
        public override View.IFigure GetLayer(object key) {
            if (innerLayers == null) {
                return null;
            }

            View.IFigure layer = innerLayers.GetLayer(key);
            if (layer != null) {
                return layer;
            }

            // printableLayers exists only if PrintableLayers was read, as the default CreateLayers
            // does.
            if (printableLayers == null) {
                return null;
            }

            return printableLayers.GetLayer(key);
        }

        /// <inheritdoc />
        public virtual object Id {
            get {
                return id;
            }
        }

        public override object Model {
            get { return Id; }
        }


        protected LayeredPane PrintableLayers {
            get {
                if (printableLayers == null) {
                    printableLayers = CreatePrintableLayers();
                }

                return printableLayers;
            }
        }

        protected void RefreshGridLayer() {
        }


        /// <summary>
        /// The as-casts give a null Control when the viewer's control is not a ScrollableControl;
        /// the control is set before base.Register runs.
        /// </summary>
        protected override void Register() {
            (Figure as FreeformViewport).Control = Viewer.Control as System.Windows.Forms.ScrollableControl;

            base.Register();
            if (GetLayer("Grid Layer") != null) {
                RefreshGridLayer();
            }
        }

        protected override void Unregister() {
            base.Unregister();
        }

        /// <summary>
        /// A new object per instance, so Id and Model differ for every root part.
        /// </summary>
        private object id = new object();
    }
}
