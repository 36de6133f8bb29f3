using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Vellelix
{
    /// <summary>
    /// <p>Sets the VELLELIX environment variables. The VELLELIX interface functions do not work if not all VELLELIX
    /// environment variables are set. <see cref="InitEnvironment"/> sets all VELLELIX environment variables.</p>
    /// <p>ROSY_PATH: In the config file the rosy path can be set. Directories are created relative to the ROSY_PATH
    /// variable.</p>
    /// </summary>
    public class Environment
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        [DllImport("vcruntime140.dll")]
        private static extern int _putenv(string varName);
        [DllImport("vcruntime140.dll")]
        private static extern string getenv(string varName);

        /// <summary>
        /// Sets the environment variable.
        /// </summary>
        /// <param name="variable">The variable.</param>
        /// <param name="value">The value.</param>
        public static void SetEnvironmentVariable(string variable, string value)
        {

            // The variable is set through the native library's putenv, so the VELLELIX functions see it
            // in their own environment.
            int retVal = Fenvero.RoSyVision.Vellelix.Extern.Bas.bas_putenv(variable, value);

            if (retVal != 0)
            {
                throw new EnvironmentException("Could not set variable \"" + variable + "\".");
            }

        }


        /// <summary>
        /// Gets the environment variable. All vellelix functions have to use this method, since there is
        /// a second environment defined.
        /// </summary>
        /// <param name="variable">The variable.</param>
        /// <returns>The environment variable.</returns>
        public static string GetEnvironmentVariable(string variable)
        {
            // The resolved ROSY_PATH is returned ahead of the native environment, which is
            // separate from the process environment.
            if (variable.Equals("ROSY_PATH") && resolvedRoSyPath != null)
            {
                return resolvedRoSyPath;
            }

            return Marshal.PtrToStringAnsi(Fenvero.RoSyVision.Vellelix.Extern.Bas.bas_getenv(variable));
        }

        private static string resolvedRoSyPath = null;

        /// <summary>
        /// Sets up the VELLELIX environment variables.
        /// </summary>
        public static void InitEnvironment()
        {
            string newEnvironment = Settings.Default.ROSY_PATH;

            bool isAbsolute = false;
            // A process environment ROSY_PATH overrides the setting and is treated as absolute, so
            // it is used as it stands unless it contains % references.
            if (System.Environment.GetEnvironmentVariable("ROSY_PATH") != null)
            {
                newEnvironment = System.Environment.GetEnvironmentVariable("ROSY_PATH");
                isAbsolute = true;
            }

            if (newEnvironment != null)
            {
                if (newEnvironment.Contains("%"))
                {
                    newEnvironment = Fenvero.RoSyVision.Vellelix.Extern.Bas.bas_expandenv(newEnvironment);
                    // After expansion the value is checked again: only a rooted path is used
                    // directly.
                    isAbsolute = false;
                }
                if (isAbsolute || Path.IsPathRooted(newEnvironment))
                {
                    SetEnvironmentVariable("ROSY_PATH", newEnvironment);
                }
                else
                {
                    string assemblyLocation = Assembly.GetExecutingAssembly().Location;
                    if (!string.IsNullOrEmpty(assemblyLocation))
                    {
                        // Relative values are resolved against the directory of the executing
                        // assembly. If the location is empty, the value stays relative.
                        newEnvironment = Path.Combine(Path.GetDirectoryName(assemblyLocation), newEnvironment);
                    }
                    SetEnvironmentVariable("ROSY_PATH", newEnvironment);
                }

                resolvedRoSyPath = newEnvironment;
                isAbsolute = true;
            }
            else
            {
                string assemblyLocation = Assembly.GetExecutingAssembly().Location;
                if (!string.IsNullOrEmpty(assemblyLocation))
                {
                    // Without any ROSY_PATH, the assembly directory is used. If the location is
                    // empty, null is passed on.
                    newEnvironment = Path.GetDirectoryName(assemblyLocation);
                }
                SetEnvironmentVariable("ROSY_PATH", newEnvironment);

                resolvedRoSyPath = newEnvironment;
            }

            log.Info("Environment: ROSY_PATH=" + newEnvironment);

#region SetPath to Vellelix Files

            // This must run after ROSY_PATH is resolved, because relative sub paths are combined
            // with resolvedRoSyPath.
            SetRosyPath("ROSY_ERR", Settings.Default.ROSY_ERR);
            SetRosyPath("ROSY_FONTS", Settings.Default.ROSY_FONTS);

            if (Settings.Default.ROSY_MSGFILE != null)
            {
                string msgFileName;
                if (Settings.Default.ROSY_MSGPATH != null)
                {
                    msgFileName = Path.Combine(Settings.Default.ROSY_MSGPATH, Settings.Default.ROSY_MSGFILE);
                }
                else
                {
                    msgFileName = Settings.Default.ROSY_MSGFILE;
                }

                SetRosyPath("ROSY_MSGFILE", msgFileName);
            }

            if (Settings.Default.VA_MAXWDWNR != null)
            {
                SetEnvironmentVariable("VA_MAXWDWNR", Settings.Default.VA_MAXWDWNR);
            }
#endregion
        }

        private static void SetRosyPath(string variable, string subPath)
        {
            if (subPath == null)
            {
                return;
            }
            if (subPath.Contains("%"))
            {
                subPath = Fenvero.RoSyVision.Vellelix.Extern.Bas.bas_expandenv(subPath);
            }

            string absolutePath;
            if (Path.IsPathRooted(subPath))
            {
                absolutePath = subPath;
            }
            else
            {
                // When no ROSY_PATH is configured, the relative sub path is used without resolving
                // it against a root, even if ROSY_PATH came from the environment.
                if (Settings.Default.ROSY_PATH == null)
                {
                    absolutePath = subPath;
                }
                else if (resolvedRoSyPath != null)
                {
                    absolutePath = Path.Combine(resolvedRoSyPath, subPath);
                }
                else
                {
                    absolutePath = Path.Combine(
                     Settings.Default.ROSY_PATH,
                     subPath);
                }

                // GetFullPath normalises the path, and on an invalid path the combined value is
                // kept.
                try
                {
                    absolutePath = Path.GetFullPath(absolutePath);
                }
                catch
                {
                }
            }
            SetEnvironmentVariable(variable, absolutePath);
        }
    }
}
