/*
 * Gives point-list shapes a lines-only look: no fill, never opaque, and a shrinking line width
 * erases before it changes.
 */
using System.Drawing;

namespace Fenvero.RoSyVision.Core.View.SimpleShapes
{
	///<summary>Abstract base class for point list based lines formed shapes.</summary>
    public abstract class AbstractLinesShape : AbstractPointListShape
    {
        public AbstractLinesShape()
		{
			Fill = false;
		}
        
        /// <inheritdoc />
        protected override void FillShape(Graphics g) {}

        /// <inheritdoc />
        public override bool IsOpaque {
        	get { return false; }
        	set {}
        }
        
        ///<inheritdoc />
        public override double LineWidth {
            get { return base.LineWidth; }
            set {
                double oldValue = LineWidth;
                if (oldValue == value)
                    return;
                // Only narrowing erases, and it does so while the wider width still applies, so
                // the old, larger stroke area is cleared.
                if (value < oldValue) {
                	Erase();
				}
                base.LineWidth = value;
            }
        }
    }
}
