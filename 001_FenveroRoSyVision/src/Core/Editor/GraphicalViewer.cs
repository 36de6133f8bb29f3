using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.View;

namespace Fenvero.RoSyVision.Core.Editor {
	/// <summary>
	/// A viewer specifically for supporting graphical editing of edit parts.
	/// Contains a LightweightSystem that manages the drawing of the contents.
	/// </summary>
	public class GraphicalViewer : AbstractEditPartViewer {

		/// <summary> lightweight system </summary>
		readonly LightweightSystem lws;

		/// <summary> root figure </summary>
		IFigure rootFigure;

		/// <summary>
		/// Creates a new GraphicalViewer;
		/// </summary>
		public GraphicalViewer() {
			// Called from the constructor, so an override of CreateLightweightSystem runs before
			// the subclass fields are initialised.
			lws = CreateLightweightSystem();
		}

		/// <summary>
		/// Sets the root IFigure for this viewer. This method should only
		/// be called by an analogous method on a IRootEditPart.
		/// </summary>
		/// <value></value>
		protected virtual IFigure RootFigure {
			get { return rootFigure; }
			set {
				rootFigure = value;
				LightweightSystem.Contents = rootFigure;
			}
		}

		/// <summary>
		/// Gets reference to the LightweightSystem contained by this GraphicalViewer.
		/// </summary>
		/// <returns>the LightweightSystem</returns>
		protected virtual LightweightSystem LightweightSystem {
			get { return lws; }
		}

		/// <inheritdoc />
		public override EditDomain EditDomain {
			get { return base.EditDomain; }
			set {
				base.EditDomain = value;
				// hook up an input handler
				LightweightSystem.EventDispatcher = CreateEventDispatcher(value);
				SetProperty("EventDispatcher", LightweightSystem.EventDispatcher);
			}
		}

		/// <summary>
		/// Returns a new instance of LightweightSystem.
		/// </summary>
		protected virtual LightweightSystem CreateLightweightSystem() {
			return new LightweightSystem();
		}

		/// <inheritdoc />
		public override void Flush() {
			LightweightSystem.UpdateManager.PerformUpdate();
		}

		/// <inheritdoc />
		public override IRootEditPart RootEditPart {
			get { return base.RootEditPart; }
			set {
				base.RootEditPart = value;
				IGraphicalEditPart graphEditPart = value as IGraphicalEditPart;
				if (graphEditPart != null) {
					// Only graphical roots supply a figure; otherwise the previous root figure
					// stays installed.
					RootFigure = graphEditPart.Figure;
				}
			}
		}

		/// <summary>
		/// Ensures the LightweightSystem has the right control and calls super.
		/// </summary>
		protected override void HookControl() {
			// The root is activated before the lightweight system gets the control, and focus
			// handlers are attached afterwards.
			base.HookControl();
			LightweightSystem.Control = Control;

			Control.GotFocus += HandleGotFocus;
			Control.LostFocus += HandleLostFocus;
		}

		/// <inheritdoc />
		protected override void UnhookControl() {
			// Handlers are removed first, while Control still refers to the control that was
			// hooked.
			Control.GotFocus-=HandleGotFocus;
			Control.LostFocus-=HandleLostFocus;
			
			
			base.UnhookControl();
		}
		private void HandleGotFocus(object sender, EventArgs e) {
			if (Focus != null) {
				// Focus falls back to contents or root, so the focus flag lands on them when
				// nothing is selected.
				Focus.HasFocus = true;
			}			
		}
		private void HandleLostFocus(object sender, EventArgs e) {
			if (Focus != null) {
				Focus.HasFocus = false;
			}
		}

		/// <summary>
		/// Returns a new dispatcher for events.
		/// </summary>
		/// <param name="domain">domain The edit domain.</param>
		protected DomainEventDispatcher CreateEventDispatcher(EditDomain domain) {
			return new DomainEventDispatcher(domain, this);
		}

		/// <inheritdoc />
		public override IEditPart FindObjectAtExcluding(PointF location, ICollection<IFigure> exclusionSet, Predicate<IEditPart> conditional) {
			IGraphicalEditPart editPart = Contents as IGraphicalEditPart;
			if (editPart == null) {
				return null;
			}
			return editPart.FindEditPartAtExcluding(location, exclusionSet, conditional);
		}

		/// <inheritdoc />
		public override void Reveal(ICollection<IEditPart> editParts) {
			if (editParts == null || editParts.Count == 0) {
				return;
			}
			bool revealed = false;
			foreach (IEditPart editPart in editParts) {
				// Walks every ancestor, so each scrolling ancestor exposes the whole collection,
				// not only the nearest one.
				for (IEditPart ep = editPart.Parent; ep != null; ep = ep.Parent) {
					//The edit part might not have the helper if it does
					//not support scrolling.
					IExposeHelper helper = ep.GetService(typeof (IExposeHelper)) as IExposeHelper;
					if (helper != null) {
						helper.ExposeDescendant(editParts);
						revealed = true;
					}
				}
				// Stops after the first part that found any helper; later parts are tried only
				// when none was found.
				if (revealed) {
					return;
				}
			}
		}
	}
}
