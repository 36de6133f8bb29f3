using System;
using System.Reflection;
using System.Windows.Forms;

namespace Fenvero.RoSyVision.WinForms.Editor.StatusBar
{
  /// <summary>
  /// A status bar label fed from an editor. Subclasses hook the editor and the label when
  /// created and unhook them when disposed.
  /// </summary>
  [Obfuscation(Feature = "renaming", ApplyToMembers = false)]
  public abstract class StatusBarEntry : IDisposable
  {
    private readonly RoSyControl editor;
    private readonly ToolStripStatusLabel label;

    #region constructor

    protected StatusBarEntry(RoSyControl editor, ToolStripStatusLabel label)
    {
      this.editor = editor;
      this.label = label;
      HookEditor();
      HookLabel();
    }

    #endregion
    #region properties

    /// <summary>
    /// The editor this entry reports on.
    /// </summary>
    public RoSyControl Editor
    {
      get { return editor; }
    }

    /// <summary>
    /// The text the label shows; setting it displays the new text.
    /// </summary>
    public virtual string Text
    {
      get { return label.Text; }
      set { DisplayText(value); }
    }

    #endregion
    #region hook/unhook

    protected abstract void HookEditor();

    protected abstract void UnhookEditor();

    protected virtual void HookLabel()
    {
    }

    protected virtual void UnhookLabel()
    {
    }

    /// <summary>
    /// Unhooks the label and the editor.
    /// </summary>
    public void Dispose()
    {
      UnhookLabel();
      UnhookEditor();
    }

    #endregion

    /// <summary>
    /// Shows the text in the label.
    /// </summary>
    protected virtual void DisplayText(string text)
    {
      label.Text = text;
    }
  }
}
