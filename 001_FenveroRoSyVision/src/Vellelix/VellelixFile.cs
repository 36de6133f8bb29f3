/*
 * Abstract base for a named file that a subclass opens and fills with a Document. It carries a
 * read-only flag, and disposing calls Close, which does nothing here, so subclasses put their
 * release work in Close.
 */
namespace Fenvero.RoSyVision.Vellelix {
    using System;
    using System.Reflection;
    using Fenvero.RoSyVision.Model.Core;

    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public abstract class VellelixFile : IDisposable {
        public abstract void Open();

        private string fileName;

        public VellelixFile(string fileName) {
            FileName = fileName;
        }

        public VellelixFile(string fileName, bool isReadOnly) {
            // The one-argument constructor leaves this flag false, and the setter stays public, so
            // callers can change it after construction.
            IsReadOnly = isReadOnly; 
            FileName = fileName;
        }

        public string FileName {
            get { return fileName; }
            private set { fileName = value; }
        }

        private bool isReadOnly;
        public bool IsReadOnly {
            get { return isReadOnly; }
            set { isReadOnly = value; }
        }

        public virtual IDocument Document { get; protected set; }

        public virtual void Close() {
        }

        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        ~VellelixFile() {
            Dispose(false);
        }

        /// <summary>
        /// The finalizer passes false, so Close runs only on an explicit Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                Close();
            }
        }
    }
}
