using System.Collections.Generic;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.View.Figures {
    /// <summary>
	/// Provides the figures that lie within given bounds.
	/// </summary>
	public interface IFigureProvider {
        /// <summary>
        /// Returns only simple figures. The parent argument places them under a figure of the
        /// caller's choosing.
        /// </summary>
        IList<ISimpleFigure> GetFigures(IRectangle bounds, IFigure parent);
    }
}
