using System.Windows.Forms;
using System.Drawing;

using Fenvero.RoSyVision.Core.Editor;
using Fenvero.RoSyVision.Core.Controller;
using Fenvero.RoSyVision.Core.View;
using System.Reflection;

namespace Fenvero.RoSyVision.WinForms.Editor.StatusBar
{
  /// <summary>
  /// This class manages the display of a position in a status bar.
  /// </summary>
  [Obfuscation(Feature = "renaming", ApplyToMembers = false)]
  public class PositionProvider : StatusBarEntry
  {
    #region constructor

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    /// <param name="editor">The associated RoSyVision editor.</param>
    /// <param name="label">The associated status bar label.</param>
    public PositionProvider(RoSyControl editor, ToolStripStatusLabel label)
      : base(editor, label)
    {
    }

    #endregion
    #region hook/unhook

    /// <summary>
    /// Called when Editor is set. Use this method to hook editor events.
    /// </summary>
    protected override void HookEditor()
    {
      // Shows the position on each mouse move over the editor.
      Editor.MouseMove += OnMouseMove;
    }

    /// <summary>
    /// Called when Editor is unset. Use this method to unhook editor events.
    /// </summary>
    protected override void UnhookEditor()
    {
      Editor.MouseMove -= OnMouseMove;
    }

    /// <summary>
    /// Called when Label is set. Use this method to hook label related events.
    /// </summary>
    protected override void HookLabel()
    {
      // Null makes the label show the unknown-position text until the first mouse move.
      DisplayPosition(null);
    }

    /// <summary>
    /// Called when Label is unset. Use this method to unhook label related events.
    /// </summary>
    protected override void UnhookLabel()
    {
      DisplayPosition(null);
    }

    #endregion
    #region control handling

    private void OnMouseMove(object sender, MouseEventArgs e)
    {
      DisplayPosition(e.Location);
    }

    #endregion
    #region position handling

    /// <summary>
    /// Converts a screen position into a position relative to the root figure.
    /// </summary>
    /// <param name="screenPosition">The position, specified in screen coordinates.</param>
    /// <returns>The position relative to the root figure.</returns>
    public PointF? GetRelativePosition(PointF screenPosition)
    {
      // Returns null at any point in the chain where no editor, viewer or graphical root exists,
      // which is then displayed as an unknown position.
      if (Editor == null)
        return null;
      
      IEditPartViewer graphicalViewer = Editor.RoSyEditor.GraphicalViewer;
      if (graphicalViewer == null)
        return null;
      
      IGraphicalEditPart rootEditPart = graphicalViewer.Contents as IGraphicalEditPart;
      if (rootEditPart == null)
        return null;
      
      IFigure rootFigure = rootEditPart.Figure;
      // A zero-size rectangle is used to translate a single point through the figure's transforms.
      return rootFigure.TranslateFromParent(
        rootFigure.TranslateToRelative(new RectangleF(screenPosition, SizeF.Empty)))
        .Location;
    }

    /// <summary>
    /// Returns the position of the cursor relative to the root figure.
    /// </summary>
    public string GetText(PointF? position)
    {
      string strX, strY;
      if (position == null)
      {
        strX = EditorResources.PositionProvider_UnknownPosition;
        strY = strX;
      }
      else
      {
        strX = position.Value.X.ToString(EditorResources.PositionProvider_PositionFormat);
        strY = position.Value.Y.ToString(EditorResources.PositionProvider_PositionFormat);
      }

      return string.Format(EditorResources.PositionProvider_LabelTemplate, strX, strY);
    }

    /// <summary>
    /// Displays the specified position in the status bar.
    /// </summary>
    /// <param name="position">The position to display.</param>
    protected void DisplayPosition(PointF? position)
    {
      // Skips the translation entirely when there is no position.
      PointF? relativePosition = position == null? null : GetRelativePosition(position.Value);
      string text = GetText(relativePosition);
      DisplayText(text);
    }

    #endregion
  }
}
