using System;
using System.Collections.Generic;
using System.Drawing;

using Fenvero.RoSyVision.WinForms.Model.Geometry;
using Fenvero.RoSyVision.Model.Geometry;

namespace Fenvero.RoSyVision.Core.View.Shapes
{
	/// <summary>Abstract base class for point list based shapes. The bounds follow the points:
	/// their bounding box, widened by half the line width (at least half a unit) on every side.</summary>
	public abstract class AbstractPointListShape : Shape
	{
		/// <summary>The points defining the shape.</summary>
		private PointF[] points = new PointF[0];

		/// <summary>Gets or sets the list of points forming the shape.</summary>
		public virtual IList<IPoint> Points {
			// Returns a new list of converted points; changes to it do not affect the shape.
			get {
				IList<IPoint> result = new List<IPoint>(points.Length);
				foreach (PointF point in points) {
					result.Add(point.ToIPoint());
				}
				return result;
			}
			set {
				// The old area is erased before points change so the previous outline's pixels get
				// repainted.
				Erase();
				points = new PointF[value.Count];
				for (int i = 0; i < points.Length; i++) {
					points[i] = value[i].ToPointF();
				}
				UpdateBounds();
				Repaint();
			}
		}

		/// <summary>Gets the points forming the shape, as used for drawing.</summary>
		protected PointF[] PointArray {
			get { return points; }
		}

		/// <inheritdoc />
		public override double LineWidth {
			get { return base.LineWidth; }
			set {
				base.LineWidth = value;
				UpdateBounds();
				Repaint();
			}
		}

		/// <summary>Sets the bounds around the points; empty without points.</summary>
		private void UpdateBounds() {
			if (points.Length == 0) {
				bounds = RectangleF.Empty;
				return;
			}
			float left = points[0].X, top = points[0].Y, right = left, bottom = top;
			foreach (PointF point in points) {
				left = Math.Min(left, point.X);
				top = Math.Min(top, point.Y);
				right = Math.Max(right, point.X);
				bottom = Math.Max(bottom, point.Y);
			}
			float outset = (float)Math.Max(1, LineWidth) / 2;
			bounds = RectangleF.FromLTRB(left - outset, top - outset, right + outset, bottom + outset);
		}
	}
}
