using System.Reflection;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Etka.Controller;
using Fenvero.RoSyVision.Etka.Editor;
using Fenvero.RoSyVision.Etka.Vellelix;
using Fenvero.RoSyVision.Vellelix;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.WinForms.Editor;
using Fenvero.RoSyVision.WinForms.Editor.StatusBar;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Etka.WinForms
{
	/// <summary>
	/// Erweiterung für den RosyEditor
	/// </summary>
	[Obfuscation(Feature="renaming", ApplyToMembers=true)]
	public class EtkaRoSyEditor : RoSyEditor
	{		
		/// <summary>
		/// Erzeuge eine EtkaVellelixFileFactory
		/// </summary>
		/// <returns>neue Factory für Etka</returns>
		protected override VellelixFileFactory CreateVellelixFileFactory()
		{
			// Every drawing file this editor opens goes through this factory, so ZGD containers
			// yield EtkaZgdFile and their inner files EtkaVellelixFile.
			return new EtkaVellelixFileFactory();
		}

		/// <summary>
		/// Erzeuge eine EtkaEditPartFactory
		/// </summary>
		/// <returns>neue Factory</returns>
		protected override IEditPartFactory CreateEditPartFactory()
		{
			// Edit parts for the Etka model come from this factory, which is where area and
			// component parts get their selection policies.
			return new EtkaEditPartFactory();
		}

		/// <summary>
		/// Initialisiere nach der Erzeugung des grafischen Viewers
		/// </summary>
		protected override void InitializeGraphicalViewer()
		{
			// The viewer keeps its selection in an EtkaSelectionManager, so a selection can be
			// fixed (EtkaDocumentEditPart.AppendFixedTextSelection).
			GraphicalViewer.SelectionProvider = new EtkaSelectionManager(GraphicalViewer);
			base.InitializeGraphicalViewer();
		}
	}
}
