/*
 * Holds the general settings of one table: banding sizes, overlap, layout, look, alignment,
 * direction, caption, description and a shading reference. The shading is kept as an index into
 * the ShadingInfoCache reached through an IColorProvider, not as a shading object. Copying within
 * one document model keeps that index as is, while copying between models remaps it through
 * ShadingInfo.Copy. TableGeneralSettingsInfoCache keeps unique instances and builds its default
 * item from SetDefaultValues.
 */
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.Utils;
using System;
using System.ComponentModel;
using System.Drawing;

#region TableGeneralSettingsInfo

namespace CYMENEX.IxriVik.Model {
	#region TableGeneralSettingsInfo		
	public class TableGeneralSettingsInfo : ICloneable<TableGeneralSettingsInfo>, ISupportsCopyFromOtherModel<TableGeneralSettingsInfo>, ISupportsCopyFrom<TableGeneralSettingsInfo>, ISupportsSizeOf, IShadingProperties {
		#region Fields
		int tableStyleColumnBandSize;
		int tableStyleRowBandSize;
		bool isTableOverlap;
		bool avoidDoubleBorders;
		TableLayoutType tableLayout;
		TableLookTypes tableLook;
		/// <summary>
		/// Position in colorProvider.Cache.ShadingInfoCache, so it only has meaning inside the
		/// model that owns that cache.
		/// </summary>
		int shadingInfoIndex;
		TableRowAlignment tableAlignment;
		bool rightToLeft;
		string caption = String.Empty;
		string description = String.Empty;
		#endregion
		public int TableStyleColBandSize { get { return tableStyleColumnBandSize; } set { tableStyleColumnBandSize = value; } }
		public int TableStyleRowBandSize { get { return tableStyleRowBandSize; } set { tableStyleRowBandSize = value; } }
		public bool IsTableOverlap { get { return isTableOverlap; } set { isTableOverlap = value; } }
		public bool AvoidDoubleBorders { get { return avoidDoubleBorders; } set { avoidDoubleBorders = value; } }
		public TableLayoutType TableLayout { get { return tableLayout; } set { tableLayout = value; } }
		public TableRowAlignment TableAlignment { get { return tableAlignment; } set { tableAlignment = value; } }
		public TableLookTypes TableLook { get { return tableLook; } set { tableLook = value; } }
		public int ShadingInfoIndex { get { return shadingInfoIndex; } set { shadingInfoIndex = value; } }
		public bool RightToLeft { get { return rightToLeft; } set { rightToLeft = value; } }
		public string Caption { get { return caption; } set { caption = value; } }
		public string Description { get { return description; } set { description = value; } }
		/// <summary>
		/// Same-model copy: the shading index is taken over unchanged because source and target
		/// read the same cache.
		/// </summary>
		public void CopyFrom(TableGeneralSettingsInfo info) {
			CopyModelIndependentProperties(info);
			ShadingInfoIndex = info.ShadingInfoIndex;
		}
		/// <summary>
		/// Copies every field except the shading index, which each CopyFrom overload sets in its
		/// own way.
		/// </summary>
		void CopyModelIndependentProperties(TableGeneralSettingsInfo info) {
			TableStyleColBandSize = info.TableStyleColBandSize;
			TableStyleRowBandSize = info.TableStyleRowBandSize;
			IsTableOverlap = info.IsTableOverlap;
			TableLayout = info.TableLayout;
			TableLook = info.TableLook;
			TableAlignment = info.TableAlignment;
			AvoidDoubleBorders = info.AvoidDoubleBorders;
			RightToLeft = info.RightToLeft;
			Caption = info.Caption;
			Description = info.Description;
		}
		/// <summary>
		/// Cross-model copy: ShadingInfo.Copy receives the source model's index and returns the
		/// index to use in the target model.
		/// </summary>
		public void CopyFrom(TableGeneralSettingsInfo info, DocumentModel sourceModel, DocumentModel targetModel) {
			CopyModelIndependentProperties(info);
			ShadingInfoIndex = ShadingInfo.Copy(sourceModel, info.ShadingInfoIndex, targetModel);
		}
		#region ICloneable Members
		/// <summary>
		/// Uses the same-model CopyFrom, so the clone points at the same shading entry as this
		/// instance.
		/// </summary>
		public TableGeneralSettingsInfo Clone() {
			TableGeneralSettingsInfo result = new TableGeneralSettingsInfo();
			result.CopyFrom(this);
			return result;
		}
		#endregion
		/// <summary>
		/// Compares all eleven settings, comparing the shading by its index rather than by its
		/// contents; strings compare by value.
		/// </summary>
		public override bool Equals(object obj) {
			TableGeneralSettingsInfo other = obj as TableGeneralSettingsInfo;
			if (other == null)
				return false;
			return TableLayout == other.TableLayout && TableLook == other.TableLook && IsTableOverlap == other.IsTableOverlap &&
				TableStyleColBandSize == other.TableStyleColBandSize && TableStyleRowBandSize == other.TableStyleRowBandSize && ShadingInfoIndex == other.ShadingInfoIndex &&
				TableAlignment == other.TableAlignment && AvoidDoubleBorders == other.AvoidDoubleBorders && RightToLeft == other.RightToLeft &&
				Caption == other.Caption && Description == other.Description;
		}
		/// <summary>
		/// Hashes the same eleven values that Equals compares, so equal instances get equal hashes.
		/// </summary>
		public override int GetHashCode() {
			return HashCodeHelper.CalculateGeneric(tableLayout, tableLook, isTableOverlap, tableStyleColumnBandSize, tableStyleRowBandSize, shadingInfoIndex, tableAlignment, AvoidDoubleBorders, RightToLeft, Caption, Description);
		}
		#region ISupportsSizeOf Members
		public int SizeOf() {
			return ObjectSizeHelper.CalculateApproxObjectSize32(this, true);
		}
		#endregion
		protected internal ShadingInfo GetShadingInfo(IColorProvider colorProvider) {
			return colorProvider.Cache.ShadingInfoCache[ShadingInfoIndex];
		}
		/// <summary>
		/// Builds a ShadingInfo for backColor from the color model cache, then stores the index
		/// that GetShadingInfoIndex returns for it. The field is written directly.
		/// </summary>
		protected internal void SetShadingInfoIndex(IColorProvider colorProvider, Color backColor) {
			shadingInfoIndex = ShadingInfo.GetShadingInfoIndex(colorProvider.Cache.ShadingInfoCache, ShadingInfo.Create(colorProvider.Cache.ColorModelInfoCache, backColor));
		}
		/// <summary>
		/// Looks up the shading entry by index and lets it compute the color with the provider.
		/// </summary>
		protected internal Color GetActualBackgroundColor(IColorProvider colorProvider) {
			return colorProvider.Cache.ShadingInfoCache[ShadingInfoIndex].CalculateActualColor(colorProvider);
		}
	}
	#endregion

	#region TableGeneralSettingsInfoCache
	public class TableGeneralSettingsInfoCache : UniqueItemsCache<TableGeneralSettingsInfo> {
		public TableGeneralSettingsInfoCache(DocumentModelUnitConverter unitConverter)
			: base(unitConverter) {
		}
		protected override TableGeneralSettingsInfo CreateDefaultItem(IDocumentModelUnitConverter unitConverter) {
			TableGeneralSettingsInfo result = new TableGeneralSettingsInfo();
			SetDefaultValues(result);
			return result;
		}
		/// <summary>
		/// Band sizes 1, overlap on, Autofit layout, no look flags, left alignment, shading index
		/// 0. AvoidDoubleBorders and RightToLeft stay false, and Caption and Description stay
		/// empty, because they are not set here.
		/// </summary>
		public static void SetDefaultValues(TableGeneralSettingsInfo info) {
			info.TableStyleColBandSize = 1;
			info.TableStyleRowBandSize = 1;
			info.IsTableOverlap = true;
			info.TableLayout = TableLayoutType.Autofit;
			info.TableLook = TableLookTypes.None;
			info.TableAlignment = TableRowAlignment.Left;
			info.ShadingInfoIndex = 0;
		}
	}
	#endregion
}
#endregion
