/*
 * Base for info objects that pack flags and small unsigned integers into one 32-bit field. A flag
 * uses a single-bit mask, and an integer uses a mask and a shift. Equality checks the type, then
 * defers to the subclass.
 */
using System;
using CYMENEX.Utils;
namespace CYMENEX.SyvoRia.Model {
	#region SpreadsheetPackedValuesInfoObject
	public abstract class SpreadsheetPackedValuesInfoObject {
		uint packedValues;
		[CLSCompliant(false)]
		protected uint PackedValues { get { return packedValues; } set { packedValues = value; } }
		public override bool Equals(object obj) {
			SpreadsheetPackedValuesInfoObject that = obj as SpreadsheetPackedValuesInfoObject;
			if (that == null) return false;
			return EqualsCore(that);
		}
		public override int GetHashCode() {
			return GetHashCodeCore();
		}
		public abstract bool EqualsCore(SpreadsheetPackedValuesInfoObject obj);
		public abstract int GetHashCodeCore();
		internal void SetBooleanVal(uint mask, bool bitVal) {
			if (bitVal)
				packedValues |= mask;
			else
				packedValues &= ~mask;
		}
		internal bool GetBooleanVal(uint mask) {
			return (packedValues & mask) != 0x00000000;
		}
		internal uint GetUInt(uint mask, int shift) {
			return (packedValues & mask) >> shift;
		}
		/// <summary>
		/// Clears the masked bits, then writes the shifted value clipped to the mask. With mask
		/// 0x30 and shift 4, value 2 stores 0x20 and GetUInt returns 2. Value 5 becomes
		/// 0x50&amp;0x30=0x10 and reads back as 1.
		/// </summary>
		internal void SetUInt(uint value, uint mask, int shift) {
			packedValues &= ~mask;
			packedValues |= ((value << shift) & mask);
		}
		public int SizeOf() {
			return DXMarshal.SizeOf(this.GetType());
		}
		public override string ToString() {
			return base.ToString();
		}
	}
	#endregion
}
