/*
 * Holds one drawing object's extent width, extent height and effect extent as a value item for a
 * unique-items cache. Equality and hashing both use exactly these three fields, and Clone builds a
 * new instance through CopyFrom.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Office.Internal;
using CYMENEX.Office.Serializing;
using CYMENEX.Office.Utils;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Model {
	#region DrawingObjectSizeInfo
	public class DrawingObjectSizeInfo : ICacheSupport<DrawingObjectSizeInfo>, ICloneable<DrawingObjectSizeInfo>, ISupportsCopyFrom<DrawingObjectSizeInfo>, ISupportsSizeOf {
		#region Properties
		public int ExtentWidth { get; set; } 
		public int ExtentHeight { get; set; }
		public DrawingObjectEffectExtent EffectExtent { get; set; }
		#endregion
		#region ISupportsCopyFrom<DrawingObjectSizeInfo> implementation
		public void CopyFrom(DrawingObjectSizeInfo value) {
			ExtentWidth = value.ExtentWidth;
			ExtentHeight = value.ExtentHeight;
			EffectExtent = value.EffectExtent;
		}
		#endregion
		#region ICloneable<DrawingObjectSizeInfo> implementation
		public DrawingObjectSizeInfo Clone() {
			DrawingObjectSizeInfo result = new DrawingObjectSizeInfo();
			// CopyFrom fills all three fields, so the clone compares equal to this instance.
			result.CopyFrom(this);
			return result;
		}
		#endregion
		#region ISupportsSizeOf implementation
		public int SizeOf() {
			return Office.ObjectSizeHelper.CalculateApproxObjectSize32(this, true);
		}
		#endregion
		#region Equals
		public override bool Equals(object obj) {
			DrawingObjectSizeInfo info = obj as DrawingObjectSizeInfo;
			// Any argument that is not a DrawingObjectSizeInfo, including null, gives false.
			if (info == null)
				return false;
			// Two infos are equal only when all three fields match.
			return ExtentWidth == info.ExtentWidth &&
				   ExtentHeight == info.ExtentHeight &&
				   EffectExtent.Equals(info.EffectExtent);
		}
		#endregion
		public override int GetHashCode() {
			// Hashes the same three fields that Equals compares, so equal infos get equal hash
			// codes.
			return HashCodeHelper.CalculateGeneric(ExtentWidth, ExtentHeight, EffectExtent);
		}
	}
	#endregion
}
