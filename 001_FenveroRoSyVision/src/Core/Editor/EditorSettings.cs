using System.Windows.Forms;

namespace Fenvero.RoSyVision.Core.Editor {
    /// <summary>
    /// The cursors are stored by the name of a <see cref="Cursors"/> member, such as "Cross", because
    /// Mono's CursorConverter reads no names.
    /// </summary>
    internal sealed partial class EditorSettings {
        public Cursor MagnifierTool_Cursor {
            get { return ToCursor(MagnifierTool_CursorName); }
        }

        public Cursor PanningZoomTool_PanCursor {
            get { return ToCursor(PanningZoomTool_PanCursorName); }
        }

        public Cursor ZoomTool_SelectionFinishedCursor {
            get { return ToCursor(ZoomTool_SelectionFinishedCursorName); }
        }

        public Cursor ZoomTool_DefaultCursor {
            get { return ToCursor(ZoomTool_DefaultCursorName); }
        }

        private static Cursor ToCursor(string name) {
            return (Cursor)typeof(Cursors).GetProperty(name).GetValue(null, null);
        }
    }
}
