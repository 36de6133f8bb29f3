/*
 * Declares managed copies of the point, point-list, 2x2 matrix, box and matrix-plus-position
 * structures exchanged with dib.dll, together with six Cdecl P/Invoke functions. Callers fill
 * these structs, pass them by reference or by value, and read results from out parameters. C#
 * structs default to sequential layout, so the field order and field types here are the byte
 * layout the native side sees. Reordering or retyping a field changes what dib.dll reads and
 * writes. The class has no access modifier, so it is internal to this assembly.
 */
#pragma warning disable CS0108
namespace Fenvero.RoSyVision.Vellelix.Extern {
  using System;
  using System.Runtime.InteropServices;
  using System.Security;

  static class Clg {
    /* Unmanaged structures and enumerations */
    
    public const int CLG_CIRCA_C = 0;
    
    /// <summary>
    /// CLG_CIRCA_C through CLG_PARTIALBLACK_C are the consecutive integers 0 to 6, so each code is
    /// distinct.
    /// </summary>
    public const int CLG_INSIDE_C = 1;
    
    public const int CLG_PARTIAL_C = 2;
    
    public const int CLG_INSIDETOLRA_C = 3;
    
    public const int CLG_PARTIALTOLRA_C = 4;
    
    public const int CLG_INSIDEBLACK_C = 5;
    
    public const int CLG_PARTIALBLACK_C = 6;
    
    /// <summary>
    /// Two doubles in declaration order, x then y; that order is the layout passed to the native
    /// side.
    /// </summary>
    public struct CLG_POSITION2D_T {
      
      public double x;
      
      public double y;
      
      /// <summary>
      /// Formats as "(x,y)" with the current culture's number format; x = 1.5, y = -2 gives
      /// "(1.5,-2)" where the decimal mark is a point.
      /// </summary>
      public override string ToString() {
        return (("(" 
                    + (this.x.ToString() + (","
                    + (this.y.ToString() + ")")))));
      }
    }
    
    /// <summary>
    /// Pairs a count n with a raw pointer p; the struct itself neither allocates nor frees what p
    /// refers to.
    /// </summary>
    public struct CLG_POSLIST2D_T {
      
      public int n;
      
      public System.IntPtr p;
      
      public CLG_POSLIST2D_T(int n, System.IntPtr p) {
        this.n = n;
        this.p = p;
      }
    }
    
    /// <summary>
    /// Four doubles named by row and column index; Identity below sets a11 and a22 to 1 and the
    /// other two to 0.
    /// </summary>
    public struct CLG_SLINTRAF_T {
      
      public double a11;
      
      public double a12;
      
      public double a21;
      
      public double a22;
      
      public CLG_SLINTRAF_T(double a11, double a12, double a21, double a22) {
        this.a11 = a11;
        this.a12 = a12;
        this.a21 = a21;
        this.a22 = a22;
      }
      
      public static readonly CLG_SLINTRAF_T Identity = new CLG_SLINTRAF_T(1.0, 0.0, 0.0, 1.0);

      /// <summary>
      /// Prints row by row, with a11 and a12 in the first bracket and a21 and a22 in the second;
      /// Identity prints as "([1, 0], [0, 1])".
      /// </summary>
      public override string ToString() {
        return (("([" 
                    + (this.a11.ToString() + (", " 
                    + (this.a12.ToString() + ("], [" 
                    + (this.a21.ToString() + (", "
                    + (this.a22.ToString() + "])")))))))));
      }
    }
    
    /// <summary>
    /// Four doubles in the order links, unten, rechts, oben, which is the layout dib.dll reads and
    /// writes; Rst.RST_BOX_T converts into this struct field by field.
    /// </summary>
    public struct CLG_BOX_T {
      
      public double links;
      
      public double unten;
      
      public double rechts;
      
      public double oben;
      
