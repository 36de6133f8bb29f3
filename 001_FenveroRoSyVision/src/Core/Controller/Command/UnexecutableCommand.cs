namespace Fenvero.RoSyVision.Core.Controller.Command {
    public class UnexecutableCommand : AbstractCommand {

        private static UnexecutableCommand instance;

        /// <summary>
        /// Singleton instance.
        /// </summary>
        public static UnexecutableCommand Instance {
            // Created on first access and then shared, so every caller gets the same object.
            get { 
                if (instance == null) {
                    instance = new UnexecutableCommand();
                }
                return instance;
            }
        }

        /// <summary>
        /// Private so that Instance is the only way to obtain one.
        /// </summary>
        private UnexecutableCommand() { }

        /// <summary>
        /// Can't execute the unexecutable command.
        /// </summary>
        public override bool CanExecute() {
            return false;
        }

        /// <summary>
        /// And certainly not undo it.
        /// </summary>
        public override bool CanUndo() {
            return false;
        }
    }
}
