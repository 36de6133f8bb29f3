/*
 * Provides a base command whose defaults allow execute and undo but do nothing, with Redo
 * rerunning Execute. Chain wraps two commands in a private composite that delegates each call to
 * both. Dispose and the finalizer both route to the virtual Dispose(bool) for subclasses to
 * override.
 */
using System;

namespace Fenvero.RoSyVision.Core.Controller.Command {

    public class AbstractCommand : ICommand {

        private string label;

        public AbstractCommand() { }

        public AbstractCommand(string label) {
            this.Label = label;
        }

        public virtual string Label {
            get { return this.label; } 
            set { this.label = value; }
        }

        public virtual bool CanExecute() {
            return true;
        }

        public virtual bool CanUndo() {
            return true;
        }

        public virtual void Execute() { }
        public virtual void Undo() { }
        public virtual void Redo() {
            this.Execute();
        }

        /// <summary>
        /// Returns a command that runs this command and then the given one, and undoes them in
        /// reverse order; a null command gives this command itself.
        /// </summary>
        public virtual ICommand Chain(ICommand command) {
            return command == null ? this : new ChainedCommand(this, command);
        }

        public void Dispose() {
            this.Dispose(true);
            // Stops the finalizer from running Dispose(false) again after an explicit Dispose.
            GC.SuppressFinalize(this);
        }

        ~AbstractCommand() { this.Dispose(false); }
        protected virtual void Dispose(bool disposing) { }

        private class ChainedCommand : AbstractCommand {
            private readonly ICommand first;
            private readonly ICommand second;

            /// <summary>
            /// A chained command takes the first command's label, so chaining A with B shows A's
            /// label.
            /// </summary>
            public ChainedCommand(ICommand first, ICommand second) : base(first.Label) {
                this.first = first;
                this.second = second;
            }

            public override bool CanExecute() { return first.CanExecute() && second.CanExecute(); }
            public override bool CanUndo() { return first.CanUndo() && second.CanUndo(); }
            public override void Execute() { first.Execute(); second.Execute(); }
            /// <summary>
            /// Undoing second before first reverses the order in which Execute applied them.
            /// </summary>
            public override void Undo() { second.Undo(); first.Undo(); }
            /// <summary>
            /// Calls each part's Redo rather than Execute, so a part's own Redo override still
            /// applies.
            /// </summary>
            public override void Redo() { first.Redo(); second.Redo(); }

            protected override void Dispose(bool disposing) {
                // The parts are disposed only on an explicit Dispose, not from the finalizer.
                if (disposing) {
                    first.Dispose();
                    second.Dispose();
                }
            }
        }
    }
}
