/*
 * Gives graphical edit parts a figure that is created on first use, and keeps the viewer's
 * figure-to-part map and the content pane in step with the edit part tree. Child figures are added
 * to and removed from ContentPane, which is the part's own figure unless overridden, and a reorder
 * keeps each child's layout constraint. Hit testing asks each graphical child first, then searches
 * this part's figure tree and climbs figure parents until a figure is found in VisualPartMap.
 * Layers come from whichever edit part is registered under LayerConstants.Id, when that part is a
 * layer manager.
 */
using Fenvero.RoSyVision.Core.Editor;

namespace Fenvero.RoSyVision.Core.Controller.EditParts {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using Requests;
    using View;
    using View.Layers;

    public abstract class AbstractGraphicalEditPart : AbstractEditPart, IGraphicalEditPart {

        private IFigure figure;

        public IFigure Figure {
            get {
                if (figure == null) {
                    // Assigning through the setter means CreateFigure runs only on the first read;
                    // if it returns null, the next read calls it again.
                    Figure = CreateFigure();
                }

                return figure;
            }
            set {
                figure = value;
            }
        }

        /// <summary>
        ///   The figure to which child figure should be added. By default the
        ///   <see cref="Figure"/> is returned.
        /// </summary>
        public virtual IFigure ContentPane {
            get {
                return Figure;
            }
        }


        /// <summary>
        /// The child must be an IGraphicalEditPart or the cast throws InvalidCastException; index
        /// is passed unchanged to ContentPane.Add.
        /// </summary>
        protected override void AddChildVisual(IEditPart child, int index) {
            IFigure childFigure = ((IGraphicalEditPart)child).Figure;
            ContentPane.Add(childFigure, index);
        }

        protected override void RegisterVisuals() {
            // Reading Figure creates the figure if needed; the map is what lets hit tests turn a
            // figure back into its edit part.
            Viewer.VisualPartMap.Add(Figure, this);
        }

        protected override void RemoveChildVisual(IEditPart childEditPart) {
            IFigure childFigure = ((IGraphicalEditPart)childEditPart).Figure;
            ContentPane.Remove(childFigure);
        }

        protected override void UnregisterVisuals() {
            // Reading Figure creates the figure when none exists, so this test is false only when
            // CreateFigure returned null.
            if (Figure != null) {
                Viewer.VisualPartMap.Remove(Figure);
            }
        }


        protected abstract IFigure CreateFigure();

        public void SetLayoutConstraint(IEditPart child,
                                        IFigure figure,
                                        object constraint) {
            // The constraint is applied through the figure's current parent, so the figure must
            // already have been added to one.
            figure.Parent.SetConstraint(figure, constraint);
        }

        public virtual IFigure GetLayer(object layer) {
            IEditPart lmgr;
            // When the key is absent, TryGetValue leaves lmgr null, the as-test fails, and null is
            // returned.
            Viewer.EditPartRegistry.TryGetValue(LayerConstants.Id, out lmgr);

            ILayerManager layerManager = lmgr as ILayerManager;
            if (layerManager != null) {
                return layerManager.GetLayer(layer);
            }

            return null;
        }

        /// <summary>
        /// A non-null constraint is read before base.ReorderChild and set again afterwards, so the
        /// moved child figure keeps its layout constraint across the reorder.
        /// </summary>
        protected override void ReorderChild(IEditPart editpart, int index) {
            object constraint = null;
            IFigure figure = null;
            IGraphicalEditPart ep = editpart as IGraphicalEditPart;
            if (ep != null) {
                figure = ep.Figure;
                ILayoutManager manager = ContentPane.LayoutManager;
                if (manager != null) {
                    constraint = manager.GetConstraint(figure);
                }
            }

            base.ReorderChild(editpart, index);

            if (constraint != null) {
                SetLayoutConstraint(editpart, figure, constraint);
            }
        }


        public override IDragTracker GetDragTracker(IRequest request) {
            return null;
        }

        public virtual IEditPart FindEditPartAtExcluding(PointF location,
                                                 ICollection<IFigure> exclusionSet,
                                                 Predicate<IEditPart> condition) {
            // Check Children
            foreach (IEditPart child in Children) {
                // Children are searched before this part, so the deepest matching part wins; a
                // child result that fails condition does not end the loop, and the next child is
                // tried.
                IGraphicalEditPart ep = child as IGraphicalEditPart;
                if (ep != null) {
                    IEditPart target
                        = ep.FindEditPartAtExcluding(location, exclusionSet, condition);

                    if (target != null) {
                        if (condition == null || condition(target)) {
                            return target;
                        }
                    }
                }
            }

            // None of the children is the answer; see if any part of the editpart
            ITreeSearch search
                = new ConditionalTreeSearch(exclusionSet, condition, Viewer);

            // The search filters figures during the descent: a figure in exclusionSet, or one
            // whose nearest mapped part fails condition, is not returned.
            IFigure deepest = Figure.FindFigureAt(location.X, location.Y, search);
            IEditPart result = null;

            // Walks up from the hit figure until one belongs to an edit part, so a label inside a
            // part's figure resolves to that part; the result is null if the chain ends first.
            while (result == null && deepest != null) {
                Viewer.VisualPartMap.TryGetValue(deepest, out result);
                deepest = deepest.Parent;
            }

            return result;
        }


        /// <summary>
        /// Adds to the base exclusion search a test on the edit part that owns each figure.
        /// </summary>
        private class ConditionalTreeSearch : ExclusionSearch {

            private Predicate<IEditPart> condition;

            private IEditPartViewer viewer;


            public ConditionalTreeSearch(ICollection<IFigure> collection,
                                         Predicate<IEditPart> condition,
                                         IEditPartViewer viewer)
                : base(collection) {

                this.condition = condition;
                this.viewer = viewer;
            }


            public override bool Accept(IFigure figure) {
                IEditPart part = null;

                // Same parent walk as in FindEditPartAtExcluding; only the local parameter is
                // reassigned.
                while (part == null && figure != null) {
                    viewer.VisualPartMap.TryGetValue(figure, out part);
                    figure = figure.Parent;
                }

                // A figure with no mapped ancestor is rejected even when condition is null.
                return part != null && (condition == null || condition(part));
            }
        }
    }
}
