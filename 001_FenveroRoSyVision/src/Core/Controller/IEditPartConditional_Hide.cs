namespace Fenvero.RoSyVision.Core.Controller {
    /// <summary>
    /// This conditional may be implemented to test whether or not a part
    /// should be displayed.
    /// </summary>
    public interface IEditPartConditional_Hide {
        /// <summary>
        /// Tests one edit part at a time. Its result decides whether that part is displayed.
        /// </summary>
        bool Evaluate(IEditPart editpart);
    }
}
