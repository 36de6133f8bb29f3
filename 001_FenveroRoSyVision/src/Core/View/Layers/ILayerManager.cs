namespace Fenvero.RoSyVision.Core.View.Layers
{
    /// <summary>
    /// Represents a provider of layers.
    /// </summary>
    public interface ILayerManager
    {
        /// <summary>
        /// Gets the layer for the specified key.
        /// </summary>
        IFigure GetLayer( object key );
    }
}
