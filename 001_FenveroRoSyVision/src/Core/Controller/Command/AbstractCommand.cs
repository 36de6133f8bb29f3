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
        /// <summary>
        /// Defaults to running Execute again; override where repeating it would not restore the
        /// undone state.
        /// </summary>
        public virtual void Redo() {
            this.Execute();
        }

        public void Dispose() {
            this.Dispose(true);
            // Cleanup is done, so the finalizer need not run Dispose(false) too.
            GC.SuppressFinalize(this);
        }

        ~AbstractCommand() { this.Dispose(false); }
        protected virtual void Dispose(bool disposing) { }
    }
}
