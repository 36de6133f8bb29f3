/*
 * Wraps another request for delivery to dependent parts under its own type "Inform Dependent";
 * AreaSelectionEditPolicy unwraps it and handles the carried request instead.
 */
using System;
using Fenvero.RoSyVision.Core.Controller.Requests;
using Fenvero.RoSyVision.Core.Controller;

namespace Fenvero.RoSyVision.Etka.Controller.Requests
{
    public class InformDependentRequest : Request
    {

        IRequest originalRequest;

        public InformDependentRequest(IRequest originalRequest)
        {
            this.OriginalRequest = originalRequest;
            this.Type = "Inform Dependent";

        }

        public IRequest OriginalRequest
        {
            get { return originalRequest; }
            protected set {this.originalRequest = value; }
        }
    }
}
