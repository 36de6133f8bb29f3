using System;
using System.Collections.Generic;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Controller.EditPolicies;
using Fenvero.RoSyVision.Core.Controller.Requests;
using Fenvero.RoSyVision.Core.Editor;
using Fenvero.RoSyVision.Etka.Controller.Requests;
using Fenvero.RoSyVision.Etka.Model;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Text;
using Fenvero.Util;

namespace Fenvero.RoSyVision.Etka.Controller.EditPolicies
{
	/// <summary>
	/// This edit policy selects the host and any dependent nodes.
	/// The host and any dependent nodes report all events
	/// to the diagram.
	/// 
	/// The host reports mouse and non-mouse events whether or not the
	/// host is selected.
	/// 
	/// If a dependent node is selected, the diagram will select
	/// the host.
	/// </summary>
	public class DependentSelectionEditPolicy : SelectionEditPolicy
	{
		#region SelectionEditPolicy Overrides


		/// <summary>
		/// Dependent elements are selected or deselected only when this host moves to or from the
		/// not-selected state.
		/// </summary>
		protected override EditPartSelectionState SelectionState
		{
			get
			{
				return base.SelectionState;
			}
			set
			{
				EditPartSelectionState oldValue = SelectionState;

				base.SelectionState = value;

				// Setting the same value returns early, so dependents are not selected again.
				if (oldValue == SelectionState)
				{
					return;
				}

				// Switching between Selected and SelectedPrimary is still a selected state, so
				// dependents are left alone.
				if ((oldValue == EditPartSelectionState.Selected && value == EditPartSelectionState.SelectedPrimary)
					|| (oldValue == EditPartSelectionState.SelectedPrimary && value == EditPartSelectionState.Selected))
				{
					return;
				}

				if (SelectionState == EditPartSelectionState.SelectedPrimary)
				{
					SelectDependentElements();
				}
				else if (SelectionState == EditPartSelectionState.None)
				{
					DeselectDependentElements();
				}
			}
		}
		#endregion

		#region Services


		protected IEditPartViewer Viewer
		{
			get { return Host.Viewer; }
		}


		#endregion

		/// <summary>
		/// A host whose model is not an IElement gives an empty list, so the lookup that follows
		/// has nothing to start from.
		/// </summary>
		protected IList<IElement> HostElementAsList
		{
			get
			{
				IElement model = Host.Model as IElement;
				if (model == null)
				{
					return CollectionsUtil.EmptyList<IElement>();
				}
				return CollectionsUtil.SingletonList<IElement>(model);
			}
		}

		/// <summary>
		/// Helper method, returns only the <see cref="IEditPart"/>s
		/// that should be informed about user requests.
		/// </summary>
		/// <returns>IEditParts that are enabled for selction.</returns>
		/// <remarks>
		/// Note, that <see cref="GetDependentEditParts()"/> cannot be used
		/// as origin set for auto-batch-selection, since it includes
		/// elements that are no longer visible.
		/// </remarks>
		public IList<IEditPart> GetDependentEditParts()
		{
			return GetDependentEditParts(true, false);
		}

		public IList<IEditPart> GetDependentEditParts(bool onlySelectable, bool onlyIdentText)
		{
			string mainText;
			return GetDependentEditParts(out mainText, onlySelectable, onlyIdentText);
		}
		
		#region Getting Dependent elements


		/// <summary>
		/// Gets the <see cref="IEditPart"/>s that are enabled for dependent selection.
		/// </summary>
		protected IList<IEditPart> GetDependentEditParts(out string mainText, bool onlySelectable = true, bool onlyIdentText = false)
		{
			return GetDependentEditParts(HostElementAsList, out mainText, onlySelectable, onlyIdentText);
		}

