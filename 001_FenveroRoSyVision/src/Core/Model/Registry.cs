using System.Collections.Generic;

namespace Fenvero.RoSyVision.Core.Model {
    /// <summary>
    /// Maps a namespace URI to the model factory registered for it. One shared instance serves the
    /// whole process; the editor registers the default factories into it at start-up.
    /// </summary>
    public class Registry : Dictionary<string, IFactory> {
        private static readonly Registry instance = new Registry();

        public static Registry Instance {
            get { return instance; }
        }

        /// <summary>
        /// Returns the factory registered under <paramref name="namespaceUri"/>, or null when none is.
        /// </summary>
        public IFactory GetFactory(string namespaceUri) {
            IFactory factory;
            return TryGetValue(namespaceUri, out factory) ? factory : null;
        }
    }
}
