/*
 * Packs the use-flags for floating drawing-object options into one bit-mask enum, one bit per
 * option, and exposes each bit as a boolean property. Every property reads and writes through
 * GetVal and SetVal, so the whole state is the single Mask value. Equality, hashing, cloning and
 * CopyFrom all work on that value alone.
 */
using System;
using CYMENEX.Office;

namespace CYMENEX.IxriVik.Model {
	#region DrawingObjectFloatingOptions

	public class DrawingObjectFloatingOptions : ICloneable<DrawingObjectFloatingOptions>, ISupportsCopyFrom<DrawingObjectFloatingOptions>, ISupportsSizeOf {
		#region Nested Class
		/// <summary>
		/// Each named member is a distinct single bit from 0x1 to 0x01000000. UseAll sets all 31
		/// low bits, including ones no named member uses, and UseNone clears all of them.
		/// </summary>
		public enum Mask {
			UseNone = 0x00000000,
			UseAllowOverlap = 0x00000001,
			UseHidden = 0x00000002,
			UseLayoutInTableCell = 0x00000004,
			UseLocked = 0x00000008,
			UseDisplayBehindDocumentText = 0x00000010,
			UseLeftDistance = 0x00000020,
			UseRightDistance = 0x00000040,
			UseTopDistance = 0x00000080,
			UseBottomDistance = 0x00000100,
			UseZOrder = 0x00000200,
			UseX = 0x00000400,
			UsePercentHorizontalOffset = 0x00000800,
			UseY = 0x00001000,
			UsePercentVerticalOffset = 0x00002000,
			UseHorizontalPositionType = 0x00004000,
			UseHorizontalPositionAlignment = 0x00008000,
			UseHorizontalOffset = 0x00010000,
			UseVerticalPositionType = 0x00020000,
			UseVerticalPositionAlignment = 0x00040000,
			UseVerticalOffset = 0x00080000,
			UseTextWrapType = 0x00100000,
			UseTextWrapSide = 0x00200000,
			UseRelativeHorizontalSize = 0x00400000,
			UseRelativeVerticalSize = 0x00800000,
			UseWrapPolygon = 0x01000000,
			UseAll = 0x7FFFFFFF,
		}
		#endregion
		/// <summary>
		/// Starts at UseNone, so a new instance reports false for every Use property.
		/// </summary>
		private Mask val = Mask.UseNone;
		internal Mask Value { get { return this.val; } set { this.val = value; } }

		public bool UseAllowOverlap { get { return GetVal(Mask.UseAllowOverlap); } set { SetVal(Mask.UseAllowOverlap, value); } }
		public bool UseHidden { get { return GetVal(Mask.UseHidden); } set { SetVal(Mask.UseHidden, value); } }
		public bool UseLayoutInTableCell { get { return GetVal(Mask.UseLayoutInTableCell); } set { SetVal(Mask.UseLayoutInTableCell, value); } }
		public bool UseLocked { get { return GetVal(Mask.UseLocked); } set { SetVal(Mask.UseLocked, value); } }
		public bool UseDisplayBehindDocumentText { get { return GetVal(Mask.UseDisplayBehindDocumentText); } set { SetVal(Mask.UseDisplayBehindDocumentText, value); } }

		public bool UseLeftDistance { get { return GetVal(Mask.UseLeftDistance); } set { SetVal(Mask.UseLeftDistance, value); } }
		public bool UseRightDistance { get { return GetVal(Mask.UseRightDistance); } set { SetVal(Mask.UseRightDistance, value); } }
		public bool UseTopDistance { get { return GetVal(Mask.UseTopDistance); } set { SetVal(Mask.UseTopDistance, value); } }
		public bool UseBottomDistance { get { return GetVal(Mask.UseBottomDistance); } set { SetVal(Mask.UseBottomDistance, value); } }

		public bool UseZOrder { get { return GetVal(Mask.UseZOrder); } set { SetVal(Mask.UseZOrder, value); } }

		public bool UseX { get { return GetVal(Mask.UseX); } set { SetVal(Mask.UseX, value); } }
		public bool UsePercentHorizontalOffset { get { return GetVal(Mask.UsePercentHorizontalOffset); } set { SetVal(Mask.UsePercentHorizontalOffset, value); } }

