using System.Reflection;
using System.Windows.Forms;

using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.Editor;
using Fenvero.RoSyVision.Core.Editor.Tools;
using Fenvero.RoSyVision.Core.Model;

namespace Fenvero.RoSyVision.Etka.Editor.Tools
{
	/// <summary>
	/// Etka-PanningZoomTool
	/// <para>
	/// Bestimmen von Editparts, auf die gezoomt werden kann.
	/// </para>
	/// </summary>
	[Obfuscation(Feature="renaming", ApplyToMembers=false)]
	public class EtkaPanningZoomTool : PanningZoomTool
	{
		/// <summary>
		/// Mausknopf gedrückt
		/// </summary>
		/// <param name="button">gedrückt Taste</param>
		/// <returns>Verarbeitet?</returns>
		protected override bool OnButtonDown(MouseButtons button)
		{
			// Nur ausführen, wenn eine original Etka-Edirtpart vorliegt (z.B. keine Segmente/Lanes).
			return base.OnButtonDown(button) && TargetEditPart!=null;
		}
		
		/// <summary>
		/// Mausknopf losgelassen
		/// </summary>
		/// <param name="button">losgelassene Taste</param>
		/// <returns>Verarbeitet?</returns>
		protected override bool OnButtonUp(MouseButtons button)
		{
			// Nur ausführen, wenn eine original Etka-Edirtpart vorliegt (z.B. keine Segmente/Lanes).
			return base.OnButtonUp(button) && TargetEditPart!=null;
		}
		
		/// <summary>
		/// Doppelclick
		/// </summary>
		/// <param name="button">Taste</param>
		/// <returns>Verarbeitet?</returns>
		protected override bool OnDoubleClick(MouseButtons button)
		{
			// Nur ausführen, wenn eine original Etka-Edirtpart vorliegt (z.B. keine Segmente/Lanes).
			return base.OnDoubleClick(button) && TargetEditPart!=null;
		}
		
		/// <summary>
		/// Mausmove
		/// </summary>
		/// <returns>Verarbeitet?</returns>
		protected override bool OnMove()
		{
			// Nur ausführen, wenn eine original Etka-Edirtpart vorliegt (z.B. keine Segmente/Lanes).
			return base.OnMove() && TargetEditPart!=null;
		}			
	}
}
