/*
 * Converts between the native CLG and RST structs and the geometry interfaces. Native structs are
 * wrapped in the point, rectangle and matrix adapters. When an interface value is already such an
 * adapter, its wrapped struct is returned directly; any other implementation is copied field by
 * field. A round trip through an adapter therefore gives back the same values.
 */
using Fenvero.RoSyVision.Model.Geometry;
using static Fenvero.RoSyVision.Vellelix.Extern.Clg;
using static Fenvero.RoSyVision.Vellelix.Extern.Rst;
using Fenvero.RoSyVision.Vellelix.Model.Geometry;
using System;
using System.Collections.Generic;

namespace Fenvero.RoSyVision.Vellelix.Model.Geometry
{
    internal static class GeometryConverter
    {
        #region Point conversion

        public static IPoint ToIPoint(CLG_POSITION2D_T point)
        {
            return new PointAdapter(point);
        }

        /// <summary>
        /// Reads exactly number entries from positions, so number must not exceed the array length;
        /// 0 yields an empty list.
        /// </summary>
        public static IList<IPoint> ToIPointsList(CLG_POSITION2D_T[] positions, int number)
        {
            var resultList = new List<IPoint>(number);
            for (int i = 0; i < number; i++)
            {
                IPoint point = ToIPoint(positions[i]);
                resultList.Add(point);
            }
            return resultList;
        }

        public static CLG_POSITION2D_T ToClgPosition2d(IPoint point)
        {
            // An adapter gives back a copy of its stored struct; any other point is rebuilt from X
            // and Y.
            var adapter = point as PointAdapter;
            if (adapter != null)
            {
                return adapter.Position;
            }
            var clgPoint = new CLG_POSITION2D_T();
            clgPoint.x = point.X;
            clgPoint.y = point.Y;
            return clgPoint;
        }

        #endregion

        #region Rectangle conversion

        public static IRectangle ToIRectangle(CLG_BOX_T clgBox)
        {
            return new RectangleAdapter(clgBox);
        }

        public static CLG_BOX_T ToClgBox(IRectangle rectangle)
        {
            var adapter = rectangle as RectangleAdapter;
            if (adapter != null)
            {
                return adapter.Box;
            }
            // Bottom goes to oben and Top to unten, the same pairing RectangleAdapter uses in its
            // getters, so converting back yields identical edges.
            var clgBox = new CLG_BOX_T();
            clgBox.links = rectangle.Left;
            clgBox.rechts = rectangle.Right;
            clgBox.oben = rectangle.Bottom;
            clgBox.unten = rectangle.Top;
            return clgBox;
        }

        public static IRectangle ToIRectangle(RST_BOX_T box)
        {
            // Goes through the explicit RST-to-CLG box conversion before wrapping.
            return new RectangleAdapter((CLG_BOX_T)box);
        }

        /// <summary>
        /// Calculates an <see cref="RST_BOX_T"/> that contains given rectangle by rounding the boundaries of the
        /// rectangle appropriately. 
        /// </summary>
        /// <param name="rectangle">rectangle that shall be contained by the RstBox</param>
        /// <returns>the smallest possible RstBox that contains the given rectangle</returns>
        public static RST_BOX_T ToSurroundingRstBox(IRectangle rectangle)
        {
            // Each edge is rounded outward only when Left ≤ Right and Top ≤ Bottom. For example,
            // Left 1.2 → 1, Right 3.4 → 4, Top 0.5 → 0 and Bottom 2.1 → 3. Edges that are already
            // integral stay as they are.
            RST_BOX_T box = new RST_BOX_T();
            box.links = (int)Math.Floor(rectangle.Left);
            box.rechts = (int)Math.Ceiling(rectangle.Right);
            box.oben = (int)Math.Ceiling(rectangle.Bottom);
            box.unten = (int)Math.Floor(rectangle.Top);
            return box;
        }

        #endregion

        #region Matrix conversion

        public static IMatrix ToIMatrix(CLG_SAFFTRAF_T safftraf)
        {
            return new MatrixAdapter(safftraf);
        }

        public static IMatrix ToIMatrix(CLG_SLINTRAF_T linearTransformation, CLG_POSITION2D_T position)
        {
            return new MatrixAdapter(linearTransformation, position);
        }

        public static CLG_SAFFTRAF_T ToSafftraf(IMatrix matrix)
        {
            var adapter = matrix as MatrixAdapter;
            if (adapter != null)
            {
                return adapter.AffineTransformation;
            }

            // A non-adapter matrix is copied into the linear part a (M11 to M22) and the
            // translation t (OffsetX, OffsetY).
            var t = new CLG_SAFFTRAF_T();
            t.a.a11 = matrix.M11;
            t.a.a12 = matrix.M12;
            t.a.a21 = matrix.M21;
            t.a.a22 = matrix.M22;
            t.t.x = matrix.OffsetX;
            t.t.y = matrix.OffsetY;

            return t;
        }

        #endregion
    }
}
