namespace Fenvero.RoSyVision.Etka.Controller.EditPolicies
{
	/// <summary>
	/// A query tooltip edit policy that gets the tooltip text of the figure from the document.
	/// </summary>
	public class QueryToolTipEditPolicy : ToolTipEditPolicy
	{
		protected override string getToolTipText()
		{
			// Returns null when the parent is not an EtkaDocumentEditPart, so then no tooltip text
			// is available.
			EtkaDocumentEditPart documentPart = Host.Parent as EtkaDocumentEditPart;
			if (documentPart != null)
			{
				return documentPart.getToolTip(HostFigure);
			}
			return null;
		}
	}
}
