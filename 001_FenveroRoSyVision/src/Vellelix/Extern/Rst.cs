/*
 * Defines an integer box with the same four fields as Clg.CLG_BOX_T, plus an explicit cast that
 * widens each Int32 exactly into the matching double. For example, links 10 and oben 220 become
 * 10.0 and 220.0.
 */
using System;

namespace Fenvero.RoSyVision.Vellelix.Extern {
  static class Rst
  {
    public struct RST_BOX_T
    {
      public Int32 links;
      public Int32 unten;
      public Int32 rechts;
      public Int32 oben;

      public static explicit operator Clg.CLG_BOX_T(RST_BOX_T rstBox) {
        Clg.CLG_BOX_T clgBox;
        clgBox.links = rstBox.links;
        clgBox.rechts = rstBox.rechts;
        clgBox.unten = rstBox.unten;
        clgBox.oben = rstBox.oben;
        return clgBox;
      }

      public override string ToString() {
        return "(links: " + this.links + ", unten: " + this.unten + ", rechts: " + this.rechts + ", oben: " + this.oben + ")";
      }
    }
  }
}
