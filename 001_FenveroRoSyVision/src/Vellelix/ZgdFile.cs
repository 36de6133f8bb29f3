using System;
using System.IO;
using System.Reflection;
using System.Text;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Vellelix.Extern;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Vellelix
{
    /// <summary>
    /// Converter for ZGD-Files
    /// </summary>
    [global::System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public class ZgdFile : VellelixFile
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private VellelixFile vellelixFile;

        /// <summary>
        /// Initializes a new instance of the <see cref="ZgdFile"/> class.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        public ZgdFile(string fileName)
            : base(fileName)
        {
            //We open the vellelix file directly. This results in an exception if the VELLELIX-File is not found, or
            //if it is corrupted
            Open();
        }

        /// <summary>
        /// Gets or sets the document.
        /// </summary>
        /// <value>The document.</value>
        public override IDocument Document
        {
            get
            {
                if (vellelixFile == null)
                {
                    return null;
                }

                return vellelixFile.Document;
            }
            protected set
            {
                // The document always comes from the inner VELLELIX file and cannot be set.
                throw new InvalidOperationException();
            }
        }


        public override void Open()
        {
            if (vellelixFile != null)
            {
                // Reopening first closes the current file, which writes it back compressed.
                Close();
            }

            if (log.IsDebugEnabled)
            {
                log.Debug("Opening ZGD-File \"" + FileName + "\".");
            }

            StringBuilder outputFileName = new StringBuilder(1024);
            // Decompresses the zipped file into a temporary VELLELIX file whose name is written into
            // the 1024-character buffer. Any error code throws.
            ErrorCodeException.ThrowOnError(
                VellelixDef.vellelix_gzuncompress(FileName, 0x900, outputFileName.Capacity, outputFileName));

            vellelixFile = CreateSdgFile(outputFileName.ToString());
            vellelixFile.Open();
        }

        /// <summary>
        /// Creates the VELLELIX file.
        /// </summary>
        /// <param name="vellelixFileName">Name of the VELLELIX file.</param>
        /// <returns>The vellelix file instance like <see cref="HandledVellelixFile"/></returns>
        protected virtual VellelixFile CreateSdgFile(string vellelixFileName)
        {
            return new HandledVellelixFile(vellelixFileName);
        }

        /// <summary>
        /// Closing recompresses the temporary VELLELIX file over the original ZGD file, so edits are
        /// saved on every close.
        /// </summary>
        public override void Close()
        {
            if (vellelixFile == null)
            {
                return;
            }
            string tmpFileName = vellelixFile.FileName;

            vellelixFile.Close();
            ErrorCodeException.ThrowOnError(
                VellelixDef.vellelix_gzcompress(tmpFileName, FileName, 128, 0, null)
                );

            // The field is cleared only when compression succeeds. If it throws, the field keeps
            // the closed file.
            vellelixFile = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Close sets vellelixFile to null on success, so the Dispose call below only runs if
                // closing failed or disposing is false.
                Close();
            }
            if (vellelixFile != null)
            {
                vellelixFile.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
