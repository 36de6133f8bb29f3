using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.View;
using Fenvero.Util;

namespace Fenvero.RoSyVision.Core.Editor {
	/// <summary>
	/// The Abstract EditPartViewer, implementing most of the functionality of the EditPartViewer.
	/// </summary>
	public abstract class AbstractEditPartViewer : IEditPartViewer {
		/// <summary> selection model </summary>
		IEditPartSelectionProvider selectionModel;
		/// <summary> the root edit part </summary>
		IRootEditPart rootEditPart;
		/// <summary> the edit part factory </summary>
		IEditPartFactory editPartFactory;
		/// <summary> the edit domain for these viewers </summary>
		EditDomain editDomain;
		/// <summary> the target control </summary>
		Control control;
		/// <summary> arbitrary properties </summary>
		IDictionary<string, object> properties;

		/// <summary>
		/// Creates a new AbstractEditPartViewer
		/// </summary>
		public AbstractEditPartViewer() {
			// Built before Init, so overrides of Init can already use the selection model.
			selectionModel = new SelectionManager(this);
			Init();
		}
		/// <summary>
		/// Intialises any defaults and creates services.
		/// </summary>
		protected virtual void Init() {
		}

		/// <inheritdoc />
		public virtual IEditPart Contents {
			get { return rootEditPart != null ? rootEditPart.Contents : null; }
			// Throws when no root edit part has been set; the getter instead returns null.
			set { rootEditPart.Contents = value; }
		}

		/// <inheritdoc />
		public virtual Control Control {
			get { return control; }
			set {
				if (control != null) {
					UnhookControl();
				}
				control = value;
				if (control != null) {
					HookControl();
				}
			}
		}

		/// <inheritdoc />
		public virtual EditDomain EditDomain {
			get { return editDomain; }
			set { editDomain = value; }
		}

		/// <inheritdoc />
		public virtual IEditPartFactory EditPartFactory {
			get { return editPartFactory; }
			set { editPartFactory = value; }
		}

		IDictionary<object, IEditPart> editPartRegistry = new Dictionary<object, IEditPart>();

		/// <inheritdoc />
		public virtual IDictionary<Object, IEditPart> EditPartRegistry {
			get { return editPartRegistry; }
		}

		/// <inheritdoc />
		public virtual IRootEditPart RootEditPart {
			get { return rootEditPart; }
			set {
				if (rootEditPart != null) {
					if (rootEditPart.IsActive) {
						rootEditPart.Deactivate();
					}
					// The old root is detached from this viewer before the new one is attached,
					// and deactivated only if it was active.
					rootEditPart.Viewer = null;
				}
				rootEditPart = value;
				// A null value throws here, after the old root has already been released.
				rootEditPart.Viewer = this;
				// With no control yet, activation waits until HookControl runs when a control is
				// assigned.
				if (Control != null) {
					// if we were already hooked up to an edit part,
					// re-activate using the new root ep  
					rootEditPart.Activate();
				}
			}
		}

		/// <inheritdoc />
		public virtual IEditPartSelectionProvider SelectionProvider {
			get { return selectionModel; }
			set { selectionModel = value; }
		}


		IDictionary<IFigure, IEditPart> visualPartMap = new Dictionary<IFigure, IEditPart>();

		/// <inheritdoc />
		public virtual IDictionary<IFigure, IEditPart> VisualPartMap {
			get { return visualPartMap; }
		}

		/// <inheritdoc />
		public virtual bool RouteEventsToEditDomain {
			// Setting this has no effect in this class.
			set {}
		}

		#region CurrentSelection Stuffs

		/// <inheritdoc />
		public virtual IEditPart Focus {
			// Falls back from the selection focus to the contents and then to the root, so it is
			// null only when all three are.
			get {
				if (selectionModel.Focus != null) {
					return selectionModel.Focus;
				}
				if (Contents != null) {
					return Contents;
				}
				return RootEditPart;
			}
			set {
				selectionModel.Focus = value;
			}
		}

		#endregion

		/// <inheritdoc />
		public virtual IEditPart FindObjectAt(PointF location) {
			// An empty exclusion set means no figure is skipped during the search.
			return FindObjectAtExcluding(location, CollectionsUtil.EmptyList<IFigure>());
		}

		/// <inheritdoc />
		public virtual IEditPart FindObjectAt(PointF location, Predicate<IEditPart> conditional) {
			return FindObjectAtExcluding(location, CollectionsUtil.EmptyList<IFigure>(), conditional);
		}

		/// <inheritdoc />
		public virtual IEditPart FindObjectAtExcluding(PointF location, ICollection<IFigure> exclusionSet) {
			return FindObjectAtExcluding(location, exclusionSet, null);
		}

		/// <inheritdoc />
		public abstract IEditPart FindObjectAtExcluding(PointF location, ICollection<IFigure> exclusionSet, Predicate<IEditPart> conditional);

		/// <inheritdoc />
		public virtual void Flush() {}

		/// <inheritdoc />
		public virtual void Reveal(IEditPart editPart) {
			Reveal(CollectionsUtil.SingletonList(editPart));
		}

		/// <inheritdoc />
		public virtual void Reveal(ICollection<IEditPart> editPart) {
		}

		/// <summary>
		/// Creates contents for the editpart factory and sets its contents as the specified object.
		/// </summary>
		/// <param name="contents">the contents of this viewer</param>
		public virtual void SetContents(Object contents) {
			// The factory is called with a null parent, and must be set before this is used.
			Contents = EditPartFactory.CreateEditPart(null, contents);
		}

		#region hook and unhook control

		/// <summary>
		/// Deactives the root edit part.
		/// </summary>
		protected virtual void UnhookControl() {
			if (RootEditPart != null) {
				RootEditPart.Deactivate();
			}
		}

		/// <summary>
		/// Activates the root edit part.
		/// </summary>
		protected virtual void HookControl() {
			if (RootEditPart != null) {
				RootEditPart.Activate();
			}
		}

		#endregion

		#region IBaseEditpart Members

		/// <inheritdoc />
		public virtual void SetCursor(Cursor cursor) {
			if (Control == null) {
				return;
			}
			Control.Cursor = cursor;
		}

		/// <inheritdoc />
		public object GetProperty(string key) {
			object val = null;
			// The dictionary is created on the first SetProperty, so reads before that return
			// null.
			if (properties != null && properties.TryGetValue(key, out val)) {
				return val;
			}
			return null;
		}

		/// <inheritdoc />
		public void SetProperty(string propertyName, object value) {
			if (properties == null) {
				properties = new Dictionary<string, object>();
			}
			// Storing null removes the key, so GetProperty cannot tell a null value from a missing
			// one.
			if (value == null) {
				properties.Remove(propertyName);
			}else {
				properties[propertyName] = value;
			}
		}

		#endregion
	}
}
