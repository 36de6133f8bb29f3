using System.Reflection;
using System.Windows.Forms;

using Fenvero.RoSyVision.Core.Editor;
using Fenvero.RoSyVision.Core.Editor.Action;
using Fenvero.RoSyVision.Core.Runtime;

namespace Fenvero.RoSyVision.WinForms.Editor.Palette
{
  /// <summary>
  /// A ToolStripItem representing an action.
  /// </summary>
  [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
  public class ToolStripActionEntry : ToolStripEntry
  {
    #region fields

    private RetargetAction action;
    private readonly IEditor editor;

    #endregion
    #region constructor

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    /// <param name="toolStripItem">The associated tool strip item.</param>
    /// <param name="actionId">The action that is passed to the retarget action.</param>
    /// <param name="editor">The editor whose action service shall be inspected.</param>
    public ToolStripActionEntry(ToolStripItem toolStripItem, string actionId, IEditor editor)
      : base(toolStripItem)
    {
      this.editor = editor;
      Action = new RetargetAction(actionId);
    }

    #endregion
    #region properties

    /// <summary>
    /// Gets/sets the associated retarget action.
    /// </summary>
    public RetargetAction Action
    {
      get { return action; }
      set
      {
        // Handlers are removed from the old action before the new one is attached, so that
        // replacing or clearing the action never leaves double subscriptions.
        if (action != null)
        {
          action.EnabledChanged -= action_EnabledChanged;
          editor.EditorCreated -= action.EditorCreated;
        }

        action = value;

        if (action != null)
        {
          action.EnabledChanged += action_EnabledChanged;
          // Lets the action find its target once the editor has been created.
          editor.EditorCreated += action.EditorCreated;
        }
      }
    }

    #endregion
    #region event handlers

    /// <summary>
    /// Called when the associated ToolStripItem is clicked.
    /// Runs the associated action.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="e">The event arguments.</param>
    protected override void OnToolStripItemClick(object sender, System.EventArgs e)
    {
      // Throws if Action has been set to null, for example after Dispose.
      Action.Run();
    }

    /// <summary>
    /// Called when the EnabledChanged event is raised by the attached RetargetAction.
    /// </summary>
    /// <param name="eventArgs">The RetargetAction.</param>
    protected virtual void action_EnabledChanged(PropertyChangeEventArgs<bool> eventArgs)
    {
      ToolStripItem.Enabled = eventArgs.NewValue;
    }

    #endregion
    #region disposing

    /// <summary>
    /// Releases the resources used by this instance.
    /// </summary>
    /// <param name="disposing">If true, managed resources are released, too.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
        Action = null;

      base.Dispose(disposing);
    }

    #endregion
  }
}
