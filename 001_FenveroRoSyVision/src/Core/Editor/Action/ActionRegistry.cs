using System;
using System.Collections.Generic;

namespace Fenvero.RoSyVision.Core.Editor.Action {
    /// <summary>
    /// The actions of an editor, by id.
    /// </summary>
    public class ActionRegistry : IDisposable {
        private readonly Dictionary<string, IAction> actions = new Dictionary<string, IAction>();

        /// <summary>
        /// The action registered under the id, or null.
        /// </summary>
        public IAction GetAction(string id) {
            IAction action;
            actions.TryGetValue(id, out action);
            return action;
        }

        /// <summary>
        /// Registers the action under its id, replacing one with the same id.
        /// </summary>
        public void RegisterAction(IAction action) {
            actions[action.Id] = action;
        }

        /// <summary>
        /// Disposes the registered actions that are disposable and empties the registry.
        /// </summary>
        public void Dispose() {
            foreach (IAction action in actions.Values) {
                IDisposable disposable = action as IDisposable;
                if (disposable != null) {
                    disposable.Dispose();
                }
            }
            actions.Clear();
        }
    }
}
