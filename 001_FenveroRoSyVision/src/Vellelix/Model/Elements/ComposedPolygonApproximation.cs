using Fenvero.RoSyVision.Model.Elements;

namespace Fenvero.RoSyVision.Vellelix.Model.Elements
{
	/// <summary>
	/// Polygon approximation consisting of an outer loop and at least one inner loop.
	/// </summary>
	public class ComposedPolygonApproximation : MultiplePolygonApproximation, IComposedPolygonApproximation
	{
	}
}
