using System;
using System.Windows.Forms;
using System.Reflection;

using Fenvero.RoSyVision.Core.Editor;
using Fenvero.RoSyVision.Core.Editor.Palette;

namespace Fenvero.RoSyVision.WinForms.Editor.Palette
{
  /// <summary>
  /// A palette tool entry that is represented by a tool strip item.
  /// </summary>
  [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
  public class ToolStripToolEntry : ToolStripEntry, IToolEntry
  {
    #region fields

    private Type toolClass;

    #endregion
    #region constructor

    /// <summary>
    /// Creates a new instance of this class.
    /// </summary>
    /// <param name="toolStripItem">The tool strip item that represents this entry.</param>
    /// <param name="toolClass">The tool class that is instantiated when the user selects this item.</param>
    public ToolStripToolEntry(ToolStripButton toolStripItem, Type toolClass)
      : base(toolStripItem)
    {
      ToolClass = toolClass;
    }

    #endregion
    #region IToolEntry implementation

    /// <summary>
    /// Gets/sets the tool class that is instantiated when the user selects this item.
    /// </summary>
    public Type ToolClass
    {
      get { return toolClass; }
      set { toolClass = value; }
    }

    /// <summary>
    /// Gets the associated tool strip button.
    /// </summary>
    public ToolStripButton ToolStripButton { get { return ToolStripItem as ToolStripButton; } }

    /// <summary>
    /// Called when the associated tool strip item is clicked. Activates the tool.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="e">The event arguments.</param>
    protected override void OnToolStripItemClick(object sender, EventArgs e)
    {
      // Makes the palette select this entry; the tool instance itself comes from CreateTool.
      Palette.ActiveTool = this;
    }

    /// <summary>
    /// Gets/sets whether this item is currently selected.
    /// </summary>
    public bool Selected
    {
      get { return ToolStripButton.Checked; }
      set { ToolStripButton.Checked = value; }
    }

    /// <summary>
    /// Creates a tool according to the configured tool class.
    /// Returns null on error.
    /// </summary>
    /// <returns></returns>
    public ITool CreateTool()
    {
      if (toolClass == null)
        return null;

      ITool tool = null;
      try
      {
        // Requires a public parameterless constructor and an ITool type; any failure yields null
        // instead of an exception.
        tool = (ITool)Activator.CreateInstance(toolClass);
      }
      catch (Exception)
      {
        return null;
      }

      return tool;
    }

    #endregion
  }
}
