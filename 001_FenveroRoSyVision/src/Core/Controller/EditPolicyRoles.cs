namespace Fenvero.RoSyVision.Core.Controller {

    /// <summary>
    /// Usual roles for installing edit policies.
    /// </summary>
    public static class EditPolicyRoles {
        /// <summary>
        /// Role for component edit policies.
        /// </summary>
        public const string Component = "ComponentEditPolicy";

        /// <summary>
        /// Role for connection endpoint edit policies.
        /// </summary>
        public const string ConnectionEndpoint = "Connection Endpoint Policy";

        /// <summary>
        /// Role for connection bendpoint edit policies.
        /// </summary>
        public const string ConnectionBenpoint = "Connection Bendpoint Policy";

        /// <summary>
        /// Role for connection edit policies.
        /// </summary>
        public const string Connection = "ConnectionEditPolicy";

        /// <summary>
        /// Role for container edit policies.
        /// </summary>
        public const string Container = "ContainerEditPolicy";

        /// <summary>
        /// Role for direct edit policies.
        /// </summary>
        public const string DirectEdit = "DirectEditPolicy";

        /// <summary>
        /// Role for graphical node edit policies.
        /// </summary>
        public const string GraphicalNode = "GraphicalNodeEditPolicy";

        /// <summary>
        /// Role for layout edit policies.
        /// </summary>
        public const string Layout = "LayoutEditPolicy";

        /// <summary>
        /// Role for node edit policies.
        /// </summary>
        public const string Node = "NodeEditPolicy";

        /// <summary>
        /// Role for primary drag edit policies.
        /// </summary>
        public const string PrimaryDrag = "PrimaryDrag Policy";

        /// <summary>
        /// Role for selection feedback edit policies.
        /// </summary>
        public const string SelectionFeedback = "Selection Feedback";

        /// <summary>
        /// Role for tree container edit policies.
        /// </summary>
        public const string TreeContainer = "TreeContainerEditPolicy";
    }
}
