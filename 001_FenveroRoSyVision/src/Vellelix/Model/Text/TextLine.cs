/*
 * Read-only text line element whose content and layout are read lazily from native igsl calls by
 * its Isn. Text is loaded on first read and, when imis reports a joker in it, expanded through
 * imis_textjoker. Position is inquired once. Size, Font and Transformation all come from a single
 * LoadTextLineOpts pass that reads the style, the options, and the base and height vectors. Every
 * setter except OutlineWidth throws NotSupportedException.
 */
using System;
using System.Text;
using Fenvero.RoSyVision.Model.Graphics;
using Fenvero.RoSyVision.Model.Text;
using Fenvero.RoSyVision.Vellelix.Extern;
using Fenvero.RoSyVision.Vellelix.Model.Geometry;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Vellelix.Model.Graphics;
using System.Resources;
using Fenvero.RoSyVision.Model.Core;


namespace Fenvero.RoSyVision.Vellelix.Model.Text
{
    public class TextLine : GeometricElement, ITextLine
    {
        private string text;
        private IPoint position;
        private ISize size;
        private IFont font;
        private IMatrix transformation;
        private double outlineWidth;
        /// <summary>
        /// Set only at the end of a successful LoadTextLineOpts, so if a native call throws, the
        /// next read tries again.
        /// </summary>
        private bool textLineOptionsLoaded;

        #region Publics
        public virtual string Text
        {
            get
            {
                // Caching relies on null, so an empty string is cached but a null result would be
                // loaded again on every read.
                if (text == null)
                {
                    text = LoadText();
                }
                return text;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public virtual IPoint Position
        {
            get
            {
                if (position == null)
                {
                    position = InquirePosition();
                }
                return position;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public virtual ISize Size
        {
            get
            {
                if (size == null)
                {
                    // One call fills size, font and transformation together, so reading any of
                    // them loads all three.
                    LoadTextLineOpts();
                }
                return size;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public IFont Font
        {
            get
            {
                if (font == null)
                {
                    LoadTextLineOpts();
                }
                return font;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public IMatrix Transformation
        {
            get
            {
                if (transformation == null)
                {
                    LoadTextLineOpts();
                }
                return transformation;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public double OutlineWidth
        {
            get
            {
                // After the first load this call returns at once. A value set before that first
                // load is replaced by the halo width when the halo option is on.
                LoadTextLineOpts();
                return outlineWidth;
            }
            set
            {
                outlineWidth = value;
            }
        }
        #endregion
        #region Protecteds
        protected virtual string LoadText()
        {
            // The buffer's starting capacity is taken from Discr, and igsl_inqtextcontents writes
            // the line's content into it.
            StringBuilder text = new StringBuilder(Discr);
            ErrorCodeException.ThrowOnError(Igsl.igsl_inqtextcontents(VellelixDocument.VellelixHandle, Isn, text));
            // A result of 1 means the text holds a joker, and imis_textjoker writes the expanded
            // text back into the same builder.
            if (Imis.imis_inqtextjoker(text.ToString()) == 1)
            {
                Imis.imis_textjoker(VellelixHandle, "<unknown>", Document.Name, -1, Isn, 0, text);
            }
            return text.ToString();
        }

        protected virtual void LoadTextLineOpts()
        {
            LoadTextLineOpts(false);
        }

        protected virtual void LoadTextLineOpts(bool reload)
        {
            if (textLineOptionsLoaded && !reload)
            {
                return;
            }

            VellelixDef.VELLELIX_TEXTSTYLE_T sgdtextstyle;
            VellelixDef.VELLELIX_TEXTOPTIONS_T sgdtextoptions;
            Clg.CLG_POSITION2D_T xbase;
            Clg.CLG_POSITION2D_T yh;

            ErrorCodeException.ThrowOnError(Igsl.igsl_inqtextlineopt(
                VellelixDocument.VellelixHandle, Isn,
                out sgdtextstyle,
                out sgdtextoptions,
                out xbase,
                out yh));
            float scale;
            ErrorCodeException.ThrowOnError(Igsl.igsl_inqtextscale(VellelixDocument.VellelixHandle, Isn, out scale));

            // The font is built only after both native calls succeed, so a failure leaves no
            // fields half set.
            font = GraphicsConverter.ToIFont(sgdtextstyle);

            transformation = VellelixGeometryFactory.Instance.CreateIMatrix();
            // Rotation in degrees of the base vector; for example, xbase (0, 1) gives Atan2(1, 0)
            // = 90 degrees and xbase (1, 1) gives 45.
            double angle = (Math.Atan2(xbase.y, xbase.x) * (180 / Math.PI));
            transformation.Rotate(angle);
            // Skew is applied after rotation, using the negated font slant.
            transformation.Skew(-font.Slant, 0);



            // Width and height are the lengths of the two vectors; for example, xbase (3, 4) gives
            // a width of 5.
            double sizeX = Math.Sqrt(xbase.x * xbase.x + xbase.y * xbase.y);
            double sizeY = Math.Sqrt(yh.x * yh.x + yh.y * yh.y);
            size = VellelixGeometryFactory.Instance.CreateISize(sizeX, sizeY);

            // When the halo option is off, outlineWidth and BackgroundColor are left as they were.
            if (sgdtextoptions.halo == 1)
            {
                outlineWidth = Settings.Default.TextLine_Halo_OutlineWidth;
                BackgroundColor = GraphicsFactory.RegisteredInstance.CreateIColor(255, 255, 255);
            }

            textLineOptionsLoaded = true;
        }
        #endregion
    }
}
