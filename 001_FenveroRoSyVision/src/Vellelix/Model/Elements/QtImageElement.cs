/*
 * Image element backed by a QtImage. Loading asks the library for the image's isn and placement
 * and wraps them in a QtImage. Rendering combines the caller's transformation with the element's
 * own and hands the rest of the work to QtImage.GetImageData.
 */
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Model.Image;
using Fenvero.RoSyVision.Vellelix.Extern;
using Fenvero.RoSyVision.Vellelix.Model.Image;

namespace Fenvero.RoSyVision.Vellelix.Model.Elements
{

  public class QtImageElement : ImageElement
  {

    /// <summary>
    /// Reading this may trigger the load, and it throws InvalidCastException if Image holds another
    /// image type.
    /// </summary>
    public QtImage QtImage
    {
      get
      {
        return (QtImage)Image;
      }
    }

    /// <summary>
    /// Follows the same sequence as MrciImageElement, but uses qt_queryinstance and a new QtImage.
    /// </summary>
    protected override void DoLoadImageElement()
    {
      int isn;
      Clg.CLG_POSITION2D_T position;
      Clg.CLG_SLINTRAF_T linearTransformation;
      ErrorCodeException.ThrowOnError(Qt.qt_queryinstance(Isn, VellelixDocument.VellelixHandle,
        out isn, out position, out linearTransformation)
        );

      var image = VellelixImageFactory.Instance.CreateQtImage();
      image.Isn = isn;
      image.Document = Document;
      InitImageElement(position, linearTransformation, image);
    }


    /// <summary>
    /// The caller's transformation is replaced by the combined one before it is passed on, and
    /// clipBounds is handed over unchanged.
    /// </summary>
    public override IImageData GetImageData(IMatrix transformation, IRectangle clipBounds)
    {
      transformation = GetImageTransformation(transformation);

      return QtImage.GetImageData(transformation, clipBounds);
    }
  }
}
