using System;
using System.Collections.Generic;
using Fenvero.RoSyVision.Core.Editor;
using Fenvero.RoSyVision.Core.Controller.Command;
using Fenvero.RoSyVision.Core.Controller.Requests;

namespace Fenvero.RoSyVision.Core.Controller {
  /// <summary>
  /// Three selection levels, with SelectedPrimary (2) ranking above Selected (1).
  /// </summary>
  public enum EditPartSelectionState { None = 0, Selected = 1, SelectedPrimary = 2 }

  /// <summary>
  /// Signature shared by the PartActivated, PartDeactivated and SelectedStateChanged events.
  /// </summary>
  public delegate void EditPartEventHandler(IEditPart source);
  /// <summary>
  /// index gives the child's position within the parent's Children list.
  /// </summary>
  public delegate void EditPartChildChangedEventHandler(IEditPart source, IEditPart child, int index);

    /// <summary>
    /// An edit part represents the business model. An edit part also
    /// acts as a regular one to many composite component.
    /// </summary>
    public interface IEditPart : IServiceProvider {
        /// <summary>
        /// Gets or sets the model object associated with this edit part.
        /// </summary>
        object Model { get; set; }

        /// <summary>
        /// Gets a list of child edit parts.
        /// </summary>
        IList<IEditPart> Children { get; }

        /// <summary>
        /// Gets or sets the edit part that is the parent of this instance.
        /// </summary>
        IEditPart Parent { get; set; }

        /// <summary>
        /// Gets the root edit part for this edit part.
        /// </summary>
        IRootEditPart Root { get; }

        /// <summary>
        /// Gets the editor viewer where this edit part is being edited.
        /// </summary>
        Editor.IEditPartViewer Viewer { get; }

        /// <summary>
        /// Gets whether this edit part is activated.
        /// </summary>
        bool IsActive { get; }
        /// <summary>
        /// Says whether the part may be selected at all, separately from whether it is selected
        /// now.
        /// </summary>
        bool IsSelectable { get; }
        event EditPartEventHandler PartActivated;
        event EditPartEventHandler PartDeactivated;
        /// <summary>
        /// ChildAdded and RemovingChild share one signature, so a handler can serve both events and
        /// tell them apart by the event it was attached to.
        /// </summary>
        event EditPartChildChangedEventHandler ChildAdded;
        event EditPartChildChangedEventHandler RemovingChild;
        /// <summary>
        /// Called when SelectedState changed
        /// </summary>
        event EditPartEventHandler SelectedStateChanged;

        /// <summary>
        /// Gets whether this edit part is selected.
        /// </summary>
        bool IsSelected { get; }

        /// <summary>
        /// Settable, unlike IsSelected. Per the comment above, a change is reported through
        /// SelectedStateChanged.
        /// </summary>
        EditPartSelectionState SelectionState { get; set; }

        /// <summary>
        /// Focus is settable separately from selection state.
        /// </summary>
        bool HasFocus { get; set; }

        /// <summary>
        /// Activates this edit part to start sending notification.
        /// </summary>
        void Activate();

        /// <summary>
        /// Called when this edit part was added to the edit part context, ie. when the user opened
        /// an editor for this edit part.
        /// </summary>
        void AddNotify();

        /// <summary>
        /// Called when this edit part is removed from the edit part context, ie. when you close the editor.
        /// </summary>
        void RemoveNotify();

        /// <summary>
        /// Deactivates this edit part to stop sending notifications that it is
        /// being deleted.
        /// </summary>
        void Deactivate();

        /// <summary>
        /// Shows feedback on the figure of this edit part for the passed in request.
        /// Also calls on all edit policies of this edit part.
        /// </summary>
        /// <param name="request"></param>
        void ShowSourceFeedback(IRequest request);

        /// <summary>
        /// Removes feedback shown on the figure of this edit part for the passed in request.
        /// Also calls on all edit policies of this edit part.
        /// </summary>
        /// <param name="request"></param>
        void EraseSourceFeedback(IRequest request);

        /// <summary>
        /// Shows feedback on the figure for the target edit part of this edit part.
        /// </summary>
        /// <param name="request"></param>
        void ShowTargetFeedback(IRequest request);

        /// <summary>
        /// Removes feedback shown on the target figure.
        /// </summary>
        /// <param name="request"></param>
        void EraseTargetFeedback(IRequest request);

        /// <summary>
        /// Returns the command for the specified request.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        ICommand GetCommand(IRequest request);

        /// <summary>
        /// Gets the drag tracker associated with the given request. This tool is used to controller
        /// tool events during live dragging operations.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        IDragTracker GetDragTracker(IRequest request);

        /// <summary>
        /// Installs the given edit policy with the specified role.
        /// </summary>
        /// <param name="role"></param>
        /// <param name="editPolicy"></param>
        void InstallEditPolicy(object role, IEditPolicy editPolicy);

        /// <summary>
        /// Returns the edit policy for the specified <b>role</b>, or null if no policy exists.
        /// </summary>
        IEditPolicy GetEditPolicy(object key);

        /// <summary>
        /// Removes the edit policy associated with the given key.
        /// </summary>
        /// <param name="role"></param>
        void RemoveEditPolicy(object role);

        /// <summary>
        /// Returns true if the request can be understood by this edit part and/or
        /// its edit policies.
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        bool UnderstandsRequest(IRequest request);

        /// <summary>
        /// Returns the part that should handle the request. This need not be the part it was called
        /// on.
        /// </summary>
        IEditPart GetTargetEditPart(IRequest request);

        /// <summary>
        /// Performs the request. Gets the appropriate command for the request and executes it.
        /// Also notifies EditPolicies.
        /// </summary>
        /// <param name="request"></param>
        void PerformRequest(IRequest request);

        /// <summary>
        /// Refreshes the figures of this edit part.
        /// </summary>
        void Refresh();
    }
}
