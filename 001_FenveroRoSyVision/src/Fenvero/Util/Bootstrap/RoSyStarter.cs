using System.Configuration;
using System.Reflection;
using Fenvero.RoSyVision.Vellelix;
using Fenvero.Util.Logging;
using log4net.Config;
using log4net.Core;
using log4net.Repository.Hierarchy;

namespace Fenvero.Util.Bootstrap {
    /// <summary>
    /// Start-up that runs once per process, before the first editor is created.
    /// </summary>
    public static class RoSyStarter {
        private static readonly object startLock = new object();
        private static bool started;
        private static MessageHandler messageHandler;

        /// <summary>
        /// Configures log4net from the application's config file (warnings to the console when it
        /// has no log4net section), sets up the native environment and routes the native
        /// library's messages into the log. Later calls do nothing.
        /// </summary>
        public static void Start() {
            lock ( startLock ) {
                if ( started ) {
                    return;
                }
                started = true;

                if ( ConfigurationManager.GetSection( "log4net" ) != null ) {
                    XmlConfigurator.Configure();
                }
                else {
                    BasicConfigurator.Configure();
                    ( (Hierarchy) log4net.LogManager.GetRepository() ).Root.Level = Level.Warn;
                }

                Environment.InitEnvironment();
                messageHandler = new MessageHandler();
                messageHandler.InstallHandler();
                LogManager.GetLogger( MethodBase.GetCurrentMethod().DeclaringType ).Info( "RoSyVision started" );
            }
        }
    }
}
