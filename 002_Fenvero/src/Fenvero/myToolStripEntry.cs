/*
 * Pairs a tool id with a tool type so a palette can build tool instances on demand. CreateTool
 * instantiates the stored type through its parameterless constructor and returns null if no type
 * is set or if construction or the cast to ITool fails. Setting Selected stores a flag that
 * CurrentState also reads, and raises ActiveToolChanged on every assignment, even when the value
 * is unchanged.
 */
using System;
using Fenvero.RoSyVision.Core.Editor.Palette;
using Fenvero.RoSyVision.Core.Editor;

namespace Fenvero
{
    [

     System.Runtime.InteropServices.ComVisible(false),
    ]
    public class myToolStripEntry : Fenvero.RoSyVision.Core.Editor.Palette.IToolEntry, Fenvero.RoSyVision.Core.Editor.Palette.IPaletteEntry
    {
        #region IToolEntry Members

        /// <summary>
        /// Raised with this entry as sender and empty event args each time Selected is assigned.
        /// </summary>
        public event System.EventHandler ActiveToolChanged;

        private Type toolClass = null;

        private IPalette toolPalette = null;

        private int toolId = 0;

        /// <summary>
        /// Backs both Selected and CurrentState; stays false until Selected is set.
        /// </summary>
        private bool activated = false;
        public myToolStripEntry(int toolID, Type toolClass, IPalette palette)
        {
            // Goes through the ToolClass setter, which does not check that the type implements
            // ITool, so a mismatch only shows up as null from CreateTool.
            ToolClass = toolClass;
            toolPalette = palette;
            toolId = toolID;
        }


        [

         System.Runtime.InteropServices.ComVisible(false),
        ]
        public Type ToolClass
        {
            get
            {
                return toolClass;
            }
            set
            {
                toolClass = value;
            }
        }

        [

         System.Runtime.InteropServices.ComVisible(false),
        ]
        Fenvero.RoSyVision.Core.Editor.ITool IToolEntry.CreateTool()
        {
            if (toolClass == null)
            {
                return null;
            }
            Fenvero.RoSyVision.Core.Editor.ITool tt = null;
            try
            {
                tt = (Fenvero.RoSyVision.Core.Editor.ITool)
                Activator.CreateInstance(toolClass);
            }
            catch (Exception)
            {
                // Any failure, such as a type without a parameterless constructor or one not
                // implementing ITool, yields null instead of an exception.
                return null;
            }
            return tt;
        }

        [

         System.Runtime.InteropServices.ComVisible(false),
        ]
        bool IToolEntry.Selected
        {
            get
            {
                return activated;
            }
            set
            {
                activated = value;
                // The null check skips raising the event when there are no subscribers.
                if (ActiveToolChanged != null)
                {
                    ActiveToolChanged(this, new EventArgs());
                }
            }
        }

        [

         System.Runtime.InteropServices.ComVisible(false),
        ]
        public IPalette Palette
        {
            get
            {
                return toolPalette;
            }
            set
            {
                toolPalette = value;
            }
        }

        [

         System.Runtime.InteropServices.ComVisible(false),
        ]
        public int ToolId
        {
            // Read-only, so the id can only be set by the constructor.
            get
            {
                return toolId;
            }
        }

        [

         System.Runtime.InteropServices.ComVisible(false),
        ]
        public bool CurrentState
        {
            get
            {
                return activated;
            }
        }
        #endregion

    }
}
