/*
 * Keeps an enabled flag for an action and reports each real change through the EnabledChanged
 * event, whose handlers live in a lazily created EventHandlerList under one string key; Run does
 * nothing until a subclass overrides it.
 */
using System;
using System.ComponentModel;
using System.Reflection;

using Fenvero.RoSyVision.Core.Runtime;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Core.Editor.Action {
    /// <summary>
    /// Provides an implementation of an action.
    /// </summary>
    public abstract class AbstractAction : IAction {
        private static readonly ILog log = LogManager.GetLogger(
             MethodBase.GetCurrentMethod().DeclaringType);

        private bool enabled = true;

        public virtual bool Enabled {
            get { return enabled; }
            set {
                // Assigning the current value returns here, so no event fires; only a real flip
                // from false to true or true to false notifies listeners.
                if (enabled == value) {
                    return;
                }

                bool old = enabled;
                enabled = value;

                OnEnabledChanged(new PropertyChangeEventArgs<bool>(
                    PropertyEnabled, old, enabled));
            }
        }

        private String id;
        public virtual String Id {
            get { return id; }
            set { id = value; }
        }

        #region Event Support
        /// <summary>
        /// Key for the enabled handlers in Events; the add, remove and raise paths must all use
        /// this same string.
        /// </summary>
        private readonly static string PropertyEnabled = 
            typeof(AbstractAction).FullName + ".Enabled";

        private EventHandlerList events;
        protected EventHandlerList Events {
            get {
                // Created on first access, so an action nobody listens to never allocates the
                // list.
                if (events == null) {
                    events = new EventHandlerList();
                }

                return events;
            }
        }

        public event PropertyChanged<bool> EnabledChanged {
            add { Events.AddHandler(PropertyEnabled, value); }
            remove { Events.RemoveHandler(PropertyEnabled, value); }
        }
        #endregion

        #region Template Methods
        public virtual void Run() {
        }
        #endregion

        protected virtual void OnEnabledChanged(PropertyChangeEventArgs<bool> eventArgs) {
            // Null when no handler is registered.
            PropertyChanged<bool> handler = Events[PropertyEnabled] as PropertyChanged<bool>;

            if (handler != null) {
                handler(eventArgs);
            }
        }
    }
}
