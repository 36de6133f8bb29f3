/*
 * Controller for a text line that is selectable like its base and adds tooltip and color policies.
 * It is the part that EtkaDocumentEditPart's text operations find and act on.
 */
using Fenvero.Util;
using Fenvero.Util.Logging;
using Fenvero.RoSyVision.Model.Text;

using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.EditPolicies;
using Fenvero.RoSyVision.Core.Controller.Requests;

using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Vellelix.Model.Core;

using Fenvero.RoSyVision.Etka.Controller.EditPolicies;
using Fenvero.RoSyVision.Etka.Model;
using Fenvero.RoSyVision.Vellelix.Model.Elements;

namespace Fenvero.RoSyVision.Etka.Controller
{
   public class TextEditPart : SelectableGeometryElementEditPart
    {
        public ITextLine TextLine
        {
            // The cast fails if the model is not an ITextLine; EtkaEditPartFactory creates this
            // part only for text lines.
            get { return (ITextLine)Model; }
        }

        protected override void CreateEditPolicies()
        {
            // Base policies are installed first, and the roles set after this call are added to
            // them.
            base.CreateEditPolicies();
            InstallEditPolicy("Selection Feedback", null);
            InstallEditPolicy("ToolTip", new QueryToolTipEditPolicy());
            InstallEditPolicy("ChangeColor", new ChangeColorEditPolicy());
        }
    }
}
