using System.Collections.Generic;
using Fenvero.Util;

namespace Fenvero.RoSyVision.Core.Editor.Tools {
    /// <summary>
    /// An implementation of State that represents a
    /// combination of other states. This allows you
    /// to define more flexible state transitions for
    /// use by tools.
    /// </summary>
    public class CombinedState : State {

        //==================================================================
        // Instance Variables
        //==================================================================

        private List<State> states = new List<State>();

        //==================================================================
        // Constructors
        //==================================================================

        /// <summary>
        /// Creates a new combined state that does not represent any tool state.
        /// The states must later be added using Add or AddRange.
        /// </summary>
        public CombinedState() { }

        /// <summary>
        /// Creates a new combined state with the given tool state name that does not represent any tool states.
        /// The states must later be added using Add or AddRange.
        /// </summary>
        /// <param name="name">the new tool state name</param>
        public CombinedState(string name) :
            base(name) { }

        /// <summary>
        /// Creates a new combined state that represents the two specified states and has no name.
        /// </summary>
        /// <param name="state1">the state that this combined state represents</param>
        /// <param name="state2">the state that this combined state represents</param>
        public CombinedState(State state1, State state2) {
            Add(state1);
            Add(state2);
        }

        //==================================================================
        // Properties
        //==================================================================

        /// <summary>
        /// Returns the state that this combined state represents.
        /// </summary>
        public IList<State> States {
            get {
                // Read-only view, so callers cannot bypass the flattening done in Add.
                return this.states.AsReadOnly();
            }
        }

        //==================================================================
        // Methods
        //==================================================================
        /// <summary>
        /// Adds the specified state to this combined state.
        /// </summary>
        /// <param name="state">the state that this combined state represents</param>
        public void Add(State state) {
            // Nested combined states are flattened, so the list only ever holds plain states and
            // the subset test below compares like with like. Duplicates are kept.
            CombinedState combined = state as CombinedState;
            if (combined != null) {
                AddRange(combined.States);
                return;
            }

            this.states.Add(state);
        }
        /// <summary>
        /// Adds all of the specified states to this combined state.
        /// </summary>
        /// <param name="states">the states that this combined state represents</param>
        public void AddRange(IEnumerable<State> states) {
            foreach (State state in states) {
                Add(state);
            }
        }

        /// <inheritdoc/>
        public override bool RepresentsState(State state) {
            // A name match through the base wins first. Otherwise a combined argument must have
            // all of its states in this one, and a plain argument must be one of them.
            if (base.RepresentsState(state)) {
                return true;
            }

            CombinedState combined = state as CombinedState;
            if (combined != null) {
                return this.states.ContainsAll(combined.States);
            }

            return this.states.Contains(state);
        }
    }
}
