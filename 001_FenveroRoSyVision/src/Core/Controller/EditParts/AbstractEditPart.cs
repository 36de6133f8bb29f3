using System;
using System.Collections.Generic;
using Fenvero.RoSyVision.Core.Controller.Command;
using Fenvero.RoSyVision.Core.Controller.Requests;
using Fenvero.RoSyVision.Core.Editor;

namespace Fenvero.RoSyVision.Core.Controller.EditParts {
    /// <summary>
    /// Base implementation of <see cref="IEditPart"/>: model, children built from
    /// <see cref="ModelChildren"/> through the viewer's edit part factory, edit policies by role,
    /// activation, registration in the viewer and selection state.
    /// </summary>
    public abstract class AbstractEditPart : IEditPart {

        private object model;
        private IEditPart parent;
        private bool isActive;
        private EditPartSelectionState selectionState;
        private bool hasFocus;
        private readonly List<IEditPart> children = new List<IEditPart>();
        private readonly List<KeyValuePair<object, IEditPolicy>> editPolicies
            = new List<KeyValuePair<object, IEditPolicy>>();

        public event EditPartEventHandler PartActivated;
        public event EditPartEventHandler PartDeactivated;
        public event EditPartChildChangedEventHandler ChildAdded;
        public event EditPartChildChangedEventHandler RemovingChild;
        public event EditPartEventHandler SelectedStateChanged;

        /// <inheritdoc />
        public virtual object Model {
            get { return model; }
            set { model = value; }
        }

        /// <inheritdoc />
        public virtual IList<IEditPart> Children {
            get { return children; }
        }

        /// <inheritdoc />
        public virtual IEditPart Parent {
            get { return parent; }
            set { parent = value; }
        }

        /// <inheritdoc />
        public virtual IRootEditPart Root {
            get { return Parent != null ? Parent.Root : null; }
        }

        /// <inheritdoc />
        public virtual IEditPartViewer Viewer {
            get {
                IRootEditPart root = Root;
                return root != null ? root.Viewer : null;
            }
        }

        /// <inheritdoc />
        public virtual bool IsActive {
            get { return isActive; }
        }

        /// <inheritdoc />
        public virtual bool IsSelectable {
            get { return true; }
        }

        /// <inheritdoc />
        public virtual bool IsSelected {
            get { return SelectionState != EditPartSelectionState.None; }
        }

        /// <inheritdoc />
        public virtual EditPartSelectionState SelectionState {
            get { return selectionState; }
            set {
                if (selectionState == value) {
                    return;
                }
                selectionState = value;
                OnSelectedStateChanged();
            }
        }

        /// <inheritdoc />
        public virtual bool HasFocus {
            get { return hasFocus; }
            set {
                if (hasFocus == value) {
                    return;
                }
                hasFocus = value;
                OnSelectedStateChanged();
            }
        }

        /// <summary>
        /// The installed edit policies in the order they were installed.
        /// </summary>
        protected IEnumerable<IEditPolicy> EditPolicyEnumerable {
            get {
                // A copy, so a policy may install or remove policies while being iterated.
                List<IEditPolicy> policies = new List<IEditPolicy>(editPolicies.Count);
                foreach (KeyValuePair<object, IEditPolicy> entry in editPolicies) {
                    policies.Add(entry.Value);
                }
                return policies;
            }
        }

        /// <summary>
        /// The model objects for which child edit parts are made. Empty by default.
        /// </summary>
        protected virtual IList<object> ModelChildren {
            get { return new List<object>(); }
        }

        /// <inheritdoc />
        public virtual void Activate() {
            isActive = true;
            foreach (IEditPolicy policy in EditPolicyEnumerable) {
                policy.Activate();
            }
            foreach (IEditPart child in new List<IEditPart>(children)) {
                child.Activate();
            }
            if (PartActivated != null) {
                PartActivated(this);
            }
        }

        /// <inheritdoc />
        public virtual void Deactivate() {
            foreach (IEditPart child in new List<IEditPart>(children)) {
                child.Deactivate();
            }
            foreach (IEditPolicy policy in EditPolicyEnumerable) {
                policy.Deactivate();
            }
            isActive = false;
            if (PartDeactivated != null) {
                PartDeactivated(this);
            }
        }

