namespace Fenvero.RoSyVision.Core.View.Layers
{
    /// <summary>
    /// Keys shared by the layer manager and its users.
    /// </summary>
    public static class LayerConstants
    {
        /// <summary>
        /// The key under which the layer manager (the root edit part) is registered in the
        /// viewer's edit part registry.
        /// </summary>
        public static readonly object Id = new object();
    }
}
