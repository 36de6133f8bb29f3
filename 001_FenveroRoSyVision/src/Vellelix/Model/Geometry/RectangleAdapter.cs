/*
 * Presents a native box as a mutable rectangle whose origin is the links/unten corner. Width and
 * height are derived from edge differences and never stored, so the setters move edges. Setting X
 * or Y shifts the whole box and keeps its size, while setting Width or Height moves only the far
 * edge.
 */
using System;
using Fenvero.RoSyVision.Model.Geometry;
using static Fenvero.RoSyVision.Vellelix.Extern.Clg;

namespace Fenvero.RoSyVision.Vellelix.Model.Geometry
{
    internal class RectangleAdapter : IRectangle
    {
        private CLG_BOX_T box;

        #region Constructors

        public RectangleAdapter()
        {
        }

        /// <summary>
        /// Order matters here. X and Y shift the zero box first, then Width and Height place the
        /// far edges relative to it; for example, (2, 3, 10, 5) gives links 2, rechts 12, unten 3
        /// and oben 8.
        /// </summary>
        public RectangleAdapter(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public RectangleAdapter(CLG_BOX_T box)
        {
            this.box = box;
        }

        #endregion

        #region Properties

        public CLG_BOX_T Box
        {
            get { return box; }
            set { box = value; }
        }

        #endregion

        #region Rectangle members

        public double X
        {
            get { return box.links; }
            set
            {
                // The far edge is updated before links is overwritten, which keeps the old width;
                // for example, links 2, rechts 5 and X = 10 give rechts 13 and links 10.
                box.rechts = box.rechts + value - box.links;
                box.links = value;
            }
        }

        public double Y
        {
            get { return box.unten; }
            set
            {
                box.oben = box.oben + value - box.unten;
                box.unten = value;
            }
        }

        public double Width
        {
            get { return box.rechts - box.links; }
            set { box.rechts = box.links + value; }
        }

        public double Height
        {
            get { return box.oben - box.unten; }
            set { box.oben = box.unten + value; }
        }

        public double Left
        {
            get { return box.links; }
        }

        public double Right
        {
            get { return box.rechts; }
        }

        /// <summary>
        /// Top reads unten and Bottom reads oben, which matches Y and the conversions in
        /// GeometryConverter.
        /// </summary>
        public double Top
        {
            get { return box.unten; }
        }

        public double Bottom
        {
            get { return box.oben; }
        }

        public bool IsEmpty
        {
            // True for a zero or negative extent, for example a box whose rechts lies left of
            // links.
            get { return Width <= 0 || Height <= 0; }
        }

        public IPoint Location
        {
            get { return VellelixGeometryFactory.Instance.CreateIPoint(X, Y); }
            set
            {
                // Assigning X and then Y moves the box without resizing it.
                X = value.X;
                Y = value.Y;
            }
        }

        public ISize Size
        {
            get { return VellelixGeometryFactory.Instance.CreateISize(Width, Height); }
            set
            {
                // Keeps the origin and moves only the rechts and oben edges.
                Width = value.Width;
                Height = value.Height;
            }
        }

        public IPoint Center
        {
            // Midpoint of the box; for example, X 2, Width 10, Y 3 and Height 5 give (7, 5.5).
            get { return VellelixGeometryFactory.Instance.CreateIPoint(X + Width / 2, Y + Height / 2); }
        }

        public bool Contains(IPoint point)
        {
            throw new NotSupportedException();
        }

        public bool Contains(double x, double y)
        {
            throw new NotSupportedException();
        }

        public bool Contains(IRectangle rectangle)
        {
            throw new NotSupportedException();
        }

        public bool IntersectsWith(IRectangle rectangle)
        {
            throw new NotSupportedException();
        }

        public void Intersect(IRectangle rectangle)
        {
            throw new NotSupportedException();
        }

        public void Union(IRectangle rectangle)
        {
            throw new NotSupportedException();
        }

        public void Offset(IVector offsetVector)
        {
            throw new NotSupportedException();
        }

        public void Offset(double offsetX, double offsetY)
        {
            throw new NotSupportedException();
        }

        public void Inflate(ISize size)
        {
            Inflate(size.Width, size.Height);
        }

        public void Inflate(double width, double height)
        {
            // Each side moves outward by the given amount, so the total width grows by twice
            // width. Inflate(1, 2) on a 10 by 5 box gives 12 by 9, and negative values shrink the
            // box.
            box.links -= width;
            box.rechts += width;
            box.oben += height;
            box.unten -= height;
        }

        public void Transform(IMatrix matrix)
        {
            throw new NotSupportedException();
        }

        public void Scale(double scaleFactor)
        {
            Scale(scaleFactor, scaleFactor);
        }

        public void Scale(double scaleX, double scaleY)
        {
            throw new NotSupportedException();
        }

        public virtual object Clone()
        {
            // The box is a struct, so the clone is independent of later edits here.
            return new RectangleAdapter(box);
        }

        #endregion

        #region Overrides

        public override string ToString()
        {
            return box.ToString();
        }

        #endregion
    }
}
