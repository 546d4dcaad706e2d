/*
 * Records which of the three size fields a size info actually sets, as bits in one Mask value.
 * Each Use property reads or writes its own bit through GetVal and SetVal, and equality, hashing
 * and copying all work on the whole mask at once.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.History;
using CYMENEX.Office.Internal;
using CYMENEX.Office.Serializing;
using CYMENEX.Office.Utils;
namespace CYMENEX.IxriVik.Model {
	#region DrawingObjectSizeOptions
	public class DrawingObjectSizeOptions : ICacheSupport<DrawingObjectSizeOptions>, ICloneable<DrawingObjectSizeOptions>, ISupportsCopyFrom<DrawingObjectSizeOptions>, ISupportsSizeOf {
		#region Mask
		[Flags]
		public enum Mask {
			UseNone = 0,  
			UseExtentWidth = 0x10,
			UseExtentHeight = 0x20,
			UseEffectExtent = 0x40,
			/// <summary>
			/// UseAll sets every bit below the sign bit, not only the three defined flags.
			/// </summary>
			UseAll = 0x7FFFFFFF
		}
		#endregion
		Mask val = Mask.UseNone;
		internal Mask Value {
			get { return val; }
			set { val = value; }
		}
		public bool UseExtentWidth {
			get { return GetVal(Mask.UseExtentWidth); }
			set { SetVal(Mask.UseExtentWidth, value); }
		}
		public bool UseExtentHeight {
			get { return GetVal(Mask.UseExtentHeight); }
			set { SetVal(Mask.UseExtentHeight, value); }
		}
		public bool UseEffectExtent {
			get { return GetVal(Mask.UseEffectExtent); }
			set { SetVal(Mask.UseEffectExtent, value); }
		}
		void SetVal(Mask mask, bool bitVal) {
			// Example: a val of 0x10 with UseExtentHeight set to true becomes 0x30, and setting it
			// to false clears it back to 0x10.
			if (bitVal)
				val |= mask;
			else
				val &= ~mask;
		}
		public bool GetVal(Mask mask) {
			// With a multi-bit mask such as UseAll, this is true if any one of its bits is set.
			return (val & mask) != 0;
		}
		public override int GetHashCode() {
			// The mask itself is the hash, which matches Equals because Equals also compares only
			// the masks.
			return (int)Value;
		}
		public override bool Equals(object obj) {
			DrawingObjectSizeOptions options = obj as DrawingObjectSizeOptions;
			if (options == null)
				return false;
			return Value == options.Value;
		}
		#region ICloneable<DrawingObjectSizeOptions> implementation
		public DrawingObjectSizeOptions Clone() {
			DrawingObjectSizeOptions result = new DrawingObjectSizeOptions();
			result.CopyFrom(this);
			return result;
		}
		#endregion
		#region ISupportsCopyFrom<DrawingObjectSizeOptions> implementation
		public void CopyFrom(DrawingObjectSizeOptions value) {
			// Only the mask is copied, so the copy equals the source.
			Value = value.Value;
		}
		#endregion
		#region ISupportsSizeOf implementation
		public int SizeOf() {
			return Office.ObjectSizeHelper.CalculateApproxObjectSize32(this, true);
		}
		#endregion
	}
	#endregion
}
