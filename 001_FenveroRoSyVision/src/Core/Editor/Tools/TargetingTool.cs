using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.Command;
using Fenvero.RoSyVision.Core.Controller.Requests;
using Fenvero.RoSyVision.Core.View;
using Fenvero.RoSyVision.Core.View.Shapes;
using Fenvero.Util;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Core.Editor.Tools {
    /// <summary>
    /// Provides common behavior and features for tools which need to detect
    /// targets in the editor and use request/command conventions.
    /// </summary>
    public abstract class TargetingTool : AbstractTool {
        // Behind the scenes fields
        private bool isTargetLocked = false;
        /// <summary>
        /// Set by ShowTargetFeedback and cleared by EraseTargetFeedback, so erasing twice is
        /// harmless.
        /// </summary>
        private bool isShowingTargetFeedback = false;
        /// <summary>
        /// Created lazily by the TargetRequest getter and cleared on Deactivate, so each activation
        /// builds a fresh request.
        /// </summary>
        private IRequest targetRequest = null;
        private IEditPart targetEditPart = null;
        /// <summary>
        /// Non-null only between detection and DoAutoexpose, which clears it straight after use.
        /// </summary>
        private IAutoexposeHelper exposeHelper;


        /// <summary>
        /// Determines if an edit part is a valid target for the tool
        /// if it provides a target edit part matching this tools request.
        /// </summary>
        protected virtual Predicate<IEditPart> TargetingConditional {
            get { return HasTargetEditPart; }
        }
        /// <summary>   
        /// The target edit part is the edit part that this tool will execute
        /// commands upon.
        /// </summary>
        protected virtual IEditPart TargetEditPart {
            get { return targetEditPart; }
            set {
                // Re-assigning the same part must not erase and re-show feedback, so it returns
                // early.
                if( targetEditPart == value ) {
                    return;
                }

                // Exit handling runs while the old part is still current, so its feedback is
                // erased on the right part.
                if( targetEditPart != null ) {
                    OnExitingEditPart();
                }

                targetEditPart = value;

                // Only requests that carry a target are told about the new part; others keep only
                // their type.
                ITargetRequest tReq = TargetRequest as ITargetRequest;
                if( tReq != null ) {
                    tReq.TargetEditPart = TargetEditPart;
                }

                // Runs even when the new value is null, so the feedback flag is set with no part
                // to show it on.
                OnEnteredEditPart();
            }
        }
        /// <summary>
        /// Gets or sets an autoexpose helper to use in conjunction with
        /// a utility on the same mouse event.
        /// </summary>
        protected virtual IAutoexposeHelper AutoexposeHelper {
            get {
                return exposeHelper;
            }
            set {
                // Setting a non-null helper exposes at once, and DoAutoexpose sets this back to
                // null, so the field never stays set after a non-null assignment.
                exposeHelper = value;
                if( exposeHelper != null ) {
                    DoAutoexpose();
                }
            }
        }
        /// <summary>
        /// Gets if the target under the mouse should not be modified
        /// by tool movement.
        /// </summary>
        protected virtual bool IsTargetLocked {
            get { return isTargetLocked; }
        }
        /// <summary>
        /// Gets or sets a value indicating if the tool is showing 
        /// target feedback.
        /// </summary>
        protected virtual bool IsShowingTargetFeedback {
            get { return isShowingTargetFeedback; }
            set { isShowingTargetFeedback = value; }
        }

        #region Overridden Properties
        /// <summary>
        /// Gets the command to be executed when the tool is finished.
        /// </summary>
        protected override ICommand Command {
            get {
                if (TargetEditPart == null) {
                    return null;
                }

                // The request's type is CommandName by default, so the part answers for this
                // tool's command.
                return TargetEditPart.GetCommand(TargetRequest);
            }
        }
        #endregion
        #region Template Properties
        /// <summary>
        /// Gets a collection of <seealso cref="IFigure"/> which subclasses
        /// can use to determine particular targets to exclude.
        /// </summary>
        protected virtual ICollection<IFigure> ExclusionSet {
            // Empty by default, so nothing is skipped during hit testing.
            get { return CollectionsUtil.EmptyList<IFigure>(); }
        }

        /// <summary>
        /// Gets the request used to detect targets under the mouse.
        /// </summary>
        protected virtual IRequest TargetRequest {
            get {
                if (targetRequest == null) {
                    // Goes through the setter so a subclass overriding it sees the created
                    // request.
                    TargetRequest = CreateTargetRequest();
                }

                return targetRequest;
            }
            set { targetRequest = value; }
        }
        #endregion
        #region Target Handlers
        /// <summary>
        /// Determines if the edit part has a target under the mouse by
        /// checking for a target edit part for the targeting request.
        /// </summary>
        /// <param name="editPart">edit part being queried by the editor
        /// viewer</param>
        /// <returns>true if a valid target exists</returns>
        protected virtual bool HasTargetEditPart(IEditPart editPart) {
            // The predicate passed to FindObjectAtExcluding; a part counts only if it yields a
            // target for this tool's request.
            return editPart.GetTargetEditPart(TargetRequest) != null;
        }
        #endregion
        /// <summary>
        /// Creates the request to be used when detecting the target under the
        /// mouse, the tool name is set to be the request. Override to use 
        /// a different request type.
        /// </summary>
        /// <returns>new target request</returns>
        protected virtual IRequest CreateTargetRequest() {
            Request req = new Request();

            // The tool's command name doubles as the request type that edit policies match on.
            req.Type = CommandName;

            return req;
        }
        #region Template Methods
        /// <summary>
        /// Invoked when the target request needs to be updated with any
        /// data recorded by the subclass.
        /// </summary>
        protected virtual void UpdateTargetRequest() {
        }

        /// <summary>
        /// Invoked when the tool has entered a new part.
        /// </summary>
        /// <returns>true</returns>
        protected virtual bool OnEnteredEditPart() {
            // The request is refreshed before feedback is shown, so the part draws feedback for
            // current data.
            UpdateTargetRequest();

            ShowTargetFeedback();

            return true;
        }
        protected virtual bool OnExitingEditPart() {
            // Hover state belongs to the part being left, so it ends before the target changes.
            ResetHover();

            EraseTargetFeedback();

            return true;
        }
        protected virtual bool OnHoverStop() {
            return false;
        }
        #endregion
        #region Overridden Methods
        /// <summary>
        /// Deactives the tool by clearing any feedback and request state
        /// </summary>
        public  override void Deactivate() {
            if( IsHoverActive ) {
                ResetHover();
            }

            EraseTargetFeedback();

            // Fields are cleared directly instead of through the properties, so no exit or enter
            // handling runs after feedback was already erased.
            targetEditPart  = null;
            targetRequest   = null;
            // Through the property, which with null only clears the helper and exposes nothing.
            AutoexposeHelper = null;

            base.Deactivate();
        }
        protected override bool OnInvalidInput() {
            EraseTargetFeedback();

            // Invalid input leaves a command that cannot run, rather than a stale one from the
            // last target.
            CurrentCommand = UnexecutableCommand.Instance;

            return true;
        }
        protected override bool OnViewerExited() {
            // Leaving the viewer goes through the setter, so exit handling erases feedback on the
            // old part.
            TargetEditPart = null;
            return true;
        }
        #endregion
        #region Helper Methods
        protected void DoAutoexpose() {
            if (exposeHelper == null) {
                return;
            }

            // The helper is used once at the current location and then dropped.
            exposeHelper.Expose( Location );
            AutoexposeHelper = null;
        }
        /// <summary>
        /// Invokes ShowTargetFeedback() on the TargetEditPart with this
        /// tools request as the target.
        /// </summary>
        protected virtual void ShowTargetFeedback() {
            if( TargetEditPart != null ) {
                TargetEditPart.ShowTargetFeedback( TargetRequest );
            }

            isShowingTargetFeedback = true;
        }
        /// <summary>
        /// Invokes EraseTargetFeedback() on the TargetEditPart with this
        /// tools request as the target.
        /// </summary>
        protected virtual void EraseTargetFeedback() {
            // Guards against erasing feedback that was never shown or was already erased.
            if( !IsShowingTargetFeedback ) {
                return;
            }

            // The flag is cleared before the part is called, so a re-entrant erase returns early.
            isShowingTargetFeedback = false;

            if( TargetEditPart != null ) {
                TargetEditPart.EraseTargetFeedback( TargetRequest );
            }
        }

        /// <summary>
        /// Locks the target edit part and sets it as the target of this tool.
        /// This removes any previous target.
        /// </summary>
        /// <param name="editpart">the new target</param>
        protected virtual void LockTargetEditPart(IEditPart editpart) {
            // Locking to null means unlocking, which goes back to the part under the mouse.
            if (editpart == null) {
                UnlockTargetEditPart();
                return;
            }

            // The lock is set before the target changes, so a later UpdateTargetUnderMouse keeps
            // this part.
            isTargetLocked = true;
            TargetEditPart = editpart;
        }
        /// <summary>
        /// Enables the tool to detect targets under the mouse when they
        /// enter a new target.
        /// </summary>
        protected virtual void UnlockTargetEditPart() {
            isTargetLocked = false;

            // The target may be out of date after being locked, so it is looked up again at once.
            UpdateTargetUnderMouse();
        }
        #endregion
        protected override void Reset() {
            // The lock does not survive a reset; the next mouse move finds targets again.
            isTargetLocked = false;

            base.Reset();
        }
        protected virtual void ResetHover() {
            if( IsHoverActive ) {
                OnHoverStop();
            }

            IsHoverActive = false;
        }
        /// <summary>
        /// Updates the autoexpose helper if it's not already set.
        /// </summary>
        protected virtual void UpdateAutoexposeHelper() {
            // A helper already waiting to expose is not replaced by a new search.
            if (exposeHelper != null) {
                return;
            }

            AutoexposeHelperSearch search = new AutoexposeHelperSearch( Location );
            // The search records the first part whose helper detects this location.
            CurrentViewer.FindObjectAt( Location, search.Evaluate );
            AutoexposeHelper = search.Result;
        }
        /// <summary>
        /// Updates the target edit part from the mouse position.  If the target
        /// needs to be changed, ShowTargetFeedback() is called on the new
        /// target.
        /// </summary>
        /// <returns>true if the target edit part changed</returns>
        protected virtual bool UpdateTargetUnderMouse() {
            // While locked, mouse movement never changes the target.
            if (IsTargetLocked) {
                return false;
            }

            IEditPart found = CurrentViewer.FindObjectAtExcluding(
                Location,
                ExclusionSet,
                TargetingConditional);

            if( found != null ) {
                // The part hit may hand off to another part as the real target, such as a
                // container.
                found = found.GetTargetEditPart( TargetRequest );
            }

            // Compared before assignment, since the setter fires exit and enter handling.
            bool oldnew = ( TargetEditPart != found );

            TargetEditPart = found;

            return oldnew;
        }
    }
}
