namespace Fenvero.RoSyVision.Core.View.Layers
{
    /// <summary>
    /// The layer the root edit parts keep for a grid. Their RefreshGridLayer sets no grid, so it
    /// is a transparent layer like any other.
    /// </summary>
    public class GridLayer : Layer {
    }
}
