/*
 * Color request typed "set hover color", the string that GeometricElementEditPart and
 * AreaSelectionEditPolicy match on.
 */
using System.Drawing;

using Fenvero.RoSyVision.Core.Controller.Requests;
namespace Fenvero.RoSyVision.Etka.Controller.Requests
{
    class SetHoverColorRequest : SetColorRequest
    {
        public SetHoverColorRequest()
            : base("set hover color")
        {
        }

        public SetHoverColorRequest(Color? color, string colorMap)
            : base("set hover color", color, colorMap)
        {
        }
    }
}
