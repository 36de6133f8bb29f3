using System.Collections.Generic;
using System.Drawing;

using Fenvero.RoSyVision.WinForms.Model.Geometry;
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Core.View.SimpleShapes
{
	/// <summary>Abstract base class for point list based shapes.</summary>
	public abstract class AbstractPointListShape: SimpleShape
	{
		/// <summary>The list of points defining the polyline.</summary>
		protected IList<PointF> points = new List<PointF>();
		
		/// <summary>Gets the current list of points forming the line.</summary>
		public virtual IList<IPoint> Points {
			// Returns a new list of converted points; changes to it do not affect the shape.
			get {
				IList<IPoint> result = new List<IPoint>(points.Count);
				foreach (PointF point in points) {
					result.Add(point.ToIPoint());
				}
				return result;
			}
			set {
				// The old area is erased before points change so the previous outline's pixels get
				// repainted.
				Erase();
				points = new List<PointF>(value.Count);
				foreach (IPoint point in value) {
					points.Add(point.ToPointF());
				}
				Repaint();
			}
		}
		/// <summary>Gets the starting point of the line.</summary>
		public virtual IPoint Start {
			get {
				if (points.Count == 0) {
					return null;
				}
				return points[0].ToIPoint();
			}
			// With no points, setting Start appends the first point.
			set {
				if (points.Count == 0) {
					AddPoint(value);
					return;
				}
				SetPoint(value, 0);
			}
		}
		
		/// <summary>The ending point of the line.</summary>
		public virtual IPoint End {
			get {
				if (points.Count == 0) {
					return null;
				}
				return points[points.Count - 1].ToIPoint();
			}
			set {
				// With fewer than two points End is appended, so on a single point it adds a
				// second rather than overwriting the start.
				if (points.Count < 2) {
					AddPoint(value);
					return;
				}
				SetPoint(value, points.Count - 1);
			}
		}
		
		/// <summary>Adds the supplied point to the line.</summary>
		/// <param name="point">the point to add, use value as already being in absolute
		/// coordinate space.</param>
		public virtual void AddPoint(IPoint point) {
			Erase();
			points.Add(point.ToPointF());
			Repaint();
		}
		
		/// <summary>Sets the end points of the line.</summary>
		/// <param name="start">the starting point for the line.</param>
		/// <param name="end">the ending point for the line.</param>
		public virtual void SetEndpoints(IPoint start, IPoint end) {
			Start = start;
			End = end;
		}
		
		/// <summary>Inserts a point to the points defining the line.</summary>
		/// <param name="point">The new point, use as already being in absolute coordinate space.</param>
		/// <param name="index">The index/offset to place the new point at.</param>
		public virtual void InsertPoint(IPoint point, int index) {
			Erase();
			points.Insert(index, point.ToPointF());
			Repaint();
		}
		
		/// <summary>Moves the current point to a new location.</summary>
		/// <param name="point">The new location for the point, use as already being defined
		/// in absolute coordinates.</param>
		/// <param name="index">The zero based index of the point to be updated.</param>
		public virtual void SetPoint(IPoint point, int index) {
			Erase();
			points[index] = point.ToPointF();
			Repaint();
		}

		/// <summary>Removes all points from the line.</summary>
		public virtual void RemoveAllPoints() {
			Erase();
			// Unlike the other edits this does not call Repaint.
			points.Clear();
		}
		
		/// <summary>Removes one point at a time from the polyline.</summary>
		/// <param name="index">Zero based index of the point to remove.</param>
		public virtual void RemovePoint(int index) {
			Erase();
			points.RemoveAt(index);
			Repaint();
		}
	}
}
