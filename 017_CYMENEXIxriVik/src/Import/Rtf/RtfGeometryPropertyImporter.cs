/*
 * Wraps raw geometry arrays parsed from RTF shape properties in objects that expose them through
 * the drawing geometry interfaces. Point lists become DrawingGeometryPoint arrays, packed segment
 * words are split into MsoPathInfo entries, and connection directions become FixedPoint values.
 * The LimoX and LimoY wrappers each carry a single int. Each array wrapper converts its input once
 * in the constructor, and GetElements hands back that same array on every call.
 */
#region Using Directives

using System;
using System.Collections.Generic;

using CYMENEX.Office;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Commands;

using CYMENEX.Office.ThemeStyles;
using CYMENEX.Office.Utils;
#endregion
namespace CYMENEX.IxriVik.Import.Rtf {
	internal abstract class RtfDrawingPropertiesPointBased {
		private readonly DrawingGeometryPoint[] points;
		/// <summary>
		/// Copies each tuple in order, taking Item1 as x and Item2 as y; an empty list yields an
		/// empty array.
		/// </summary>
		public RtfDrawingPropertiesPointBased(List<Tuple<int, int>> rawPoints) {
			this.points = new DrawingGeometryPoint[rawPoints.Count];
			for(var i = 0; i < points.Length; i++)
				points[i] = new DrawingGeometryPoint(rawPoints[i].Item1, rawPoints[i].Item2);
		}
		public DrawingGeometryPoint[] GetElements() {
			return points;
		}
	}

	internal class RtfDrawingGeometryVerticies : RtfDrawingPropertiesPointBased, IDrawingGeometryVerticies {
		public RtfDrawingGeometryVerticies(List<Tuple<int, int>> rawPoints)
			: base(rawPoints) {
		}
	}
	internal class RtfDrawingGeometrySegmentInfo : IDrawingGeometrySegmentInfo {
		/// <summary>
		/// Each value is read as 16 bits, and the top three bits give the path type. Escape and
		/// null entries take the escape code from bits 8 to 12 and an 8-bit value from the low
		/// byte. Other types keep a 13-bit segment count from the low bits.
		/// </summary>
		public RtfDrawingGeometrySegmentInfo(List<int> rawValues) {
			this.msoPathInfos = new MsoPathInfo[rawValues.Count];
			for(var i = 0; i < msoPathInfos.Length; i++) {
				var pathType = (MsoPathType)(((UInt16)rawValues[i] & PathTypeMask) >> 13);
				if(pathType == MsoPathType.msoPathEscape || pathType == MsoPathType.msoPathNULL) {
					var escape = (MsoPathEscape)(((UInt16)rawValues[i] & PathEscapeMask) >> 8);
					var escapeType = (UInt16)rawValues[i] & PathEscapeSegmentsMask;
					msoPathInfos[i] = new MsoPathInfo(escape, escapeType);
				} else {
					var segmentsCount = (UInt16)rawValues[i] & PathSegmentsMask;
					msoPathInfos[i] = new MsoPathInfo(pathType, segmentsCount);
				}
			}
		}
		#region Fields
		const ushort PathEscapeSegmentsMask = 0xFF;
		const ushort PathSegmentsMask = 0x1FFF;
		const ushort PathEscapeMask = 0x1f00;
		const ushort PathTypeMask = 0xE000;
		readonly MsoPathInfo[] msoPathInfos;
		#endregion

		public MsoPathInfo[] GetElements() {
			return msoPathInfos;
		}
	}
	internal class RtfDrawingGeometryConnectionSites : RtfDrawingPropertiesPointBased, IDrawingGeometryConnectionSites {
		public RtfDrawingGeometryConnectionSites(List<Tuple<int, int>> rawPoints)
			: base(rawPoints) {
		}
	}
	internal class RtfDrawingGeometryConnectionSitesDir : IDrawingGeometryConnectionSitesDir {
		/// <summary>
		/// Each integer is stored directly as the FixedPoint value, with no scaling.
		/// </summary>
		public RtfDrawingGeometryConnectionSitesDir(List<int> rawValues) {
			this.sitesDir = new FixedPoint[rawValues.Count];
			for(var i = 0; i < sitesDir.Length; i++)
				sitesDir[i] = new FixedPoint() {Value = (Double)rawValues[i] };
		}
		#region Fields
		readonly FixedPoint[] sitesDir;
		#endregion

		public FixedPoint[] GetElements() {
			return sitesDir;
		}
	}
	internal abstract class RtfDrawingIntPropertyBase : IOfficeDrawingIntPropertyBase {
		public RtfDrawingIntPropertyBase(int value) {
			this.Value = value;
		}
		public int Value { get; set; }
	}
	internal class RtfDrawingGeometryLimoX : RtfDrawingIntPropertyBase, IDrawingGeometryLimoX {
		public RtfDrawingGeometryLimoX(int value) : base(value) {
		}
	}

	internal class RtfDrawingGeometryLimoY : RtfDrawingIntPropertyBase, IDrawingGeometryLimoY {
		public RtfDrawingGeometryLimoY(int value) : base(value) {
		}
	}
}