        /// <inheritdoc />
        public virtual void AddNotify() {
            Register();
            CreateEditPolicies();
            foreach (IEditPart child in new List<IEditPart>(children)) {
                child.AddNotify();
            }
            Refresh();
        }

        /// <inheritdoc />
        public virtual void RemoveNotify() {
            if (IsSelected) {
                Viewer.SelectionProvider.Deselect(this);
            }
            if (HasFocus) {
                Viewer.Focus = null;
            }
            foreach (IEditPart child in new List<IEditPart>(children)) {
                child.RemoveNotify();
            }
            Unregister();
        }

        /// <summary>
        /// Registers the model and the visuals of this part in the viewer.
        /// </summary>
        protected virtual void Register() {
            // A part without a model (e.g. a bare root) has nothing to register under.
            if (Model != null) {
                Viewer.EditPartRegistry[Model] = this;
            }
            RegisterVisuals();
        }

        /// <summary>
        /// Removes what <see cref="Register"/> put into the viewer.
        /// </summary>
        protected virtual void Unregister() {
            UnregisterVisuals();
            IEditPart registered;
            if (Model != null && Viewer.EditPartRegistry.TryGetValue(Model, out registered)
                && registered == this) {
                Viewer.EditPartRegistry.Remove(Model);
            }
        }

        protected virtual void RegisterVisuals() {
        }

        protected virtual void UnregisterVisuals() {
        }

        /// <summary>
        /// Installs the edit policies of this part; called once from <see cref="AddNotify"/>.
        /// </summary>
        protected abstract void CreateEditPolicies();

        protected abstract void AddChildVisual(IEditPart child, int index);

        protected abstract void RemoveChildVisual(IEditPart child);

        /// <summary>
        /// Moves an existing child (and its visual) to the given index.
        /// </summary>
        protected virtual void ReorderChild(IEditPart editpart, int index) {
            RemoveChildVisual(editpart);
            children.Remove(editpart);
            children.Insert(index, editpart);
            AddChildVisual(editpart, index);
        }

        /// <summary>
        /// Adds a child part at the given index, adds its visual, notifies it and activates it if
        /// this part is active.
        /// </summary>
        protected virtual void AddChild(IEditPart child, int index) {
            children.Insert(index, child);
            child.Parent = this;
            AddChildVisual(child, index);
            child.AddNotify();
            if (IsActive) {
                child.Activate();
            }
            if (ChildAdded != null) {
                ChildAdded(this, child, index);
            }
        }

        /// <summary>
        /// Removes a child part: deactivates it, lets it unregister and removes its visual.
        /// </summary>
        protected virtual void RemoveChild(IEditPart child) {
            int index = children.IndexOf(child);
            if (RemovingChild != null) {
                RemovingChild(this, child, index);
            }
            if (IsActive) {
                child.Deactivate();
            }
            child.RemoveNotify();
            RemoveChildVisual(child);
            child.Parent = null;
            children.Remove(child);
        }

        /// <summary>
        /// Creates the part of a model child through the viewer's edit part factory.
        /// </summary>
        protected virtual IEditPart CreateChild(object model) {
            return Viewer.EditPartFactory.CreateEditPart(this, model);
        }

        /// <inheritdoc />
        public virtual void Refresh() {
            RefreshVisuals();
            RefreshChildren();
        }

        protected virtual void RefreshVisuals() {
        }

        /// <summary>
        /// Brings the children in line with <see cref="ModelChildren"/>: keeps parts whose model is
        /// still there (moved to the model's position), makes parts for new models and removes the
        /// rest. Models the factory makes no part for are left out.
        /// </summary>
        protected virtual void RefreshChildren() {
            Dictionary<object, IEditPart> modelToPart = new Dictionary<object, IEditPart>();
            foreach (IEditPart child in children) {
                if (child.Model != null) {
                    modelToPart[child.Model] = child;
                }
            }

            int index = 0;
            foreach (object childModel in ModelChildren) {
                if (index < children.Count && Equals(children[index].Model, childModel)) {
                    index++;
                    continue;
                }
                IEditPart part;
                if (modelToPart.TryGetValue(childModel, out part)) {
                    ReorderChild(part, index);
                } else {
                    part = CreateChild(childModel);
                    if (part == null) {
                        continue;
                    }
                    AddChild(part, index);
                }
                index++;
            }

            while (children.Count > index) {
                RemoveChild(children[children.Count - 1]);
            }
        }

