/*
 * Color request typed "set selection color". GeometricElementEditPart forwards it to its policies,
 * and AreaSelectionEditPolicy stores its color as the selection color.
 */
using System.Drawing;

using Fenvero.RoSyVision.Core.Controller.Requests;

namespace Fenvero.RoSyVision.Etka.Controller.Requests
{
    public class SetSelectionColorRequest : SetColorRequest
    {
        public SetSelectionColorRequest()
            : base("set selection color")
        {
        }

        public SetSelectionColorRequest(Color? color, string colorMap)
            : base("set selection color", color, colorMap)
        {
        }
    }
}
