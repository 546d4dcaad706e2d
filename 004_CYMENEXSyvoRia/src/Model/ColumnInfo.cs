/*
 * Packs a column's outline level and four boolean flags into one int, so the settings can be
 * stored or copied as a single value. The low three bits hold the level and each bit above them
 * holds one flag.
 */
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public struct ColumnInfo : ICloneable<ColumnInfo>, ISupportsSizeOf {
		const int MaskOutlineLevel = 0x0007;
		const int MaskBestFit = 0x0008;
		const int MaskIsHidden = 0x0010;
		const int MaskIsCollapsed = 0x0020;
		const int MaskIsCustomWidth = 0x0040;
		public const int DefaultValue = 0;
		int packedValues;
		public int PackedValues { get { return packedValues; } set { packedValues = value; } }
		/// <summary>
		/// Only the low three bits are kept, so levels run 0 to 7. Setting 9 stores 9 &amp; 7 = 1
		/// and leaves the flag bits alone.
		/// </summary>
		public int OutlineLevel { get { return packedValues & MaskOutlineLevel; } set { packedValues = (packedValues & ~MaskOutlineLevel) | (value & MaskOutlineLevel); } }
		public bool BestFit { get { return GetBooleanValue(MaskBestFit); } set { SetBooleanValue(MaskBestFit, value); } }
		public bool IsHidden { get { return GetBooleanValue(MaskIsHidden); } set { SetBooleanValue(MaskIsHidden, value); } }
		public bool IsCollapsed { get { return GetBooleanValue(MaskIsCollapsed); } set { SetBooleanValue(MaskIsCollapsed, value); } }
		public bool IsCustomWidth { get { return GetBooleanValue(MaskIsCustomWidth); } set { SetBooleanValue(MaskIsCustomWidth, value); } }
		void SetBooleanValue(int mask, bool bitVal) {
			if(bitVal)
				packedValues |= mask;
			else
				packedValues &= ~mask;
		}
		bool GetBooleanValue(int mask) {
			return (packedValues & mask) != 0;
		}
		#region ISupportsSizeOf Members
		public int SizeOf() {
			return DXMarshal.SizeOf(typeof(ColumnInfo));
		}
		#endregion
		#region Clone
		/// <summary>
		/// Returning this hands back a full copy, because the type is a struct.
		/// </summary>
		public ColumnInfo Clone() {
			return this;
		}
		#endregion
	}
}
