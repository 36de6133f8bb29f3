/*
 * Request carrying an optional color and color-map name, typed "set color" by default. Subclasses
 * reuse it with their own type.
 */
using System;
using System.Drawing;
using Fenvero.RoSyVision.Core.Controller.Requests;
namespace Fenvero.RoSyVision.Etka.Controller.Requests
{
    public class SetColorRequest : Request
    {
        private Color? color;
        private string colorMap;

        public SetColorRequest()
            : base("set color")
        {
        }

        /// <summary>
        /// EtkaDocumentEditPart.SetColor treats a null color together with a null map as removal.
        /// </summary>
        public SetColorRequest(Color? color, string colorMap)
            : this("set color", color, colorMap)
        {
        }

        public SetColorRequest(Object type)
            : base(type)
        {
        }

        /// <summary>
        /// The type is passed to the base request, so subclasses can use this constructor with
        /// another request type.
        /// </summary>
        public SetColorRequest(Object type, Color? color, string colorMap)
            : base(type)
        {
            this.color = color;
            this.colorMap = colorMap;
        }

        public Color? Color
        {
            get { return color; }
            set { this.color = value; }
        }

        public string ColorMap
        {
            get { return colorMap; }
            set { this.colorMap = value; }
        }
    }
}
