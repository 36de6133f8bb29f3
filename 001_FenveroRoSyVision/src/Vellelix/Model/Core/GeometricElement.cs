using System;

using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Model.Graphics;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.Vellelix.Model.Core
{
	/// <summary>
	/// Base class for geometric document elements (shapes, lines, planes, etc.), which share common display options.
	/// </summary>
	public class GeometricElement : Element, IGeometricElement
	{
		/// <summary>
		/// Shared logger for all instances of this class.
		/// </summary>
		private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		#region fields -----------------------------
		private uint displayPriority;
		private bool isSelectable;
		private IColor backgroundColor;
		private IColor foregroundColor;
		private bool isOpaque;

		/// <summary>
		/// Set only after a successful native query, so a failed or document-less load is retried
		/// on the next getter call.
		/// </summary>
		private bool displayOptionsLoaded = false;
		#endregion

		#region attributes -----------------------------
		/// <inheritdoc />
		public virtual uint DisplayPriority
		{
			// Reading any display property triggers the one-time load; the setter rejects writes.
			get {
				LoadDisplayOptions();
				return displayPriority;
			}
			set { throw new NotSupportedException(); }
		}

		/// <inheritdoc />
		public virtual bool IsSelectable {
			get {
				LoadDisplayOptions();
				return isSelectable;
			}
			set { throw new NotSupportedException(); }
		}

		/// <inheritdoc />
		public virtual bool IsOpaque {
			get {
				LoadDisplayOptions();
				return isOpaque;
			}
			set { throw new NotSupportedException(); }
		}

		/// <inheritdoc />
		public virtual IColor BackgroundColor {
			get {
				// The colours load only while the field is null, so a value assigned through the
				// setter is kept unless a load happens anyway via another getter, which overwrites
				// it.
				if (backgroundColor == null) {
					LoadDisplayOptions();
				}
				return backgroundColor;
			}
			set { backgroundColor = value; }
		}

		/// <inheritdoc />
		public virtual IColor ForegroundColor {
			get {
				if (foregroundColor == null) {
					LoadDisplayOptions();
				}
				return foregroundColor;
			}
			set { foregroundColor = value; }
		}

		private int style;
		/// <inheritdoc />
		public virtual int Style {
			get {
				LoadDisplayOptions();
				return style;
			}
			// A later load through another getter overwrites this value with the one read from the
			// document.
			set { style = value; }
		}

		private int dash;
		/// <inheritdoc />
		public virtual int Dash {
			get {
				LoadDisplayOptions();
				return dash;
			}
			set { dash = value; }
		}

		/// <inheritdoc />
		public virtual IRectangle Bounds {
			get {
				Extern.Clg.CLG_BOX_T bounds;
				// Extent is queried from the document on every read and never cached.
				Extern.ErrorCodeException.ThrowOnError(Extern.Igsl.igsl_inqext(VellelixDocument.VellelixHandle, Isn, out bounds));
				return Geometry.GeometryConverter.ToIRectangle(bounds);
			}
		}
		#endregion

		/// <summary>
		/// Loads display options once per element.
		/// </summary>
		protected void LoadDisplayOptions() {
			LoadDisplayOptions(false);
		}

		/// <summary>
		/// Loads display options.
		/// </summary>
		/// <param name="reload">Reload, if already loaded</param>
		protected void LoadDisplayOptions(bool reload) {
			// Without reload, repeated calls after a successful load return immediately.
			if (displayOptionsLoaded && !reload) {
				// only load once
				return;
			}

			Document doc = VellelixDocument;
			// Without a document nothing can be queried; the flag stays false so the load is
			// attempted again later.
			if (doc == null) {
				// Nibbling needs Document. 
				return;
			}

			uint displayPriority = 0;
			int rosyColor = 0, red = 0, green = 0, blue = 0, alpha = 0, style = 0, dash = 0, width = 0, widthdot = 0, joincap = 0, limit = 0, smooth = 0, locked = 0;
			// Throws on a non-zero error code before the flag is set, leaving the element
			// unloaded.
			Extern.ErrorCodeException.ThrowOnError(Extern.Imis.imis_inqdispopts(doc.VellelixHandle, Isn, doc.AscpectHandle,
				out displayPriority,
				out rosyColor, out red, out green, out blue, out style,
				out alpha, out dash, out width, out widthdot,
				out joincap, out limit, out smooth, out locked));

			InitDisplayOptions(displayPriority, rosyColor, red, green, blue, alpha,
				style, dash, width, widthdot, joincap, limit, smooth, locked);

			displayOptionsLoaded = true;
		}

		/// <summary>
		/// Inits the display options with values from SGDK.
		/// </summary>
		/// <param name="displayPriority">The display priority.</param>
		/// <param name="rosyColor">color code.</param>
		/// <param name="red">The red.</param>
		/// <param name="green">The green.</param>
		/// <param name="blue">The blue.</param>
		/// <param name="alpha">The alpha.</param>
		/// <param name="style">The style.</param>
		/// <param name="dash">The dash.</param>
		/// <param name="width">The width.</param>
		/// <param name="widthdot">The widthdot.</param>
		/// <param name="joincap">The joincap.</param>
		/// <param name="limit">The limit.</param>
		/// <param name="smooth">The smooth.</param>
		/// <param name="locked">if set to <see langword="0"/> defines this element as selectable.</param>
		protected virtual void InitDisplayOptions(uint displayPriority, 
			int rosyColor, int red, int green, int blue, int alpha,
			int style, int dash, int width, int widthdot, int joincap, int limit, int smooth, int locked) {
			this.displayPriority = displayPriority;
			// A locked value of 0 means selectable; any other value means not selectable.
			isSelectable = locked == 0;
			// Only alpha 0 counts as opaque.
			isOpaque = alpha == 0;
			// The byte casts keep only the low 8 bits of each channel, e.g. 300 becomes 44.
			foregroundColor = new Fenvero.RoSyVision.Model.Impl.Graphics.Color((byte)red, (byte)green, (byte)blue);
			this.style = style;
			this.dash = dash;
			// Background color is invalid in Vellelix files.
			backgroundColor = new Fenvero.RoSyVision.Model.Impl.Graphics.Color((byte)255, (byte)255, (byte)255);
		}

		/// <summary>
		/// Inquires position with {@link Extern.Igsl.igsl_inqpos2d}. Subclasses should do some caching, if a lot of positions have to fetched.
		/// </summary>
		/// <returns></returns>
		/// <exception cref="Extern.ErrorCodeException">If position cannot be fetched.</exception>
		protected virtual IPoint InquirePosition() {
			Extern.Clg.CLG_POSITION2D_T pos;
			Extern.ErrorCodeException.ThrowOnError(Extern.Igsl.igsl_inqpos2d(VellelixDocument.VellelixHandle, Isn, out pos));
			return Geometry.GeometryConverter.ToIPoint(pos);
		}
	}
}
