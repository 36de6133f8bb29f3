using System.Drawing;
using System.Drawing.Printing;

namespace Fenvero.RoSyVision.Core.View.Geometry {
    /// <summary>A simple C# replacement for the SWT Insets class.</summary>
    public class Insets : Margins
    {

        /// <summary>The Empty instance contains zero values for all four sides.</summary>
        public static readonly Insets Empty = new Insets();

        /// <summary>Constructs a new instance with zeroes for all fields.</summary>
        public Insets() : base (0, 0, 0, 0) {
        }

        /// <summary>Constructs a new instance using the passed value for all fields.</summary>
        /// <param name="i">The default value to use for all four sides.</param>
        public Insets(int i) : base(i, i, i, i) {
        }

        /// <summary>Constructs a new instance using the individual fields provided.</summary>
        /// <param name="left">Leftmost border size.</param>
        /// <param name="right">Rightmost border size.</param>
        /// <param name="top">Top border size.</param>
        /// <param name="bottom">Bottom border size.</param>
        public Insets(int left, int right, int top, int bottom) : base(left, right, top, bottom) {
        }


        /// <summary>Tells whether this Insets instance contains a zero value for all four sides.</summary>
        public virtual bool IsEmpty
        {
            // True only when all four sides are zero.
            get { return this.Left == 0 && this.Right == 0 && this.Top == 0 && this.Bottom == 0; }
        }

        /// <summary>Adds the passed Insets to this instance.</summary>
        /// <param name="insets">The Insets to add to this.</param>
        /// <returns>This instance, with added values.</returns>
        public Insets Add(Insets insets)
        {
            Top += insets.Top;
            Bottom += insets.Bottom;
            Left += insets.Left;
            Right += insets.Right;
            return this;
        }

        /// <summary>Returns the sum of the left and right insets.</summary>
        public int Width {
            // Total horizontal inset, e.g. left 3 and right 5 give 8.
            get { return Left + Right; }
        }

        /// <summary>Returns the sum of the top and bottom insets.</summary>
        public int Height {
            get { return Top + Bottom; }
        }

        /// <summary>Returns a size object containing the width and height based on the insets.</summary>
        public Size Size {
            get { return new Size(Width, Height); }
        }

        /// <summary>Crops the given rectangle by the size of these insets.</summary>
        /// <param name="rect">the rect to be cropped.</param>
        /// <returns>A new rect deflated by the insets</returns>
        public RectangleF CropRectangle(RectangleF rect)
        {
            // Shifts by left and top and shrinks by both sides, e.g. 0,0,100,50 with insets 2
            // gives 2,2,96,46; width can go negative when insets exceed it.
            RectangleF result = rect;
            result.X += this.Left;
            result.Y += this.Top;
            result.Width -= this.Width;
            result.Height -= this.Height;
            return result;
        }

        /// <summary>Expands the given rectangle by the size of these insets.</summary>
        /// <param name="rect">the rect to be expanded.</param>
        /// <returns>A new rect inflated by the insets</returns>
        public RectangleF ExpandRectangle(RectangleF rect)
        {
            // Inverse of CropRectangle: applying both returns the original rectangle.
            RectangleF result = rect;
            result.X -= this.Left;
            result.Y -= this.Top;
            result.Width += this.Width;
            result.Height += this.Height;
            return result;
        }

    }
}