		public bool UseY { get { return GetVal(Mask.UseY); } set { SetVal(Mask.UseY, value); } }
		public bool UsePercentVerticalOffset { get { return GetVal(Mask.UsePercentVerticalOffset); } set { SetVal(Mask.UsePercentVerticalOffset, value); } }

		public bool UseHorizontalPositionType { get { return GetVal(Mask.UseHorizontalPositionType); } set { SetVal(Mask.UseHorizontalPositionType, value); } }
		public bool UseHorizontalPositionAlignment { get { return GetVal(Mask.UseHorizontalPositionAlignment); } set { SetVal(Mask.UseHorizontalPositionAlignment, value); } }
		public bool UseHorizontalOffset { get { return GetVal(Mask.UseHorizontalOffset); } set { SetVal(Mask.UseHorizontalOffset, value); } }

		public bool UseVerticalPositionType { get { return GetVal(Mask.UseVerticalPositionType); } set { SetVal(Mask.UseVerticalPositionType, value); } }
		public bool UseVerticalPositionAlignment { get { return GetVal(Mask.UseVerticalPositionAlignment); } set { SetVal(Mask.UseVerticalPositionAlignment, value); } }
		public bool UseVerticalOffset { get { return GetVal(Mask.UseVerticalOffset); } set { SetVal(Mask.UseVerticalOffset, value); } }

		public bool UseRelativeHorizontalSize { get { return GetVal(Mask.UseRelativeHorizontalSize); } set { SetVal(Mask.UseRelativeHorizontalSize, value); } }
		public bool UseRelativeVerticalSize { get { return GetVal(Mask.UseRelativeVerticalSize); } set { SetVal(Mask.UseRelativeVerticalSize, value); } }

		public bool UseTextWrapType { get { return GetVal(Mask.UseTextWrapType); } set { SetVal(Mask.UseTextWrapType, value); } }
		public bool UseTextWrapSide { get { return GetVal(Mask.UseTextWrapSide); } set { SetVal(Mask.UseTextWrapSide, value); } }
		public bool UseWrapPolygon { get { return GetVal(Mask.UseWrapPolygon); } set { SetVal(Mask.UseWrapPolygon, value); } }

		/// <summary>
		/// Sets or clears only the bits in mask and leaves the others as they were. With val 0x21
		/// (UseAllowOverlap and UseLeftDistance), SetVal(UseAllowOverlap, false) leaves 0x20.
		/// </summary>
		private void SetVal(Mask mask, bool bitVal) {
			if (bitVal)
				this.val |= mask;
			else
				this.val = this.val & ~mask;
		}
		/// <summary>
		/// Returns true when any bit of mask is set. For a multi-bit mask such as UseAll it is true
		/// if even one flag is on, not only when all are on.
		/// </summary>
		public bool GetVal(Mask mask) {
			return ((this.val & mask) != 0);
		}

		/// <summary>
		/// The mask itself is the hash, so objects that Equals treats as equal also hash alike.
		/// </summary>
		public override int GetHashCode() {
			return (int)this.Value;
		}
		/// <summary>
		/// Two options are equal when their masks match; a null or an object of another type
		/// compares unequal.
		/// </summary>
		public override bool Equals(object obj) {
			DrawingObjectFloatingOptions other = obj as DrawingObjectFloatingOptions;
			if (other == null)
				return false;
			return this.Value == other.Value;
		}
		/// <summary>
		/// The new object gets its own copy of the mask, so later changes to either side do not
		/// reach the other.
		/// </summary>
		public DrawingObjectFloatingOptions Clone() {
			DrawingObjectFloatingOptions result = new DrawingObjectFloatingOptions();
			result.CopyFrom(this);
			return result;
		}
		/// <summary>
		/// Copies only the mask, and value must not be null because its Value is read directly.
		/// </summary>
		public void CopyFrom(DrawingObjectFloatingOptions value) {
			this.Value = value.Value;
		}
		/// <summary>
		/// Delegates the size estimate to the shared size helper, passing this instance.
		/// </summary>
		public int SizeOf() {
			return ObjectSizeHelper.CalculateApproxObjectSize32(this, true);
		}
	}

	#endregion
}
