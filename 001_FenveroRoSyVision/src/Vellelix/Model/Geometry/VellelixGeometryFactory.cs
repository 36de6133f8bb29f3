using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Model.Impl.Geometry;

namespace Fenvero.RoSyVision.Vellelix.Model.Geometry
{
    /// <summary>
    /// <para>Geometry factory that creates adapter objects for points, rectangles and matrices.
    /// Sizes and vectors are created by the default geometry factory implementation.</para>
    /// <para>A single shared instance is created on first access of the static
    /// VellelixGeometryFactory.Instance property.</para>
    /// </summary>
    public class VellelixGeometryFactory: GeometryFactory
    {
        private static VellelixGeometryFactory instance;

        /// <summary>
        /// The new modifier hides the base Instance rather than overriding it, so code that reads
        /// GeometryFactory.Instance gets the base member, not this factory; callers must name
        /// VellelixGeometryFactory to get adapter types.
        /// </summary>
        public static new VellelixGeometryFactory Instance
        {
            get
            {
                // Created on first read, then the same object is returned on every later read.
                if (instance == null)
                {
                    instance = new VellelixGeometryFactory();
                }
                return instance;
            }
        }

        /// <summary>
        /// Create a new IPoint object.
        /// </summary>
        /// <returns>An IPoint object instance.</returns>
        public override IPoint CreateIPoint()
        {
            // Points, rectangles and matrices are adapter types, unlike the sizes and vectors
            // below.
            return new PointAdapter();
        }

        /// <summary>
        /// Create a new IPoint object.
        /// </summary>
        /// <param name="x">The x component of the new point.</param>
        /// <param name="y">The y component of the new point.</param>
        /// <returns>An IPoint object instance.</returns>
        public override IPoint CreateIPoint(double x, double y)
        {
            return new PointAdapter(x, y);
        }

        /// <summary>
        /// Create a new IRectangle object.
        /// </summary>
        /// <returns>An IRectangle object instance.</returns>
        public override IRectangle CreateIRectangle()
        {
            return new RectangleAdapter();
        }

        /// <summary>
        /// Create a new IRectangle object.
        /// </summary>
        /// <param name="x">The x position of the new rectangle in millimetres.</param>
        /// <param name="y">The y position of the new rectangle in millimetres.</param>
        /// <param name="width">The width of the new rectangle in millimetres.</param>
        /// <param name="height">The height of the new rectangle in millimetres.</param>
        /// <returns>An IRectangle object instance.</returns>
        public override IRectangle CreateIRectangle(double x, double y, double width, double height)
        {
            return new RectangleAdapter(x, y, width, height);
        }

        /// <summary>
        /// Create a new IMatrix object.
        /// </summary>
        /// <returns>An IMatrix object instance.</returns>
        public override IMatrix CreateIMatrix()
        {
            return new MatrixAdapter();
        }

        /// <summary>
        /// Create a new ISize object.
        /// </summary>
        /// <returns>An ISize object instance.</returns>
        public override ISize CreateISize()
        {
            // Sizes come from the default factory's shared instance, so they are not adapter types
            // even when this factory is used.
            return GeometryFactoryImpl.Instance.CreateISize();
        }

        /// <summary>
        /// Create a new ISize object.
        /// </summary>
        /// <param name="width">The width component of the new size.</param>
        /// <param name="height">The height component of the new size.</param>
        /// <returns>An ISize object instance.</returns>
        public override ISize CreateISize(double width, double height)
        {
            // Passes width and height to the default factory unchanged.
            return GeometryFactoryImpl.Instance.CreateISize(width, height);
        }

        /// <summary>
        /// Create a new IVector object.
        /// </summary>
        /// <returns>An IVector object instance.</returns>
        public override IVector CreateIVector()
        {
            // Vectors come from the default factory's shared instance, so they are not adapter
            // types even when this factory is used.
            return GeometryFactoryImpl.Instance.CreateIVector();
        }

        /// <summary>
        /// Create a new IVector object.
        /// </summary>
        /// <param name="x">The x component of the new vector.</param>
        /// <param name="y">The y component of the new vector.</param>
        /// <returns>An IVector object instance.</returns>
        public override IVector CreateIVector(double x, double y)
        {
            return GeometryFactoryImpl.Instance.CreateIVector(x, y);
        }
    }
}
