/*
 * Holds a section's page border settings: the outer borders come from the base class, and three
 * small enum values are packed into one integer. Because of this packing, copying, comparing and
 * hashing the three flags each touch a single field.
 */
using System;
using CYMENEX.Office;
using CYMENEX.RichEdit.Export;

namespace CYMENEX.IxriVik.Model {
	#region PageBordersInfo
	public class PageBordersInfo : OuterBorders, ICloneable<PageBordersInfo>, ISupportsCopyFrom<PageBordersInfo>, ISupportsSizeOf, ISectionPageBorders, IResettable {
		/// <summary>
		/// Display uses bits 0 and 1, OffsetFrom uses bit 2 and ZOrder uses bit 3, so the three
		/// values never overlap.
		/// </summary>
		const int MaskDisplay = 3; 
		const int MaskOffsetFrom = 4; 
		const int MaskZOrder = 8; 
		int packedValues;
		/// <summary>
		/// Setting Display to 5 stores 5 &amp; 3 = 1, so high bits are dropped instead of spilling
		/// into the other flags.
		/// </summary>
		public PageBordersDisplay Display { get { return (PageBordersDisplay)(packedValues & MaskDisplay); } set { packedValues &= ~MaskDisplay; packedValues |= ((int)value) & MaskDisplay; } }
		public PageBordersOffsetFrom OffsetFrom { get { return (PageBordersOffsetFrom)GetBitValue(MaskOffsetFrom); } set { SetBitValue(MaskOffsetFrom, (int)value); } }
		public PageBordersZOrder ZOrder { get { return (PageBordersZOrder)GetBitValue(MaskZOrder); } set { SetBitValue(MaskZOrder, (int)value); } }
		/// <summary>
		/// Any nonzero value sets the bit, so an enum value of 2 reads back as 1.
		/// </summary>
		void SetBitValue(int mask, int bitVal) {
			if (bitVal != 0)
				packedValues |= mask;
			else
				packedValues &= ~mask;
		}
		int GetBitValue(int mask) {
			return ((packedValues & mask) == 0) ? 0 : 1;
		}
		#region ICloneable<PageBordersInfo> Members
		public PageBordersInfo Clone() {
			PageBordersInfo info = new PageBordersInfo();
			info.CopyFrom(this);
			return info;
		}
		#endregion
		#region ISupportsCopyFrom<PageBordersInfo> Members
		public void CopyFrom(PageBordersInfo info) {
			CopyFromOuterBorders(info);
			packedValues = info.packedValues;
		}
		#endregion
		public override bool Equals(object obj) {
			PageBordersInfo info = obj as PageBordersInfo;
			if (info == null)
				return false;
			// GetHashCode combines the same two parts, so equal items hash alike.
			return base.Equals(info) && packedValues == info.packedValues;
		}
		public override int GetHashCode() {
			return base.GetHashCode() ^ packedValues;
		}
		public int SizeOf() {
			return CYMENEX.Office.ObjectSizeHelper.CalculateApproxObjectSize32(this, true);
		}
		void IResettable.Reset() {
		}
	}
	#endregion
}
