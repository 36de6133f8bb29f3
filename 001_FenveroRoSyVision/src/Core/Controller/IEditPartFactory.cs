namespace Fenvero.RoSyVision.Core.Controller {

    /// <summary>
    /// A factory for creating edit parts.
    /// </summary>
    public interface IEditPartFactory {

        /// <summary>
        /// Creates an edit part.
        /// </summary>
        /// <param name="context">The parent part used to create the new child.</param>
        /// <param name="model">The model object being edited, used to create the new edit part.</param>
        /// <returns>An edit part for the model object.</returns>
        IEditPart CreateEditPart(IEditPart context, object model);
    }
}
