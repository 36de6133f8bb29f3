namespace Fenvero.RoSyVision.Model.Elements
{
    /// <summary>
    /// Represents a polygon approximation made of an outer loop and at least one inner loop.
    /// </summary>
    public interface IComposedPolygonApproximation : IMultiplePolygonApproximation
    {
    }
}
