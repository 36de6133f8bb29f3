using System.Collections.Generic;
using Fenvero.RoSyVision.Core.Controller.Command;
using Xunit;

namespace RoSyVision.Tests
{
    /// <summary>
    /// AbstractEditPart.GetCommand chains the commands of all policies; the chain must run them in
    /// policy order and undo them in reverse.
    /// </summary>
    public class CommandChainTests
    {
        private class Recording : AbstractCommand
        {
            private readonly string name;
            private readonly List<string> log;
            private readonly bool executable;

            public Recording(string name, List<string> log, bool executable = true)
            {
                this.name = name;
                this.log = log;
                this.executable = executable;
            }

            public override bool CanExecute() { return executable; }
            public override void Execute() { log.Add("do " + name); }
            public override void Undo() { log.Add("undo " + name); }
        }

        [Fact]
        public void ChainRunsInOrderAndUndoesInReverse()
        {
            var log = new List<string>();
            ICommand chain = new Recording("a", log).Chain(new Recording("b", log));

            chain.Execute();
            chain.Undo();

            Assert.Equal(new[] { "do a", "do b", "undo b", "undo a" }, log);
        }

        [Fact]
        public void ChainIsExecutableOnlyIfBothAreAndNullChainsToSelf()
        {
            var log = new List<string>();
            var a = new Recording("a", log);

            Assert.False(a.Chain(new Recording("b", log, false)).CanExecute());
            Assert.True(a.Chain(new Recording("b", log)).CanExecute());
            Assert.Same(a, a.Chain(null));
        }
    }
}