        /// <summary>
        /// Raises <see cref="SelectedStateChanged"/>; called when the selection state or the focus
        /// changes.
        /// </summary>
        protected virtual void OnSelectedStateChanged() {
            if (SelectedStateChanged != null) {
                SelectedStateChanged(this);
            }
        }

        /// <inheritdoc />
        public virtual void InstallEditPolicy(object role, IEditPolicy editPolicy) {
            // Installing null under a role removes the policy of that role.
            if (editPolicy == null) {
                RemoveEditPolicy(role);
                return;
            }
            int index = IndexOfRole(role);
            if (index >= 0) {
                if (IsActive) {
                    editPolicies[index].Value.Deactivate();
                }
                editPolicies[index] = new KeyValuePair<object, IEditPolicy>(role, editPolicy);
            } else {
                editPolicies.Add(new KeyValuePair<object, IEditPolicy>(role, editPolicy));
            }
            editPolicy.Host = this;
            if (IsActive) {
                editPolicy.Activate();
            }
        }

        /// <inheritdoc />
        public virtual IEditPolicy GetEditPolicy(object key) {
            int index = IndexOfRole(key);
            return index >= 0 ? editPolicies[index].Value : null;
        }

        /// <inheritdoc />
        public virtual void RemoveEditPolicy(object role) {
            int index = IndexOfRole(role);
            if (index < 0) {
                return;
            }
            if (IsActive) {
                editPolicies[index].Value.Deactivate();
            }
            editPolicies.RemoveAt(index);
        }

        private int IndexOfRole(object role) {
            return editPolicies.FindIndex(entry => Equals(entry.Key, role));
        }

        /// <inheritdoc />
        public virtual void ShowSourceFeedback(IRequest request) {
            if (!IsActive) {
                return;
            }
            foreach (IEditPolicy policy in EditPolicyEnumerable) {
                policy.ShowSourceFeedback(request);
            }
        }

        /// <inheritdoc />
        public virtual void EraseSourceFeedback(IRequest request) {
            if (!IsActive) {
                return;
            }
            foreach (IEditPolicy policy in EditPolicyEnumerable) {
                policy.EraseSourceFeedback(request);
            }
        }

        /// <inheritdoc />
        public virtual void ShowTargetFeedback(IRequest request) {
            if (!IsActive) {
                return;
            }
            foreach (IEditPolicy policy in EditPolicyEnumerable) {
                policy.ShowTargetFeedback(request);
            }
        }

        /// <inheritdoc />
        public virtual void EraseTargetFeedback(IRequest request) {
            if (!IsActive) {
                return;
            }
            foreach (IEditPolicy policy in EditPolicyEnumerable) {
                policy.EraseTargetFeedback(request);
            }
        }

        /// <summary>
        /// The policies' commands for the request, chained in policy order; null if none gives one.
        /// </summary>
        public virtual ICommand GetCommand(IRequest request) {
            ICommand command = null;
            foreach (IEditPolicy policy in EditPolicyEnumerable) {
                ICommand policyCommand = policy.GetCommand(request);
                if (policyCommand != null) {
                    command = command == null ? policyCommand : command.Chain(policyCommand);
                }
            }
            return command;
        }

        /// <inheritdoc />
        public abstract IDragTracker GetDragTracker(IRequest request);

        /// <inheritdoc />
        public virtual bool UnderstandsRequest(IRequest request) {
            foreach (IEditPolicy policy in EditPolicyEnumerable) {
                if (policy.UnderstandsRequest(request)) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The first target any policy names for the request, or null.
        /// </summary>
        public virtual IEditPart GetTargetEditPart(IRequest request) {
            foreach (IEditPolicy policy in EditPolicyEnumerable) {
                IEditPart target = policy.GetTargetEditPart(request);
                if (target != null) {
                    return target;
                }
            }
            return null;
        }

        /// <summary>
        /// Executes the command the policies give for the request, if it can be executed.
        /// </summary>
        public virtual void PerformRequest(IRequest request) {
            ICommand command = GetCommand(request);
            if (command != null && command.CanExecute()) {
                command.Execute();
            }
        }

        /// <inheritdoc />
        public virtual object GetService(Type serviceType) {
            return null;
        }
    }
}
