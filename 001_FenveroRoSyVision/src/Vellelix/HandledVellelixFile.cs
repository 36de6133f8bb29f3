using System;
using System.Reflection;
using Fenvero.RoSyVision.Vellelix.Extern;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Vellelix
{
	/// <summary>
	/// A vellelix file.
	/// </summary>
	[System.Reflection.Obfuscation(Feature = "renaming", ApplyToMembers = true)]
	public class HandledVellelixFile : VellelixFile
	{
		/// <summary>
		/// Log instance for to log events.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The geotrans vellelix handle.
		/// </summary>
		private IntPtr handle;

		/// <summary>
		/// Initializes a new instance of the <see cref="HandledVellelixFile"/> class.
		/// </summary>
		/// <param name="fileName">
		/// The file name.
		/// </param>
		public HandledVellelixFile(string fileName)
			: base(fileName)
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="HandledVellelixFile"/> class.
		/// </summary>
		/// <param name="fileName">
		/// The file name.
		/// </param>
		/// <param name="isReadOnly">
		/// The is read only.
		/// </param>
		public HandledVellelixFile(string fileName, bool isReadOnly)
			: base(fileName, isReadOnly)
		{
		}

		/// <summary>
		/// The geotrans vellelix handle.
		/// </summary>
		public IntPtr Handle
		{
			get
			{
				return this.handle;
			}
		}

		/// <summary>
		/// Creates a <see cref="Document"/> after a file was opened.
		/// </summary>
		/// <returns>The created document instance.</returns>
		/// <remarks>
		/// The built in default creates a <see cref="Document"/> instance. Extensions should override this method to create their custom documents.
		/// </remarks>
		protected virtual Document CreateDocument()
		{
			return new Document();
		}

		/// <summary>
		/// Opens the file.
		/// </summary>
		public override void Open()
		{
			// A second Open while a handle is held does nothing; Close must run before the file
			// can be opened again.
			if (this.Handle != IntPtr.Zero)
			{
				return;
			}

			try
			{
				// Open VELLELIX.
				log.Debug("Opening VELLELIX-File \"" + this.FileName + "\".");
				// If the native open fails, ThrowOnError throws before the field is set, so the
				// handle stays zero and no document is created.
				this.handle = this.DoOpen();

				var document = this.CreateDocument();

				// Link document handle to VELLELIX handle.
				document.VellelixHandle = this.handle;

				this.Document = document;
			}
			catch (DllNotFoundException ex)
			{
				// Only a missing native library is wrapped; every other exception passes through
				// unchanged.
				throw new VellelixException(ex);
			}
		}

		/// <summary>
		/// Opens the vellelix file in the native library.
		/// </summary>
		/// <returns>The handle of the opened vellelix file.</returns>
		protected virtual IntPtr DoOpen()
		{
			IntPtr newHandle = IntPtr.Zero;
			VellelixDef.VELLELIX_DISP_T displayType = VellelixDef.VELLELIX_DISP_T.vellelix_old_e;
			VellelixDef.VELLELIX_FILETYP_T fileType = VellelixDef.VELLELIX_FILETYP_T.vellelix_geo_e;
			int isReadOnly = this.IsReadOnly ? 1 : 0;
			Clg.CLG_BOX_T adaptInBox = new Clg.CLG_BOX_T();
			ErrorCodeException.ThrowOnError(VellelixDef.vellelix_open(this.FileName, displayType, fileType, isReadOnly, ref adaptInBox, ref newHandle));
			return newHandle;
		}

		/// <summary>
		/// Closes the vellelix file.
		/// </summary>
		public override void Close()
		{
			if (this.handle != IntPtr.Zero)
			{
				log.Debug("Closing VELLELIX-File.");

				// If the native close throws, the handle is kept and the document stays linked, so
				// a later Close tries again.
				this.DoClose();
				this.handle = IntPtr.Zero;
				var document = this.Document as Document;
				if (document != null)
				{
					// The document must not keep the closed handle; it gets zero like the file.
					document.VellelixHandle = this.handle;
				}
			}
		}

		/// <summary>
		/// Closes the vellelix file in the native library.
		/// </summary>
		protected virtual void DoClose()
		{
			ErrorCodeException.ThrowOnError(VellelixDef.vellelix_close(this.handle));
		}

		protected override void Dispose(bool disposing)
		{
			// From the finalizer the native close is called directly and its result ignored,
			// because an exception thrown on the finalizer thread ends the process.
			if (!disposing && this.handle != IntPtr.Zero)
			{
				VellelixDef.vellelix_close(this.handle);
				this.handle = IntPtr.Zero;
			}
			base.Dispose(disposing);
		}
	}
}
