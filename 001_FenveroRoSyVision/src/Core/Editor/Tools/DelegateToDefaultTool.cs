namespace Fenvero.RoSyVision.Core.Editor.Tools {
    /// <summary>
    /// An extending of DelegatingTool that always delegates to
    /// the Edit Domains default tool.
    /// </summary>
    public class DelegateToDefaultTool : DelegatingTool {
        /// <inheritdoc/> 
        public override EditDomain EditDomain {
            get {
                return base.EditDomain;
            }

            // The delegate is set first so the base setter, which forwards to Delegate, hands the
            // domain to the new default tool as well.
            set {
                if(value == null) {
                    Delegate = null;
                } else {
                    Delegate = value.DefaultTool;
                }

                base.EditDomain = value;
            }
        }
    }
}
