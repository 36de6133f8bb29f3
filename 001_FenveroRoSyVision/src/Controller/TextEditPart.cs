using Fenvero.RoSyVision.Core.Controller.EditPolicies;
using Fenvero.RoSyVision.Core.View;

using Point = System.Drawing.PointF;
using Rect = System.Drawing.RectangleF;


namespace Fenvero.RoSyVision.Controller {
    /// <summary>
    /// Controls a ITextLine element, i.e. a line of text.
    /// </summary>    
    public class TextEditPart : GeometricElementEditPart {

        
        /// <inheritdoc />
        protected override void CreateEditPolicies() {
            base.CreateEditPolicies();

            // Selected text is shown by changing its color in the configured selection color.
            this.InstallEditPolicy("Selection Feedback",
                new ColorChangeSelectionEditPolicy(Settings.Default.Selection_Color));
        }
    }
}
