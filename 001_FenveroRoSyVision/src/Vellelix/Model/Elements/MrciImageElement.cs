/*
 * Image element backed by an MrciImage that renders a clipped, transformed region into a byte
 * buffer. Loading queries the library for the image's isn and placement and wraps them in an
 * MrciImage. GetImageData first asks raco_inqbmsize for the bitmap size and the buffer length. It
 * then pins a buffer, and FillImageData copies the pixels in through raco_mrcicache2bm. The colour
 * map, resampling method, gamma and filter scale properties are read at each call, so a change
 * affects the next render. Disposing logs cache statistics when debug logging is on.
 */
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Model.Image;
using Fenvero.RoSyVision.Vellelix.Extern;
using Fenvero.RoSyVision.Vellelix.Model.Geometry;
using Fenvero.RoSyVision.Vellelix.Model.Image;
using IoPath = System.IO.Path;

namespace Fenvero.RoSyVision.Vellelix.Model.Elements
{

  public class MrciImageElement : ImageElement
  {


    /// <summary>
    /// Fixed arguments passed unchanged to raco_mrcicache2bm on every fill.
    /// </summary>
    internal const int ScaleMethod = 5;
    internal const int MaxNumberCaches = 100;
    internal const int IfHalfTone = 1;


    /// <summary>
    /// Fill settings, which stay null, the zero enum value and 0.0 until they are set.
    /// </summary>
    private string colorMapFile;
    private ResamplingFilter resamplingMethod;
    private double gammaFactor;
    private double filterScale;


    public string ColorMapFile
    {
      get
      {
        return colorMapFile;
      }
      set
      {
        colorMapFile = value;
      }
    }


    public ResamplingFilter ResamplingMethod
    {
      get
      {
        return resamplingMethod;
      }
      set
      {
        resamplingMethod = value;
      }
    }


    public double GammaFactor
    {
      get
      {
        return gammaFactor;
      }
      set
      {
        gammaFactor = value;
      }
    }


    public double FilterScale
    {
      get
      {
        return filterScale;
      }
      set
      {
        filterScale = value;
      }
    }


    /// <summary>
    /// Reading this may load the element, and it throws InvalidCastException if Image was set to
    /// another image type.
    /// </summary>
    public MrciImage MrciImage { 
      get
      {
        return (MrciImage)Image;
      }
    }


    /// <summary>
    /// Queries the instance for the image's own isn, position and linear transformation. It then
    /// binds a new MrciImage to that isn and this document, and stores everything through
    /// InitImageElement.
    /// </summary>
    protected override void DoLoadImageElement()
    {
      int isn;
      Fenvero.RoSyVision.Vellelix.Extern.Clg.CLG_POSITION2D_T position;
      Fenvero.RoSyVision.Vellelix.Extern.Clg.CLG_SLINTRAF_T linearTransformation;
      ErrorCodeException.ThrowOnError(Fenvero.RoSyVision.Vellelix.Extern.Mrci.mrci_queryInstance(Isn, VellelixDocument.VellelixHandle,
        out isn, out position, out linearTransformation)
        );

      var image = VellelixImageFactory.Instance.CreateMrciImage();
      image.Isn = isn;
      image.Document = Document;
      InitImageElement(position, linearTransformation, image);
    }


