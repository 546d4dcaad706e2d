/*
 * Holds one integer stripe size as a value type. Create builds an instance from an int, Clone
 * copies it through Create, and SizeOf reports the marshaled size.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region StripeSizeInfo
	public struct StripeSizeInfo : ICloneable<StripeSizeInfo>, ISupportsSizeOf {
		public const int DefaultValue = 1;
		int stripeSize;
		public static StripeSizeInfo Create(int value) {
			return new StripeSizeInfo() {
				StripeSize = value
			};
		}
		public int StripeSize { get { return stripeSize; } set { stripeSize = value; } }
		#region ISupportsSizeOf Members
		public int SizeOf() {
			// Size is taken from the struct type rather than the instance, so every StripeSizeInfo
			// reports the same value.
			return DXMarshal.SizeOf(typeof(StripeSizeInfo));
		}
		#endregion
		#region ICloneable<StripeSizeInfo> Members
		public StripeSizeInfo Clone() {
			return Create(StripeSize);
		}
		#endregion
	}
	#endregion
}
