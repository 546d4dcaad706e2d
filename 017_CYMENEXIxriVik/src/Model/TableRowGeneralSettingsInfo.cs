/*
 * Holds a table row's general settings as one mutable value: split and header flags, grid cell
 * counts before and after, alignment, shading index and div id. Copy, clone, value equality and
 * hashing all cover the same eight fields, which lets UniqueItemsCache keep one shared instance
 * for each distinct combination. The cache's default item leaves every field at false or zero,
 * except for alignment, which is Left.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.Utils.Internal;

namespace CYMENEX.IxriVik.Model {
	#region TableRowGeneralSettingsInfo
	public class TableRowGeneralSettingsInfo: ICloneable<TableRowGeneralSettingsInfo>, ISupportsCopyFrom<TableRowGeneralSettingsInfo>, ISupportsSizeOf {
		bool cantSplit;
		bool hideCellMark;
		bool header;
		int gridBefore;
		int gridAfter;
		TableRowAlignment tableRowAlignment;
		int shadingInfoIndex;
		int divId;
		public bool CantSplit {
			get { return cantSplit; }
			set { cantSplit = value; }
		}
		public bool HideCellMark {
			get { return hideCellMark; }
			set { hideCellMark = value; }
		}
		public bool Header {
			get { return header; }
			set { header = value; }
		}
		public int GridBefore {
			get { return gridBefore; }
			set { gridBefore = value; }
		}
		public int GridAfter {
			get { return gridAfter; }
			set { gridAfter = value; }
		}
		public TableRowAlignment TableRowAlignment {
			get { return tableRowAlignment; }
			set { tableRowAlignment = value; }
		}
		public int ShadingInfoIndex {
			get { return shadingInfoIndex; }
			set { shadingInfoIndex = value; }
		}
		public int DivId {
			get { return divId; }
			set { divId = value; }
		}
		/// <summary>
		/// Copies all eight fields. A new field has to be added here and in Equals and GetHashCode
		/// too, or cached instances would be treated as equal when they differ.
		/// </summary>
		public void CopyFrom(TableRowGeneralSettingsInfo info) {
			this.CantSplit = info.CantSplit;
			this.HideCellMark = info.HideCellMark;
			this.Header = info.Header;
			this.GridBefore = info.GridBefore;
			this.GridAfter = info.GridAfter;
			this.TableRowAlignment = info.TableRowAlignment;
			this.ShadingInfoIndex = info.ShadingInfoIndex;
			this.DivId = info.DivId;
		}
		public TableRowGeneralSettingsInfo Clone() {
			TableRowGeneralSettingsInfo result = new TableRowGeneralSettingsInfo();
			result.CopyFrom(this);
			return result;
		}
		/// <summary>
		/// Returns false for null or any other type; otherwise two infos are equal only when all
		/// eight fields match.
		/// </summary>
		public override bool Equals(object obj) {
			TableRowGeneralSettingsInfo info = obj as TableRowGeneralSettingsInfo;
			if (info == null)
				return false;
			return this.CantSplit == info.CantSplit &&
				this.HideCellMark == info.HideCellMark &&
				this.Header == info.Header &&
				this.GridBefore == info.GridBefore &&
				this.GridAfter == info.GridAfter &&
				this.ShadingInfoIndex == info.ShadingInfoIndex &&
				this.TableRowAlignment == info.TableRowAlignment &&
				this.DivId == info.DivId;
		}
		/// <summary>
		/// The arguments list shadingInfoIndex before tableRowAlignment, in the order of the
		/// generic type parameters rather than the order the fields are declared.
		/// </summary>
		public override int GetHashCode() {
			return HashCodeHelper.CalculateGeneric<bool, bool, bool, int, int, int, TableRowAlignment, int>(cantSplit, hideCellMark,
				header, gridBefore, gridAfter, shadingInfoIndex, tableRowAlignment, divId);
		}
		public int SizeOf() {
			return ObjectSizeHelper.CalculateApproxObjectSize32(this, sizeOfClassItself: true);
		}
	}
	#endregion
	#region TableRowGeneralSettingsInfoCache
	/// <summary>
	/// Cache of shared row settings instances; its default item is built with SetDefaultValues.
	/// </summary>
	public class TableRowGeneralSettingsInfoCache : UniqueItemsCache<TableRowGeneralSettingsInfo> {
		public TableRowGeneralSettingsInfoCache(DocumentModelUnitConverter unitConverter) : base(unitConverter) {
		}
		protected override TableRowGeneralSettingsInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			TableRowGeneralSettingsInfo result = new TableRowGeneralSettingsInfo();
			SetDefaultValues(result);
			return result;
		}
		/// <summary>
		/// Only the alignment is assigned. A fresh instance already has false or zero in its other
		/// fields, but on a reused instance those fields keep whatever values they held.
		/// </summary>
		public static void SetDefaultValues(TableRowGeneralSettingsInfo info) {
			info.TableRowAlignment = TableRowAlignment.Left;
		}
	}
	#endregion
}
