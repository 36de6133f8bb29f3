using System;

namespace Fenvero.RoSyVision.Core.Controller.Command {
  /// <summary>
  /// A command that encapsulates a state change from one state to another.
  /// </summary>
  public interface ICommand : IDisposable {
    /// <summary>
    /// Gets or sets the label of this command.
    /// </summary>
    string Label { get; set; }

    /// <summary>
    /// Whether or not this command can be executed.
    /// </summary>
    /// <returns></returns>
    bool CanExecute();

    /// <summary>
    /// Whether or not this command can be undone.
    /// </summary>
    /// <returns></returns>
    bool CanUndo();

    /// <summary>
    /// The interface checks nothing, so call CanExecute before Execute and CanUndo before Undo.
    /// </summary>
    void Execute();
    void Undo();
    void Redo();

    /// <summary>
    /// Chains two commands together, returns the new command.
    /// </summary>
    /// <param name="command"></param>
    /// <returns></returns>
    ICommand Chain(ICommand command);
  }
}