		/// <summary>
		/// Gets the <see cref="IEditPart"/>s that are enabled for dependent selection.
		/// The list includes the host of this policy.
		/// </summary>
		protected IList<IEditPart> GetDependentEditParts(IList<IElement> elements, out string mainText, bool onlySelectable = true, bool onlyIdentText = false)
		{
			IList<IElement> elementsList = GetDependentElements(elements, out mainText, onlyIdentText);
			// The host always comes first, even when it is not selectable. Dependents skip null
			// entries and the starting elements, and include only elements that have a registered
			// edit part.
			IList<IEditPart> parts = new List<IEditPart>(elementsList.Count + 1);
			parts.Add(Host);
			foreach (IElement element in elementsList)
			{
				if (element == null || elements.Contains(element))
				{
					continue;
				}

				IEditPart part = null;
				Viewer.EditPartRegistry.TryGetValue(element, out part);
				if (part != null)
				{
					if (!onlySelectable || part.IsSelectable)
					{
						parts.Add(part);
					}
				}
			}

			return parts;
		}

		/// <summary>
		/// Gets the <see cref="IElement"/>s that are enabled for dependent selection.
		/// </summary>
		protected IList<IElement> GetDependentElements(out string mainText, bool onlyIdentText = false)
		{
			return GetDependentElements(HostElementAsList, out mainText, onlyIdentText);
		}

		protected IList<IElement> GetDependentElements(IList<IElement> elements, out string mainText, bool onlyIdentText)
		{
			return EtkaModel.Instance.GetDependentElements(elements, out mainText, onlyIdentText);
		}
		#endregion

		
		#region Selection Methods


		/// <summary>
		/// When the host and any dependent elements are selected, it
		/// propagates our selection to those dependent <see cref="IEditPart"/>.
		/// </summary>
		protected virtual void SelectDependentElements()
		{
			string mainText;
			IList<IEditPart> parts = GetDependentEditParts(out mainText);
			if (CollectionsUtil.IsEmpty(parts))
			{
				return;
			}

			foreach (IEditPart part in parts)
			{
				// Each part is appended to the existing selection, not set as a new one. Appending
				// the host again goes back through this setter and stops at the same-state check.
				Viewer.SelectionProvider.AppendSelection(part, false);
			}
			RevealEditParts(parts);

			EtkaDocumentEditPart documentPart = Host.Parent as EtkaDocumentEditPart;
			if (documentPart != null)
			{
				documentPart.OnTextSelected(Host, mainText);
			}
		}

		/// <summary>
		/// When the host is deselected, deselect any dependent elements.
		/// This will start a deselection request for each dependent element
		/// to deselect recursively throughout the document.
		/// </summary>
		protected virtual void DeselectDependentElements()
		{
			string mainText;
			// The same parts as SelectDependentElements selected are deselected.
			IList<IEditPart> parts = GetDependentEditParts(out mainText);
			if (CollectionsUtil.IsEmpty(parts))
			{
				return;
			}

			foreach (IEditPart part in parts)
			{
				Viewer.SelectionProvider.Deselect(part);
			}

			EtkaDocumentEditPart documentPart = Host.Parent as EtkaDocumentEditPart;
			if (documentPart != null)
			{
				documentPart.OnTextDeselected(Host, mainText);
			}
		}
		#endregion;
		#region Private Stuf


		/// <summary>
		/// Reveal the root <see cref="IEditPart"/>s of the
		/// given <paramref name="editParts"/>.
		/// <para>
		/// Also remove any <see cref="IEditPart"/>s that cannot be scrolled to
		/// (provide a tool-tip for those objects instead).
		/// </para>
		/// </summary>
		/// <param name="editParts"></param>
		protected void RevealEditParts(IList<IEditPart> editParts)
		{
			// RemoveAll acts on the list returned by ToList, and that list is passed to Reveal.
			List<IEditPart> revealed = CollectionsUtil.ToList(editParts);
			revealed.RemoveAll((editPart) => DoNotRevealEditPart(editPart));

			Viewer.Reveal(revealed);
		}

