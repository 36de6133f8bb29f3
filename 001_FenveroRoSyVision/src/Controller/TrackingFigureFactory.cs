using System;
using Fenvero.RoSyVision.Core.View;
using Fenvero.Util;

using Point = System.Drawing.PointF;


namespace Fenvero.RoSyVision.Controller {

    /// <summary>
    /// Addition to the SimpleFigureFactory. At creation demand, returns the figure
    /// already created for that key, if any.
    /// </summary>
    public class TrackingFigureFactory : IFigureFactory {

        private IFigureFactory figureFactory;
        private ObjectTracker<object, ISimpleFigure> tracker;

        /// <summary>
        /// Create a new TrackingFigureFactory using figureFactory as default figure factory
        /// for creating figures.
        /// </summary>
        /// <param name="figureFactory">The figure factory used to create figures.</param>
        public TrackingFigureFactory(IFigureFactory figureFactory) {
            this.FigureFactory = figureFactory;
        }

        /// <summary>
        /// Get/set the figure factory to use for creating figures.
        /// </summary>
        public IFigureFactory FigureFactory {
            get { return figureFactory; }
            set { figureFactory = value; }
        }

        /// <summary>
        /// Initialise and get the object tracker.
        /// </summary>
        protected ObjectTracker<object, ISimpleFigure> Tracker {
            // The tracker is created on first use and then reused, so figures stay cached for the
            // life of this factory.
            get {
                if (tracker == null) {
                    tracker =
                        new ObjectTracker<object, ISimpleFigure>(RealCreateFigure);
                }

                return tracker;
            }
        }

        /// <inheritdoc />
        public virtual ISimpleFigure CreateFigure(object model, IFigure parent) {
            // A null model is not tracked and goes straight to the wrapped factory.
            if (model == null) {
                return FigureFactory.CreateFigure(model, parent);
            }
            else {
                // The same model returns the figure created for it earlier; the parent passes as
                // init data to RealCreateFigure, which the tracker calls when it creates a new
                // figure for the model.
                return Tracker.GetObject(model, parent);
            }
        }

        /// <summary>
        /// The real implementation of object creation happens here: use the figure factory
        /// to create the figure.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <param name="initData">The parent figure.</param>
        /// <returns>The created figure.</returns>
        protected virtual ISimpleFigure RealCreateFigure(object model,
            Object initData) {

            // The init data is always the parent passed by CreateFigure, so this cast holds for
            // calls made through the tracker.
            var parent = (IFigure)initData;

            return FigureFactory.CreateFigure(model, parent);
        }
    }
}
