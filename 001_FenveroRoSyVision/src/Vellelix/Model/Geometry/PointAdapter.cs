/*
 * Wraps a native 2D position as a mutable point. Every member reads or edits that one struct
 * field, and the parameterless constructor leaves it at (0, 0).
 */
using Fenvero.RoSyVision.Model.Geometry;
using static Fenvero.RoSyVision.Vellelix.Extern.Clg;

namespace Fenvero.RoSyVision.Vellelix.Model.Geometry
{
    internal class PointAdapter : IPoint
    {
        private CLG_POSITION2D_T position;

        #region Construction

        public PointAdapter()
        {
        }

        public PointAdapter(double x, double y)
        {
            position.x = x;
            position.y = y;
        }

        public PointAdapter(CLG_POSITION2D_T position)
        {
            this.position = position;
        }

        #endregion

        #region IPoint Members

        public CLG_POSITION2D_T Position
        {
            get { return position; }
            set { position = value; }
        }

        public double X
        {
            get { return position.x; }
            set { position.x = value; }
        }

        public double Y
        {
            get { return position.y; }
            set { position.y = value; }
        }

        public void Offset(double offsetX, double offsetY)
        {
            position.x += offsetX;
            position.y += offsetY;
        }

        public ISize GetDifference(IPoint point)
        {
            // Subtracts the argument from this point, so (5, 3) minus (2, 1) gives a size of 3 by
            // 2. A point to the right of this one yields a negative width.
            return VellelixGeometryFactory.Instance.CreateISize(X - point.X, Y - point.Y);
        }

        #endregion

        public override string ToString()
        {
            return position.ToString();
        }
    }
}
