/*
 * Binds a document model to a DocumentFigure that also serves as the content pane for its
 * children. It builds a chain of figure factories and hands that chain to each geometric child
 * edit part as the child is attached. The background colour comes from a viewer property, or from
 * settings if the property is absent. The children are the non-null elements the document reports
 * within its own bounds. Hit testing converts the point and the selection tolerance into document
 * coordinates, asks the document for nearby elements, and returns the first registered edit part
 * the predicate accepts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Reflection;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.EditParts;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.View.Figures;
using Fenvero.RoSyVision.WinForms.Model.Geometry;
using Fenvero.Util.Logging;


using SDrawing = System.Drawing;



namespace Fenvero.RoSyVision.Controller {

    /// <summary>
    /// Controls a IDocument element, i.e. the image container on a plate.
    /// </summary>
    public class DocumentEditPart : AbstractGraphicalEditPart {

        private static readonly ILog log = LogManager.GetLogger(MethodBase
            .GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Assigned only in CreateFigure, so ContentPane returns null until the figure exists, and
        /// RefreshVisuals relies on CreateFigure having run first.
        /// </summary>
        private DocumentFigure documentFigure;
        private IFigureFactory figureFactory;

        /// <summary>
        /// The model of this DocumentEditPart.
        /// </summary>
        protected IDocument Document {
            get { return (IDocument)Model; }
        }

        /// <summary>
        /// Returns the tracking figure factory of this DocumentEditPart.
        /// </summary>
        public IFigureFactory FigureFactory {
            get {
                // Built lazily on the first read, so a factory assigned through the setter
                // beforehand replaces the default chain entirely. Assigning null makes the next
                // read rebuild the default.
                if (figureFactory == null) {
                    figureFactory = CreateFigureFactory();
                }

                return figureFactory;
            }
            set {
                figureFactory = value;
            }
        }

        /// <inheritdoc />
        public override IFigure ContentPane {
            get {
                return documentFigure;
            }
        }


        /// <summary>
        /// Creates the figure factory.
        /// </summary>
        /// <returns>A figure factory.</returns>
        protected virtual IFigureFactory CreateFigureFactory() {
            // The tracking layer sits between the simple factory and the filter, so a model that
            // already has a figure gets that same figure back instead of a new one.
            return new FilteringFigureFactory(new TrackingFigureFactory(
                CreateBasicFigureFactory()));
        }

        /// <summary>
        /// Creates the basic figure factory.
        /// </summary>
        /// <returns>A figure factory.</returns>
        protected virtual IFigureFactory CreateBasicFigureFactory() {
            return new SimpleFigureFactory();
        }


        /// <inheritdoc />
        [SuppressMessage("Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void CreateEditPolicies() {
        }

        /// <summary>
        /// Creates a figure provider. The figure provider is used by layers to create
        /// its figures.
        /// </summary>
        /// <returns>The created figure provider.</returns>
        protected virtual IFigureProvider CreateFigureProvider() {
            return new FigureProvider(Document, FigureFactory);

        }

        /// <inheritdoc />
        protected override IFigure CreateFigure() {
            documentFigure = new DocumentFigure();

            // The "as Color?" conversion yields null when the property is missing or holds
            // something other than a Color, and null selects the settings fallback below.
            Color? backgroundColor = Viewer.GetProperty(
                "Figures_Document_BackgroundColor") as Color?;

            if (!backgroundColor.HasValue) {
                backgroundColor = Settings.Default.Figures_Document_BackgroundColor;
                
                log.Debug("Using background color from settings: " +
                    backgroundColor.ToString());
            }
            else {
                log.Debug("Using background color from property: " +
                    backgroundColor.ToString());
            }


            documentFigure.BackgroundColor = backgroundColor;


            documentFigure.Document = Document;

            return documentFigure;
        }

        /// <inheritdoc />
        protected override IList<Object> ModelChildren {
            get {
                // Querying with the document's own bounds asks for its elements inside those
                // bounds. Null entries are dropped so that no edit part is requested for them.
                IList<IElement> elements = Document.GetElements(Document.Bounds);
                var children = new List<Object>(elements.Count);

                foreach (IElement element in elements) {
                    if (element != null) {
                        children.Add(element);
                    }
                }

                return children;
            }
        }

        /// <inheritdoc />
        [SuppressMessage("Microsoft.Design",
            "CA1031:DoNotCatchGeneralExceptionTypes", Justification =
            "Nothing we can do here, but hide the exception and continue.")]
        protected override void AddChildVisual(IEditPart child, int index) {
            var gChild = child as GeometricElementEditPart;

            if (gChild != null) {
                // Every geometric child shares this one factory and therefore one tracking cache.
                // It is set before the base call so it is already in place when the child's visual
                // is added.
                gChild.FigureFactory = FigureFactory;
            }
            
            base.AddChildVisual(child, index);

        }

        /// <inheritdoc />
        protected override void RefreshVisuals() {
            base.RefreshVisuals();

            // The preferred size follows the model's bounds on each refresh, so layout keeps up
            // with a change in document size.
            documentFigure.PreferredSize = Document.Bounds.Size.ToSizeF();
        }

        /// <inheritdoc />
        public override IEditPart FindEditPartAtExcluding(
            System.Drawing.PointF location, ICollection<IFigure> exclusionSet,
            Predicate<IEditPart> condition) {

            // The tolerance is converted by mapping a square of that side through the same
            // translations as the location and taking the result's width. For example, if the
            // mapping halved lengths, a tolerance of 4 would become 2. A zero or negative
            // tolerance is passed on unconverted.
            float selectionArea = (float)Settings.Default.Selection_Tolerance;

            if (selectionArea > 0) {
                var sa1 = new SDrawing.RectangleF(0, 0, selectionArea, selectionArea);
                var sa2 = Figure.TranslateFromParent(Figure.TranslateToRelative(sa1));

                selectionArea = sa2.Width;
            }

            // An empty rectangle is translated because only its location is needed.
            var location2 = Figure.TranslateFromParent(Figure.TranslateToRelative(
                new SDrawing.RectangleF(location, SDrawing.SizeF.Empty))).Location;


            IList<IElement> models =
                Document.FindElements(location2.ToIPoint(), selectionArea);

            try {
                foreach (IElement model in models) {
                    if (model != null) {
                        IEditPart editPart;

                        // TryGetValue leaves editPart null on a miss, so elements without a
                        // registered edit part are skipped.
                        Viewer.EditPartRegistry.TryGetValue(model, out editPart);

                        if (editPart != null) {
                            // A null condition accepts the first registered edit part, so the
                            // result depends on the order FindElements returns.
                            if (condition == null || condition.Invoke(editPart)) {

                                return editPart;
                            }
                        }
                    }
                }
                return null;
            }
            finally {
                // This block also runs when the loop returns early, so a disposable result list is
                // released on both a hit and a miss.
                var disposable = models as IDisposable;

                if (disposable != null) {
                    disposable.Dispose();
                }
            }
        }
    }
}
