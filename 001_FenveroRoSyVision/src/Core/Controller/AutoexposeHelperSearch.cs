using System.Drawing;
using Fenvero.RoSyVision.Core.View;

namespace Fenvero.RoSyVision.Core.Controller {
    public class AutoexposeHelperSearch {
        private Point location;
        private IAutoexposeHelper result;

        /// <summary>
        /// Constructs an AutoexposeHelperSearch at the specified location.
        /// </summary>
        /// <param name="location">the location to search for a new 
        /// IAutoexposeHelper at.</param>
        public AutoexposeHelperSearch( Point location ) {
            this.location = location;
        }

        /// <summary>
        /// Gets the IAutoexposeHelper detected, or null if a new instance
        /// is not provided.
        /// </summary>
        public IAutoexposeHelper Result {
            get { return result; }
        }

        /// <summary>
        /// Returns true only when a part supplies a helper that detects the location; a false
        /// result also clears any earlier Result.
        /// </summary>
        public bool Evaluate( IEditPart editpart ) {
            IAutoexposeHelper helper =
                editpart.GetService( typeof( IAutoexposeHelper ) )
                as IAutoexposeHelper;

            if( helper != null && helper.Detect( location ) ) {
                result = helper;
                return true;
            }

            result = null;
            return false;
        }
    }
}
