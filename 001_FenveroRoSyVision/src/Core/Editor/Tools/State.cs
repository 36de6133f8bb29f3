using Fenvero.RoSyVision.Core.Editor.Tools;

namespace Fenvero.RoSyVision.Core.Editor.Tools
{
    /// <summary>
    /// A generic state 
    /// </summary>
    public class State
    {
        #region private variables
        private string name;
        #endregion
        #region ctor
        /// <summary>
        /// Leaves Name null until it is set.
        /// </summary>
        public State()
        { }

        public State(string name)
        {
            Name = name;
        }
        #endregion

        #region public accessors
        /// <summary>
        /// Name of the state
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        #endregion

        #region public functions
        /// <summary>
        /// Generate combined state
        /// </summary>
        public virtual State Or(State state)
        {
            // Neither operand is checked, so a null argument is passed straight into the combined
            // state.
            return new CombinedState(this, state);
        }

        /// <summary>
        /// Checks if this state is represented by the passed state
        /// </summary>
        /// <param name="state">State to check</param>
        /// <returns>True if this state is represented by <paramref name="state"/></returns>
        public virtual bool RepresentsState(State state)
        {
            // Reference equality, since State does not overload == or override Equals, so two
            // separate State objects with the same Name do not represent each other; subclasses
            // can override this to widen the match.
            return this == state;
        }
        #endregion

        #region public overrides
        /// <summary>
        /// Represent this state as a string
        /// </summary>
        public override string ToString()
        {
            // A null Name yields just "State: ".
            return "State: " + Name;
        }
        #endregion
    }
}
