namespace Fenvero.RoSyVision.Core.View
{
    /// <summary>
    /// Represents a search within a tree of figures.
    /// </summary>
    public interface ITreeSearch
    {
        /// <summary>
        /// Determines whether the specified figure is accepted by this search.
        /// </summary>
        bool Accept( IFigure figure );

        /// <summary>
        /// Determines whether the specified figure and its children are skipped by this search.
        /// </summary>
        bool Prune( IFigure figure );
    }
}