		private static bool DoNotRevealEditPart(IEditPart editPart)
		{
			return editPart.Model is ITextLine;
		}
		#endregion;
		#region DependentSelectionEditPolicy Overrides


		/// <remarks>
		/// We must be very specific about the requests we handle
		/// because we may create unresolvable scenarios such as selection
		/// loops.
		/// </remarks>
		public override bool UnderstandsRequest(IRequest request)
		{
			// Only these request types are passed on to dependents; widening the set can cause
			// selection loops.
			return "selection".Equals(request.Type)
				|| "highlight".Equals(request.Type)
				|| "set color".Equals(request.Type)
				|| "set selection color".Equals(request.Type)
				|| "set hover color".Equals(request.Type)
				|| "selectable".Equals(request.Type)
				;
		}

		/// <summary>
		/// Used by both ShowTargetFeedback() and EraseTargetFeedback()
		/// methods to determines which policies will receive the notifications.
		/// </summary>
		protected IList<IEditPart> GetDependentEditParts(IRequest request)
		{
			// Appearance and selectability changes reach the identifying texts, including ones
			// that cannot be selected. Selection and highlight reach only the parts that can be
			// selected.
			if ("set color".Equals(request.Type)
				|| "set selection color".Equals(request.Type)
				|| "set hover color".Equals(request.Type)
				|| "selectable".Equals(request.Type))
			{
				return GetDependentEditParts(false, true);
			}
			else
			{
				return GetDependentEditParts(true, false);
			}
		}

		/// <summary>
		/// Begins requesting highlight/hover or selection feedback from the host
		/// or other request from the <see cref="IEditPart"/>'s
		/// <see cref="EditPolicy"/>s.
		/// </summary>
		/// <param name="request">The request that indicates what feedback should be shown.</param>
		/// <remarks>
		/// This method will propagate the <paramref name="request"/>
		/// to any dependent <see cref="IEditPart"/> editpolicies.
		/// </remarks>
		public override void ShowTargetFeedback(IRequest request)
		{
			if (!UnderstandsRequest(request))
			{
				return;
			}

			// The request is wrapped so that receiving policies unwrap it and do not pass it on
			// again.
			InformDependentRequest dependentRequest = new InformDependentRequest(request);
			foreach (IEditPart part in GetDependentEditParts(request))
			{
				part.ShowTargetFeedback(dependentRequest);
			}
		}

		/// <summary>
		/// Performs the request. This method will propagate the request to any
		/// model elements that also have an interest in the textual content
		/// of the model.
		/// </summary>
		/// <param name="request"></param>
		/// <remarks>
		/// This method will propagate <paramref name="request"/>
		/// to any other <see cref="EditPolicy"/> components as well.
		/// </remarks>
		public override void EraseTargetFeedback(IRequest request)
		{
			if (!UnderstandsRequest(request))
			{
				return;
			}

			InformDependentRequest dependentRequest = new InformDependentRequest(request);
			foreach (IEditPart part in GetDependentEditParts(request))
			{
				part.EraseTargetFeedback(dependentRequest);
			}		
		}

		/// <summary>
		/// Performs the double-select request. This method will propagate the request to any
		/// model elements that also have an interest in the textual content
		/// of the model.
		/// </summary>
		/// <param name="request"></param>
		/// <remarks>
		/// This method will propagate <paramref name="request"/>
		/// to any other <see cref="EditPolicy"/> components as well.
		/// </remarks>
		public void PerformDoubleSelect(IRequest request)
		{
			string mainText;
			IList<IElement> elements = GetDependentElements(out mainText);
			// When there are no dependent elements the document is not told.
			if (CollectionsUtil.IsEmpty(elements))
			{
				return;
			}

			EtkaDocumentEditPart documentPart = Host.Parent as EtkaDocumentEditPart;
			if (documentPart != null)
			{
				documentPart.OnTextDoubleSelected(Host, mainText);
			}
			
		}
		#endregion
	}
}
