using System;
using System.Windows.Forms;
using Fenvero.RoSyVision.Etka.Controller;
using Fenvero.RoSyVision.WinForms.Editor;
using Fenvero.RoSyVision.WinForms.Editor.StatusBar;

using System.Reflection;

namespace Fenvero.RoSyVision.Etka.WinForms
{
	/// <summary>
	/// Statusbareintrag, der angewählte Texte anzeigt.
	/// </summary>
	[Obfuscation(Feature="renaming", ApplyToMembers=true)]
	public class SelectedTextProvider : StatusBarEntry
	{
		EtkaDocumentEditPart etkaDocument;
		
		/// <summary>
		/// Initialisiere eine neue Instanz von <see cref="SelectedTextProvider"/>
		/// </summary>
		/// <param name="editor">zugehörige RoSyControl</param>
		/// <param name="label">Container</param>
		public SelectedTextProvider(RoSyControl editor, ToolStripStatusLabel label) : base(editor, label)
		{}
						
		/// <summary>
		/// Registrierung: EtkaDocument-Events
		/// </summary>
		protected override void HookEditor()
		{
			Editor.RoSyEditor.ModelChanged+=OnDocumentChanged;
			// Called once by hand so a document already loaded before hooking gets its text events
			// subscribed at once.
			OnDocumentChanged(null, null);
		}
		
		/// <summary>
		/// Deregistrierung: EtkaDocument-Events
		/// </summary>
		protected override void UnhookEditor()
		{
			// The handlers on the current etkaDocument are dropped too.
			Editor.RoSyEditor.ModelChanged-=OnDocumentChanged;
			if (etkaDocument!=null)
			{
				etkaDocument.TextSelected-=OnTextSelected;
				etkaDocument.TextDoubleSelected-=OnTextDoubleSelected;
				etkaDocument.TextDeselected-=OnTextDeselected;
				etkaDocument=null;
			}
		}
		
		/// <summary>
		/// Initialisiere Statusbarentry-Text
		/// </summary>
		protected override void HookLabel()
		{
			DisplayText(null);
		}
		
		/// <summary>
		/// Handler: EtkaDocument hat sich geändert
		/// <para>
		/// Registrierung/Deregistrierung von Events angewählter Texte
		/// </para>
		/// </summary>
		/// <param name="source">Event-Quelle</param>
		/// <param name="args">Event-Argumente</param>
		protected void OnDocumentChanged(object source, EventArgs args)
		{			
			// Clears the old text first so a stale selection never shows against a new document.
			DisplayText(null);
			if (etkaDocument!=null)
			{
				// Deregistrierung:
				etkaDocument.TextSelected-=OnTextSelected;
				etkaDocument.TextDoubleSelected-=OnTextDoubleSelected;
				etkaDocument.TextDeselected-=OnTextDeselected;
				// Unsubscribe before replacing the reference, or the old document would keep
				// calling into this entry.
				etkaDocument=null;
			}
			
			var viewer=Editor.RoSyEditor.GraphicalViewer;			
			if (viewer == null)
				return;
						
			// Contents that are not an EtkaDocumentEditPart leave etkaDocument null, and no text
			// events are subscribed.
			etkaDocument=viewer.Contents as EtkaDocumentEditPart;
			if (etkaDocument != null)
			{
				// Registrierung:
				etkaDocument.TextSelected+=OnTextSelected;
				etkaDocument.TextDoubleSelected+=OnTextDoubleSelected;
				etkaDocument.TextDeselected+=OnTextDeselected;
			}			
		}
		
		/// <summary>
		/// Handler: Text wurde selektiert
		/// </summary>
		/// <param name="sender">Event-Quelle</param>
		/// <param name="e">Event-Argumente</param>
		void OnTextSelected(object sender, TextSelectedEventArgs e)
		{
			Text=e.Text;
		}
		
		/// <summary>
		/// Handler: Text wurde doppelt selektiert
		/// </summary>
		/// <param name="sender">Event-Quelle</param>
		/// <param name="e">Event-Argumente</param>
		void OnTextDoubleSelected(object sender, TextSelectedEventArgs e)
		{
			// Appends to the current text, e.g. "12" after a double selection of "12" becomes "12
			// (12++)".
			Text+=" ("+e.Text+"++)";
		}
		
		/// <summary>
		/// Handler: Text wurde deselektiert
		/// </summary>
		/// <param name="sender">Event-Quelle</param>
		/// <param name="e">Event-Argumente</param>
		void OnTextDeselected(object sender, TextSelectedEventArgs e)
		{
			// Replaces the whole text with a leading minus, e.g. "-12".
			Text="-"+e.Text;
		}
	}
}
