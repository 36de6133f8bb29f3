using System.Drawing.Drawing2D;
using System.Reflection;
using Fenvero.RoSyVision.Core.View;

using Fenvero.RoSyVision.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Core.View.Layouts;
using Fenvero.Util.Logging;

namespace Fenvero.RoSyVision.View.Figures
{
	/// <summary>
	/// Zeichenkomponente, die einen <see cref="IDocument"/> darstellt
	/// </summary>	
	public class DocumentFigure : Figure
	{
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentFigure"/> class.
        /// </summary>
        public DocumentFigure()
        {
            IsOpaque = true;
            LayoutManager = new XYLayout();
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the document.
        /// </summary>
        /// <value>The document.</value>
        public IDocument Document { set; get; }

        /// <summary>
        /// OVERRIDE.
        /// </summary>
        protected override bool UseLocalCoordinates
        {
            get { return true; }
        }

        /// <summary>
        /// If <see langword="true"/> the client area is clipped.
        /// </summary>
        protected override bool ClipChildren
        {
            get { return false; }
        }
        /// <summary>
        /// Creates the matrix that defines the transformation from the <see cref="Figure"/> coordinates
        /// to the <see cref="Figure"/> coordinates of its child <see cref="Figure"/>s.
        /// </summary>
        /// <returns>The <see cref="Matrix"/> that defines the transformation or null if no special 
        /// transformation is defined.</returns>
        public override Matrix CreateClientTransformation()
        {
            Matrix matrix = base.CreateClientTransformation();

            if (matrix == null)
            {
                matrix = new Matrix();
            }

            // Flip y so document coordinates, which are y-up, map onto the y-down screen.
            matrix.Scale(1, -1);

            //Translate to bounding box
            IRectangle bbox = Document.Bounds;

            double offsetX = -bbox.X;
            // After the flip the top edge (Y + Height) must land at 0, which places the bounding
            // box's top-left corner at the client origin. Example: bounds Y = 10 and Height = 100
            // give an offset of -110.
            double offsetY = -(bbox.Y + bbox.Height);

            matrix.Translate((float)offsetX, (float)offsetY);

            return matrix;
        }
        #endregion Public Properties


    }
}
