/*
 * Base for image elements whose transformation and image are loaded lazily. A getter that finds
 * its field null runs the subclass's DoLoadImageElement. In MrciImageElement and QtImageElement
 * that load ends in InitImageElement, which fills both fields at once. GetImageData
 * implementations combine the caller's matrix with the element's own through
 * GetImageTransformation.
 */
using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Model.Image;
using Fenvero.RoSyVision.Vellelix.Extern;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.Vellelix.Model.Geometry;

namespace Fenvero.RoSyVision.Vellelix.Model.Elements
{
  public abstract class ImageElement : GeometricElement, IImageElement
  {
    IMatrix transformation;
    IImage image;


    protected abstract void DoLoadImageElement();


    public virtual IMatrix Transformation { 
      get
      {
        if (transformation == null)
          LoadImageElement();
        return transformation;
      }
      // Assigning null makes the next read load from the document again.
      set
      {
        transformation = value;
      }
    }

    public virtual IImage Image { 
      get
      {
        if (image == null)
          LoadImageElement();

        return image;
      }
      set
      {
        image = value;
      }
    }

    protected void LoadImageElement()
    {
      DoLoadImageElement();
    }

    /// <summary>
    /// Merges the library position and linear transformation into one matrix and stores the image
    /// alongside it.
    /// </summary>
    internal virtual void InitImageElement(Clg.CLG_POSITION2D_T position, Clg.CLG_SLINTRAF_T linearTransformation, IImage image)
    {
      transformation = GeometryConverter.ToIMatrix(linearTransformation, position);
      this.image = image;
    }


    public abstract IImageData GetImageData(IMatrix transformation, IRectangle clipBounds);


    /// <summary>
    /// Computes transformation.Multiply(Transformation), which loads the element's own matrix first
    /// if it is still null.
    /// </summary>
    protected IMatrix GetImageTransformation(IMatrix transformation)
    {
      return transformation.Multiply(this.Transformation);
    }
  }
}
