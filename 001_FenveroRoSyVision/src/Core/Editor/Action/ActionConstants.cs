/*
 * Holds the id strings of the zoom in and zoom out actions; the private constructor stops
 * instances from being made.
 */
using System;
using System.Reflection;

namespace Fenvero.RoSyVision.Core.Editor.Action {
    [Obfuscation(Feature = "renaming", ApplyToMembers = true)]
    public class ActionConstants {
        public const string ZoomIn = "Fenvero.RoSyVision.Core.Editor.Action.ZoomIn";
        public const string ZoomOut = "Fenvero.RoSyVision.Core.Editor.Action.ZoomOut";

        private ActionConstants() {
        }
    }
}
