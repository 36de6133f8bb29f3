namespace Fenvero.RoSyVision.Core.Controller.Requests {
  /// <summary>
  /// Constants used to identify requests.
  /// </summary>
  public static class RequestConstants {
    #region Connection requests

    /// <summary>
    /// A request that is sent to get a Connection start command.
    /// </summary>
    public const string ConnectionStart = "connection start";

    /// <summary>
    /// A request that is sent to get a Connection end command.
    /// </summary>
    public const string ConnectionEnd = "connection end";

    /// <summary>
    /// A request that is sent to get a Connection reconnect source command.
    /// </summary>
    public const string ReconnectSource = "Reconnection source";

    /// <summary>
    /// A request that is sent to get a Connection reconnect target command.
    /// </summary>
    public const string ReconnectTarget = "Reconnection target";

    /// <summary>
    /// A request that is sent to get a MoveBendpoint or MoveAnchor command.
    /// </summary>
    public const string MoveBendpoint = "move bendpoint";

    /// <summary>
    /// A request that is sent to get a BendpointCreateCommand.
    /// </summary>
    public const string CreateBendpoint = "create bendpoint";

    #endregion

    #region Generic requests

    /// <summary>
    /// A request that is sent to get a Resize command.
    /// </summary>
    public const string Resize = "resize";

    /// <summary>
    /// A request to get a Resize command for the children in a container.
    /// </summary>
    public const string ResizeChildren = "resize children";

    /// <summary>
    /// A request that is sent to get a Move command.
    /// </summary>
    public const string Move = "move";

    /// <summary>
    /// A request that is sent to get a Move command for the children in a container.
    /// </summary>
    public const string MoveChildren = "move children";

    /// <summary>
    /// A request that is sent to perform the action triggered by double clicking an edit part.
    /// </summary>
    public const string Open = "open";

    /// <summary>
    /// A request that is sent to get an orphan command for an edit part.
    /// </summary>
    public const string Orphan = "orphan";

    /// <summary>
    /// A request that is sent to get an orphan command for the children in a container.
    /// </summary>
    public const string OrphanChildren = "orphan children";

    /// <summary>
    /// A request that is sent to get a Create command.
    /// </summary>
    public const string Create = "create child";

    /// <summary>
    /// A request that is sent to get an Add command.
    /// </summary>
    public const string Add = "add children";

    /// <summary>
    /// A request that is sent to get a Clone command.
    /// </summary>
    public const string Clone = "clone";

    /// <summary>
    /// A request that is sent to get a Delete command.
    /// </summary>
    public const string Delete = "delete";

    /// <summary>
    /// A request that is sent to get a Delete command.
    /// </summary>
    public const string DeleteDependant = "delete dependant";

    /// <summary>
    /// A request that is sent to get an Align command.
    /// </summary>
    public const string Align = "align";

    /// <summary>
    /// A request that is sent to get an Align command for the children in a container.
    /// </summary>
    public const string AlignChildren = "align children";

    #endregion

    #region Direct edit requests

    /// <summary>
    /// A recquest that is sent to perform the direct edit associated with a edit part.
    /// </summary>
    public const string DirectEdit = "direct edit";

    #endregion

    #region Selection request

    /// <summary>
    /// A request that is sent to selection edit policies.
    /// </summary>
    public const string Selection = "selection";

    /// <summary>
    /// A request that is sent to selection edit policies.
    /// </summary>
    public const string SelectionHover = "selection hover";

    #endregion

    #region Hiding requests

    /// <summary>
    /// A request that is sent for deleting "hide" edit policies.
    /// </summary>
    public const string Hide = "hide";

    /// <summary>
    /// A request that is sent for highlighting Deviation edit policy.
    /// </summary>
    public const string Highlight = "highlight";

    #endregion

  }
}
