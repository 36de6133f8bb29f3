namespace Fenvero.RoSyVision.Core.View
{
	using System.Collections.Generic;

	/// <summary>
	/// Doesn't find the figure in a given collection.
	/// </summary>
	public class ExclusionSearch : ITreeSearch
    {
		/**
		 * The collection 
		 */
		private ICollection<IFigure> collection;

		/**
		 * Constructs a new exclusion search for the given collection.
		 * @param collection the collection of figures that are not found.
		 */
		public ExclusionSearch(ICollection<IFigure> collection) {
		    this.collection = collection;
		}
		
        /// <summary>
        /// Every visited figure is acceptable; exclusion happens only through pruning.
        /// </summary>
        public virtual bool Accept(IFigure figure)
        {
			return true;
		}
	
        public virtual bool Prune(IFigure figure)
        {
			// A figure in the collection is pruned, so its children are skipped too; a null
			// collection excludes nothing.
			return (null != collection) && collection.Contains(figure);
        }
    }
}
