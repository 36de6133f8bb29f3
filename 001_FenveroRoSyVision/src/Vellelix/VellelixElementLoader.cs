/*
 * Builds model elements from Isn numbers. For each Isn it asks the native library for the type and
 * discriminator, picks a factory method by type, and then attaches the shared Document, Isn and
 * Discr. LoadElements runs LoadElement for each Isn and drops nulls, so failed type inquiries,
 * recognized but skipped types and unknown types all disappear from the result without an
 * exception. The Create methods and InitElement are virtual, so a subclass can change what each
 * type maps to. Document should be set before loading because InitElement copies it into every
 * element.
 */
using System;
using System.Collections.Generic;
using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Vellelix.Extern;
using Fenvero.RoSyVision.Vellelix.Model.Elements;
using Fenvero.RoSyVision.Vellelix.Model.Geometry;
using Fenvero.RoSyVision.Vellelix.Model.Text;
using Fenvero.Util;
using Fenvero.Util.Logging;
using SGDef=Fenvero.RoSyVision.Vellelix.Extern.VellelixDef;

namespace Fenvero.RoSyVision.Vellelix
{
    public class VellelixElementLoader
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Passed to every igsl_inqtypdiscrim call; this class never frees it.
        /// </summary>
        private IntPtr vellelixHandle;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="vellelixHandle"></param>
        public VellelixElementLoader(IntPtr vellelixHandle)
        {
            this.vellelixHandle = vellelixHandle;
        }

        /// <summary>
        /// Document.
        /// </summary>
        public IDocument Document { get; set; }

        public virtual IList<IElement> LoadElements(IEnumerable<int> collection)
        {
            log.Enter();
            // A new list is built on every call, in the order the collection yields its Isns;
            // duplicate Isns give separate element objects.
            IList<IElement> elements = new List<IElement>();
            foreach (int isn in collection)
            {
                IElement element = LoadElement(isn);
                if (element != null)
                {
                    elements.Add(element);
                }
            }
            return elements;
        }

        public virtual IElement LoadElement(int isn)
        {
            // Get the type and decrim for the element
            int type = 0;
            int discr = 0;
            // Both outputs are used only when the return code is zero; any other code logs a
            // warning and yields null for this Isn.
            int ret = Igsl.igsl_inqtypdiscrim(vellelixHandle, isn, out type, out discr);
            if (ret != 0)
            {
                // CreateError turns the code into its Error name, or into plain digits for an
                // unlisted number.
                log.Warn("Could not get type for isn \"" + isn + "\" (" + ErrorCodeException.CreateError(ret) + ").");
                return null;
            }

            // Load the element depending on the type
            IElement element = null;
            switch (type)
            {
                case (int)SGDef.VELLELIX_VELLELIX_TYPES.VELLELIX_DOT:
                    element = CreateDot();
                    break;
                case (int)SGDef.VELLELIX_VELLELIX_TYPES.VELLELIX_POLYLINE:
                    element = CreatePolyline();
                    break;
                case (int)SGDef.VELLELIX_VELLELIX_TYPES.VELLELIX_TEXTLINE:
                    element = CreateTextLine();
                    break;
                case (int)SGDef.VELLELIX_VELLELIX_TYPES.VELLELIX_ELLARC:
                    element = CreateEllipticalArc();
                    break;
                case (int)SGDef.VELLELIX_VELLELIX_TYPES.VELLELIX_ZGDIMAGE:
                    element = CreateQtImageElement();
                    break;
                case (int)SGDef.VELLELIX_VELLELIX_TYPES.VELLELIX_MRIMAGE:
                    element = CreateMrciImageElement();
                    break;
                // Both polygon types map to the same simple area element.
                case (int)SGDef.VELLELIX_VELLELIX_TYPES.VELLELIX_POLYGON:
                case (int)SGDef.VELLELIX_VELLELIX_TYPES.VELLELIX_OLD_POLYGON:
                    element = CreateSimpleArea();
                    break;
                case (int)SGDef.VELLELIX_VELLELIX_TYPES.VELLELIX_CONTUR_LINES:
                    element = CreateConnectedArea();
                    break;
                case (int)SGDef.VELLELIX_VELLELIX_TYPES.VELLELIX_POLYGON_GROUP:
                    element = CreateComposedArea();
                    break;
                // These types are recognized but produce no element, and they are logged at debug
                // level only, not as warnings.
                case (int)SGDef.VELLELIX_VELLELIX_TYPES.VELLELIX_POINTARROW:
                case (int)SGDef.VELLELIX_VELLELIX_TYPES.VELLELIX_BASICARROW:
                case (int)SGDef.VELLELIX_VELLELIX_TYPES.VELLELIX_82_POLYGON:
                case (int)SGDef.VELLELIX_VELLELIX_TYPES.VELLELIX_OBSOLETE2:
                case (int)SGDef.VELLELIX_VELLELIX_TYPES.VELLELIX_ELLIPSE:
                    break;
                default:
                    // Only unlisted types reach this branch and raise a warning.
                    if (log.IsWarnEnabled)
                    {
                        log.Warn("Could not load Element with isn=" + isn + " and type=" + type + ".");
                    }
                    break;
            }

            // Initialize the loaded element
            if (element != null)
            {
                // Only non-null elements are initialized, so the skipped and failed cases above
                // return null untouched.
                InitElement(element, isn, discr);

                // Debug info
                if (log.IsDebugEnabled)
                {
                    log.Debug("Element " + element.GetType().Name + " for isn=" + isn + " and type=" + type + ".");
                }
            }
            else if (log.IsDebugEnabled)
            {
                log.Debug("Null Element for isn=" + isn + " and type=" + type + ".");
            }

            return element;
        }

        protected virtual void InitElement(IElement element, int isn, int discr)
        {
            // Every element gets the Document, but only elements deriving from Model.Core.Element
            // also receive Isn and Discr; other IElement types keep their own defaults.
            element.Document = Document;
            Model.Core.Element vellelixElement = element as Model.Core.Element;
            if (vellelixElement != null)
            {
                vellelixElement.Isn = isn;
                vellelixElement.Discr = discr;
            }
        }

        protected virtual IElement CreateDot()
        {
            return VellelixElementsFactory.Instance.CreateIDot();
        }

        protected virtual IElement CreatePolyline()
        {
            return VellelixElementsFactory.Instance.CreateIPolyline();
        }

        protected virtual IElement CreateEllipticalArc()
        {
            return VellelixElementsFactory.Instance.CreateIEllipticalArc();
        }

        protected virtual IElement CreateTextLine()
        {
            return VellelixTextFactory.Instance.CreateITextLine();
        }

        /// <summary>
        /// The ZGDIMAGE type is built as a Qt image element.
        /// </summary>
        protected virtual IElement CreateQtImageElement()
        {
            return VellelixElementsFactory.Instance.CreateQtImageElement();
        }

        protected virtual IElement CreateMrciImageElement()
        {
            return VellelixElementsFactory.Instance.CreateMrciImageElement();
        }

        /// <summary>
        /// Simple polygons become a polygon approximation. Contour lines become a composed one, and
        /// polygon groups become a multiple one.
        /// </summary>
        protected virtual IElement CreateSimpleArea()
        {
            return VellelixElementsFactory.Instance.CreateIPolygonApproximation();
        }

        protected virtual IElement CreateConnectedArea()
        {
            return VellelixElementsFactory.Instance.CreateIComposedPolygonApproximation();
        }

        protected virtual IElement CreateComposedArea()
        {
            return VellelixElementsFactory.Instance.CreateIMultiplePolygonApproximation();
        }
    }
}
