/*
 * Produces the model's geometry objects as implementation types: points, rectangles, sizes,
 * vectors and matrices. Each create method returns a new object, and the overloads with arguments
 * pass their values straight to the matching constructor. Instance creates the shared factory on
 * first access and returns that same object afterwards.
 */
using Fenvero.RoSyVision.Model.Geometry;
using PointAdapter = Fenvero.RoSyVision.Model.Impl.Geometry.Point;
using RectangleAdapter = Fenvero.RoSyVision.Model.Impl.Geometry.Rectangle;
using SizeAdapter = Fenvero.RoSyVision.Model.Impl.Geometry.Size;
using VectorAdapter = Fenvero.RoSyVision.Model.Impl.Geometry.Vector;
namespace Fenvero.RoSyVision.WinForms.Model.Geometry {
    internal class WinFormsGeometryFactory : GeometryFactory {
        private static WinFormsGeometryFactory instance ;
        public static WinFormsGeometryFactory Instance {
            get {
                // Lazily created on the first access to Instance; later accesses reuse it.
                if (instance == null) {
                    instance = new WinFormsGeometryFactory();
                }
                return instance;
            }
        }
        public override IPoint CreateIPoint() {
            // The parameterless overloads leave initial values to each implementation type's own
            // default constructor.
            return new PointAdapter();
        }
        public override IPoint CreateIPoint(double x, double y) {
            return new PointAdapter(x, y);
        }
        public override IRectangle CreateIRectangle() {
            return new RectangleAdapter();
        }
        public override IRectangle CreateIRectangle(double x, double y, double width, double height) {
            // Values pass through unchanged, so a rectangle at x 10, y 20 with width 30 and height
            // 40 keeps exactly those numbers.
            return new RectangleAdapter(x, y, width, height);
        }
        public override ISize CreateISize() {
            return new SizeAdapter();
        }
        public override ISize CreateISize(double width, double height) {
            return new SizeAdapter(width, height);
        }
        public override IVector CreateIVector() {
            return new VectorAdapter();
        }
        public override IVector CreateIVector(double x, double y) {
            return new VectorAdapter(x, y);
        }
        public override IMatrix CreateIMatrix() {
            // Only a parameterless matrix factory exists, so matrix values must be set after
            // creation.
            return new MatrixAdapter();
        }
    }
}