    public override IImageData GetImageData(IMatrix transformation, IRectangle clipBounds)
    {
      var imageTransformation = GetImageTransformation(transformation);

      // Maps the origin through the combined transform and shifts a copy of the clip bounds by the
      // negated result. Example: if the origin maps to (100, 50), a clip of (120, 60, 200, 100)
      // gives box bounds (20, 10, 200, 100).
      var originPoint = VellelixGeometryFactory.Instance.CreateIPoint(0, 0);
      originPoint = imageTransformation.Transform(originPoint);
      var boxBounds = (IRectangle)clipBounds.Clone();
      boxBounds.Offset(-originPoint.X, -originPoint.Y);
      // The shifted bounds become the library box that surrounds them.
      var box = GeometryConverter.ToSurroundingRstBox(boxBounds);

      var safftraf = GeometryConverter.ToSafftraf(imageTransformation);

      // width and height are out arguments of the next call, which replaces these values with its
      // own computed size.
      var width = (int)clipBounds.Width;
      var height = (int)clipBounds.Height;
      int ifColor, bytePerLine, dataLength;

      // Reports the bitmap width and height, the ifColor value, the bytes per line and the buffer
      // length needed for this box and transformation.
      var errorCode = Fenvero.RoSyVision.Vellelix.Extern.Raco.raco_inqbmsize (VellelixDocument.VellelixHandle, Isn, ref box,
        ref safftraf.a, out width, out height, out ifColor, out bytePerLine, out dataLength);
      ErrorCodeException.ThrowOnError(errorCode);

      if (log.IsDebugEnabled)
        log.Debug("imageBox: " + box
          + "; boxBounds: " + clipBounds
          + "; transformation: " + safftraf
          + "; width out: " + width
          + "; height out: " + height
          );

      // The result uses the library's size, so a mismatch with the truncated clip size is only
      // logged; for example, a clip width of 200.7 truncates to 200, and a reported 201 triggers
      // the warning.
      if (log.IsWarnEnabled)
      {
        if (width != (int)clipBounds.Width || height != (int)clipBounds.Height)
          log.Warn(
            "Calculated sizes differ:"
            + (width != (int)clipBounds.Width ? " width " + width + " != " + (int)clipBounds.Width : "")
            + (height != (int)clipBounds.Height ? " height " + height + " != " + (int)clipBounds.Height : "")
            );
      }

      // A negative length is rejected before anything is allocated.
      if (dataLength < 0)
        throw new System.ArgumentOutOfRangeException("Invalid data length: " + dataLength);

      // A non-empty relative colour map path is resolved against the ROSY_PATH environment
      // variable, while null, empty and rooted paths pass through unchanged. If ROSY_PATH is
      // unset, Path.Combine receives null and throws ArgumentNullException.
      var colorMapFile = this.ColorMapFile;

      if (colorMapFile != null)
        if (colorMapFile.Length > 0 && ! IoPath.IsPathRooted(colorMapFile))
          colorMapFile = IoPath.Combine(Environment.GetEnvironmentVariable("ROSY_PATH"), colorMapFile);

      
      var data = new byte[dataLength];

      // Pinning keeps the buffer at a fixed address while native code writes into it, and the
      // finally block frees the handle on normal return, early exit or exception.
      var pinnedData = System.Runtime.InteropServices.GCHandle.Alloc(data, System.Runtime.InteropServices.GCHandleType.Pinned);
      try
      {
        // Transparency and the background colour components are passed as zeros.
        errorCode = FillImageData(ref box, ref safftraf, 0, new int[] { 0, 0, 0, 0 }, colorMapFile, ResamplingMethod, GammaFactor, FilterScale, data, pinnedData.AddrOfPinnedObject());

       // A result code of 75 is not raised as an error: ImageData.Empty is returned instead, and
       // the finally block still frees the pin.
       if (errorCode == 75)
          return ImageData.Empty;

        ErrorCodeException.ThrowOnError(errorCode);
      }
      finally
      {
        pinnedData.Free();
      }
      // ifColor is multiplied by 8 for BitsPerPixel, so 3 gives 24; Stride is the reported bytes
      // per line.
      var ret = new ImageData();
      ret.Data = data;
      ret.Stride = bytePerLine;
      ret.BitsPerPixel = ifColor * 8;
      // ret.Bounds is a copy of the caller's clipBounds, so setting its width and height below
      // leaves the rectangle the caller passed in as it is.
      ret.Bounds = (IRectangle)clipBounds.Clone();
      // The bounds keep the clip position but take the size the library reported.
      ret.Bounds.Width = width;
      ret.Bounds.Height = height;

      return ret;
    }


    /// <summary>
    /// Returns the raw library code without throwing, so GetImageData can handle code 75 itself;
    /// data.Length tells the library how much it may write at dataHandle.
    /// </summary>
    internal virtual int FillImageData(ref Fenvero.RoSyVision.Vellelix.Extern.Rst.RST_BOX_T imageBox,
      ref Fenvero.RoSyVision.Vellelix.Extern.Clg.CLG_SAFFTRAF_T transformation,
      int transparency, int[] backgroundColor,
      string colorMapFile,
      ResamplingFilter resamplingMethod,
      double gammaFactor,
      double filterScale,
      byte[] data,
      System.IntPtr dataHandle)
    {
      if (log.IsDebugEnabled)
        log.Debug("FillImageData with colorMapFile: " + colorMapFile
          + ", resamplingMethod: " + resamplingMethod.ToString()
          );

      return Fenvero.RoSyVision.Vellelix.Extern.Raco.raco_mrcicache2bm(VellelixHandle, Isn, ref imageBox, ref transformation.a,
        transparency, backgroundColor,
        colorMapFile, MrciImageElement.ScaleMethod, (int)resamplingMethod, gammaFactor, filterScale,
        MrciImageElement.MaxNumberCaches, MrciImageElement.IfHalfTone, data.Length, dataHandle);

    }


    /// <summary>
    /// Statistics are logged only on explicit disposal, when disposing is true.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if(disposing)
        LogStatistics();
    
      base.Dispose(disposing);
    }


    /// <summary>
    /// With zero accesses, the double division yields NaN, which is printed rather than throwing.
    /// </summary>
    void LogStatistics()
    {
      if (log.IsDebugEnabled)
      {
        uint cacheAccess, cacheHit, maskCacheAccess, maskCacheHit;
        int numberOfCaches;
        Fenvero.RoSyVision.Vellelix.Extern.Raco.raco_inqcachstatist(out cacheAccess, out cacheHit, out maskCacheAccess, out maskCacheHit, out numberOfCaches);
        log.Debug("Cache statistics: " + cacheAccess + " accesses, " + cacheHit + " hits (" + ((double)cacheHit / cacheAccess).ToString("P") + "), "
          + maskCacheAccess + " accesses with masks, " + maskCacheHit + " hits with masks (" + ((double)maskCacheHit / maskCacheAccess).ToString("P") + " caches: " + numberOfCaches);
      }
    }


    /// <summary>
    /// One logger for the class, named after its declaring type.
    /// </summary>
    static readonly Util.Logging.ILog log = Util.Logging.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

  }
}
