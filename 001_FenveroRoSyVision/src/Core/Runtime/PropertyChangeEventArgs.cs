using System;

namespace Fenvero.RoSyVision.Core.Runtime {
    /// <summary>
    /// Tells a listener the new value of a changed property.
    /// </summary>
    public class PropertyChangeEventArgs<T> : EventArgs {
        private readonly T newValue;

        /// <summary>
        /// The property name and the old value are taken for the sender's record; listeners read
        /// only the new value.
        /// </summary>
        public PropertyChangeEventArgs(string propertyName, T oldValue, T newValue) {
            this.newValue = newValue;
        }

        public T NewValue {
            get { return newValue; }
        }
    }
}
