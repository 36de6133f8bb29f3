/*
 * Makes a point-list shape draw as lines only: filling is off and does nothing, it is never
 * opaque, and a narrower line width erases first.
 */
using System.Drawing;

namespace Fenvero.RoSyVision.Core.View.Shapes
{
	/// <summary>Abstract base class for point list based lines formed shapes.</summary>
    public abstract class AbstractLinesShape : AbstractPointListShape
    {
        public AbstractLinesShape()
		{
			this.Fill = false;
		}
        
        /// <inheritdoc />
        protected override void FillShape(Graphics g) {}

        ///<inheritdoc />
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
                // The erase runs while the old, wider width still applies, so the thicker stroke
                // is cleared before the width drops.
                if (value < oldValue) {
                	this.Erase();
				}
                base.LineWidth = value;
            }
        }
    }
}
