using System;
using System.Collections.Generic;

using Fenvero.RoSyVision.Model.Elements;
using Fenvero.RoSyVision.Model.Geometry;
using Fenvero.RoSyVision.Vellelix.Extern;
using static Fenvero.RoSyVision.Vellelix.Extern.Clg;
using Fenvero.RoSyVision.Vellelix.Model.Core;
using Fenvero.RoSyVision.Vellelix.Model.Geometry;
using Fenvero.Util;

namespace Fenvero.RoSyVision.Vellelix.Model.Elements
{
	/// <summary>
	/// Represents an VELLELIX Polygon
	/// </summary>
	public class Polygon : NodeContainerShape, IPolygon
	{

		/// <summary>
		/// Loads the points.
		/// </summary>
		protected override void LoadPoints() {

			int nlass = 0;
			IntPtr vlist = IntPtr.Zero;

			// There are areas with spikes or flakes and degenerated loops (area=0) so
			// ignore the loop and return an empty polygon in the case nlass==0.

			// get node list
			var dlass = new List<IList<IPoint>>(nlass);

			if (nlass > 0)
			{
				// Reads nlass pointers, one per ring header.
				IntPtr[] vIlass = MarshalHelper.PtrToArray<IntPtr>(vlist, nlass);
				var vtcOiLst = new CLG_POSLIST2D_T[vIlass.Length];
				Type vtcOiLstType = typeof(CLG_POSLIST2D_T);

				for (int i = 0; i < vIlass.Length; i++)
				{
					vtcOiLst[i] = (CLG_POSLIST2D_T)System.Runtime.InteropServices.Marshal.PtrToStructure(vIlass[i], vtcOiLstType);
					// The points of a ring follow directly after its header struct, so the data
					// pointer is the header address plus the struct size.
					vtcOiLst[i].p = new IntPtr((long)vIlass[i] + System.Runtime.InteropServices.Marshal.SizeOf(vtcOiLstType));
				}

				foreach (CLG_POSLIST2D_T ring in vtcOiLst)
				{
					// Copies ring.n points from native memory before the list is freed below.
					CLG_POSITION2D_T[] clgPtArr = MarshalHelper.PtrToArray<CLG_POSITION2D_T>(ring.p, ring.n);
					dlass.Add(GeometryConverter.ToIPointsList(clgPtArr, clgPtArr.Length));
				}
			}
			// free memory for pointer array
			Imis.imis_freecvtlassos(nlass, vlist);

			// Handling for Polygon with one ring. 
			// first loop is interior - >  ifLOOP.ifINTERIOR = 0,
			// or interior AND border - > ifLOOP.ifINTERIORANDBORDER = 2 -  see your header file igslDef.h for details)
			if (CollectionsUtil.IsEmpty(dlass))
			{
				//Return empty list
				Points = CollectionsUtil.EmptyList<IPoint>();
			} else { 
				//Return Points
				Points = CollectionsUtil.AsReadOnly(dlass[0]);
			}
		}

		/// <summary>
		/// Points come from LoadPoints above, so this buffer-based path is never used here.
		/// </summary>
		internal override int FillPoints(CLG_POSITION2D_T[] svtx) {
			throw new NotSupportedException();
		}

	}
}