      public override string ToString() {
        return (("(links: " 
                    + (this.links.ToString() + (", unten: " 
                    + (this.unten.ToString() + (", rechts: " 
                    + (this.rechts.ToString() + (", oben: "
                    + (this.oben.ToString() + ")")))))))));
      }
    }
    
    /// <summary>
    /// Nests a CLG_SLINTRAF_T followed by a CLG_POSITION2D_T, so its layout is a11, a12, a21, a22,
    /// x, y: six doubles in all.
    /// </summary>
    public struct CLG_SAFFTRAF_T {
      
      public CLG_SLINTRAF_T a;
      
      public CLG_POSITION2D_T t;

      /// <summary>
      /// new CLG_POSITION2D_T() zeroes x and y, so Identity is the identity matrix with position
      /// (0,0), printed as "(([1, 0], [0, 1]),(0,0))".
      /// </summary>
      public static readonly CLG_SAFFTRAF_T Identity = new CLG_SAFFTRAF_T(CLG_SLINTRAF_T.Identity, new CLG_POSITION2D_T());

      public override string ToString() {
        return (("(" 
                    + (this.a.ToString() + ("," 
                    + (this.t.ToString() + ")")))));
      }

      public CLG_SAFFTRAF_T(CLG_SLINTRAF_T a, CLG_POSITION2D_T t) {
        this.a = a;
        this.t = t;
      }
    }
    
    /* Requests to code file dib.dll */

    
    [System.Runtime.InteropServices.DllImportAttribute("dib.dll", EntryPoint="clg_applysaff", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal extern static int clg_applysaff(
      [In] ref CLG_SAFFTRAF_T i_safftraf, 
      double i_x, 
      double i_y, 
      out double o_x, 
      out double o_y);
    
    /// <summary>
    /// Same shape as clg_applysaff but takes only a CLG_SLINTRAF_T; the input point goes in as i_x
    /// and i_y and the result comes back through o_x and o_y.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("dib.dll", EntryPoint="clg_applyslintraf", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal extern static int clg_applyslintraf(
      [In] ref CLG_SLINTRAF_T i_doubafftraf, 
      double i_x, 
      double i_y, 
      out double o_x, 
      out double o_y);
    
    /// <summary>
    /// Unlike its neighbours, this passes the input transform by value rather than by ref, and it
    /// returns IntPtr rather than int.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("dib.dll", EntryPoint="clg_invsaff", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal extern static IntPtr clg_invsaff(
      [In] CLG_SAFFTRAF_T i_safftraf, 
      out CLG_SAFFTRAF_T o_invsaff);
    
    /// <summary>
    /// Both inputs go by ref, so the native side receives their addresses; the result is written to
    /// o_product.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("dib.dll", EntryPoint="clg_multsaff", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal extern static IntPtr clg_multsaff(
      [In] ref CLG_SAFFTRAF_T i_safftraf0, 
      [In] ref CLG_SAFFTRAF_T i_safftraf1, 
      out CLG_SAFFTRAF_T o_product);
    
    /// <summary>
    /// Takes a box, a preshift position, a matrix and a postshift position in that order, which
    /// must match the native signature, and writes the resulting box to o_box.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("dib.dll", EntryPoint="clg_minibox", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal extern static int clg_minibox(
      [In] ref CLG_BOX_T i_box, 
      [In] ref CLG_POSITION2D_T i_preshift, 
      [In] ref CLG_SLINTRAF_T i_matrix, 
      [In] ref CLG_POSITION2D_T i_postshift, 
      out CLG_BOX_T o_box);
    
    /// <summary>
    /// i_win is marshaled as a 4-byte float, whereas every other coordinate in this class is a
    /// double.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("dib.dll", EntryPoint="clg_getrotatematrix", CallingConvention=System.Runtime.InteropServices.CallingConvention.Cdecl)]
    internal extern static int clg_getrotatematrix(
      float i_win, 
      out CLG_SLINTRAF_T o_matrix);
  }
}
#pragma warning restore CS0108
