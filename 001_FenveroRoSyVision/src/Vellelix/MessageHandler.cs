using System;
using System.Reflection;
using Fenvero.RoSyVision.Vellelix.Extern;
using Fenvero.Util.Logging;
using log4net.Core;

namespace Fenvero.RoSyVision.Vellelix
{
	/// <summary>
	/// Class that handles the error output of libgeotrans.
	/// </summary>
	internal class MessageHandler : IDisposable
	{
		/// <summary>
		/// Log instance for to log events.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The last delegate that was assigned. It is required to keep the object from being collected because otherwise the message handler will fail fatally.
		/// </summary>
		private Bas.BAS_ERRHANDLER_RTN handlerDelegate;

		/// <summary>
		/// Installs the error handler.
		/// </summary>
		public void InstallHandler()
		{
			// Create the delegate once and reuse it. The field then keeps the instance the native
			// library calls reachable, and UninstallHandler can compare against that same
			// delegate.
			if (this.handlerDelegate == null)
			{
				this.handlerDelegate = this.handleMessage;
			}
			Bas.bas_setmsghandler(this.handlerDelegate);
		}

		/// <summary>
		/// Resets the msg handler to the default one.
		/// </summary>
		public void ResetHandler()
		{
			Bas.bas_resetmsghandler();
		}

		/// <summary>
		/// Resets the msg handler back to the default delegate if this handler was called.
		/// </summary>
		public void UninstallHandler()
		{
			if (this.handlerDelegate == null)
			{
				return;
			}

			// Reset only while this delegate is still the active one, so a handler installed later
			// by other code is not removed.
			Bas.BAS_ERRHANDLER_RTN activeDelegate = Bas.bas_getmsghandler();
			if (activeDelegate == this.handlerDelegate)
			{
				this.ResetHandler();
			}
		}

		/// <summary>
		/// The handle message.
		/// </summary>
		/// <param name="severity">
		/// The severity.
		/// </param>
		/// <param name="errcode">
		/// The errorcode.
		/// </param>
		/// <param name="rtncode">
		/// The rtncode.
		/// </param>
		/// <param name="interncode">
		/// The interncode.
		/// </param>
		/// <param name="message">
		/// The message.
		/// </param>
		/// <returns>
		/// The result of the operation.
		/// </returns>
		protected int handleMessage(int severity, int errcode, int rtncode, int interncode, System.Text.StringBuilder message)
		{
			// Translate severity to log level.
			Level level;
			// Levels are shifted one step down: the library's fatal logs as Error and its error as
			// Warn. Unknown severities log as Notice.
			switch (severity)
			{
				case (int)GeosysMsgCode.VELLELIX_MSGBLOCKEDFATAL:
					level = Level.Fatal;
					break;

				case (int)GeosysMsgCode.VELLELIX_MSGFATAL:
					level = Level.Error;
					break;

				case (int)GeosysMsgCode.VELLELIX_MSGERR:
					level = Level.Warn;
					break;

				case (int)GeosysMsgCode.VELLELIX_MSGINFO:
					level = Level.Info;
					break;

				case (int)GeosysMsgCode.VELLELIX_MSGDEBUG1:
					level = Level.Fine;
					break;

				case (int)GeosysMsgCode.VELLELIX_MSGDEBUG2:
					level = Level.Finer;
					break;

				default:
					level = Level.Notice;
					break;
			}

			// The error lookup and string building run only when the level is enabled.
			if (log.Logger.IsEnabledFor(level))
			{
				var error = ErrorCodeException.CreateError(errcode);
				var msg = error + " " + message + " (return: " + rtncode + ", intern: " + interncode + ")";
				log.Log(level, msg);
			}

			return 0;
		}

		/// <summary>
		/// The dispose.
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Finalizes an instance of the <see cref="MessageHandler"/> class.
		/// </summary>
		~MessageHandler()
		{
			this.Dispose(false);
		}

		/// <summary>
		/// The dispose.
		/// </summary>
		/// <param name="disposing">
		/// The disposing.
		/// </param>
		protected virtual void Dispose(bool disposing)
		{
			// The finalizer path leaves the native handler in place; only an explicit Dispose
			// uninstalls it.
			if (disposing)
			{
				this.UninstallHandler();
			}
		}
	}
}
