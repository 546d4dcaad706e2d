/*
 * Merges table cell properties field by field so that the first source to supply a field wins. The
 * merger starts from one cell's properties or from an earlier merged result. Each Merge call
 * passes the next source's combined info and options to MergeCore. MergeCore fills a field only
 * when its Use flag is still false on the merger's own options, then copies the value and sets the
 * flag, so the order of Merge calls decides precedence.
 */
namespace CYMENEX.IxriVik.Model {
	public class TableCellPropertiesMerger : PropertiesMergerBase<CombinedCellPropertiesInfo, TableCellPropertiesOptions, MergedTableCellProperties> {
		#region Constructors
		/// <summary>
		/// Seeds the merged result with this cell's combined info and its options, so fields it
		/// already marks as used can't be replaced by later merges.
		/// </summary>
		public TableCellPropertiesMerger(TableCellProperties initialProperties) :
			base(new MergedTableCellProperties(new CombinedCellPropertiesInfo(initialProperties), initialProperties.Info)) {
		}
		/// <summary>
		/// Starts from an earlier merge result's info and options, so a further chain of merges
		/// adds only the fields that result left unset.
		/// </summary>
		public TableCellPropertiesMerger(MergedTableCellProperties initialProperties)
			: base(new MergedTableCellProperties(initialProperties.Info, initialProperties.Options)) {
		}
		#endregion
		/// <summary>
		/// Wraps the cell's properties in combined info and passes the cell's own options as the
		/// flags saying which fields this source supplies.
		/// </summary>
		public void Merge(TableCellProperties properties) {
			MergeCore(new CombinedCellPropertiesInfo(properties), properties.Info);
		}
		/// <summary>
		/// Every block below follows one rule: copy when the owner lacks the field and the source
		/// has it. Example: after merging A with UseTopBorder true and then B also with
		/// UseTopBorder true, B's top border is skipped. If only B sets UseBottomBorder, B's bottom
		/// border is copied and the flag set, so a third source can no longer replace it.
		/// </summary>
		protected internal override void MergeCore(CombinedCellPropertiesInfo info, TableCellPropertiesOptions options) {
			CombinedCellPropertiesInfo ownerInfo = OwnInfo;
			TableCellPropertiesOptions ownerOptions = OwnOptions;
			// Borders and margins are filled through CopyFrom on the owner's own objects, not by
			// replacing the reference with the source's object.
			if (!ownerOptions.UseBottomBorder && options.UseBottomBorder) {
				ownerInfo.Borders.BottomBorder.CopyFrom(info.Borders.BottomBorder);
				ownerOptions.UseBottomBorder = true;
			}
			if (!ownerOptions.UseTopBorder && options.UseTopBorder) {
				ownerInfo.Borders.TopBorder.CopyFrom(info.Borders.TopBorder);
				ownerOptions.UseTopBorder = true;
			}
			if (!ownerOptions.UseLeftBorder && options.UseLeftBorder) {
				ownerInfo.Borders.LeftBorder.CopyFrom(info.Borders.LeftBorder);
				ownerOptions.UseLeftBorder = true;
			}
			if (!ownerOptions.UseRightBorder && options.UseRightBorder) {
				ownerInfo.Borders.RightBorder.CopyFrom(info.Borders.RightBorder);
				ownerOptions.UseRightBorder = true;
			}
			if (!ownerOptions.UseInsideHorizontalBorder && options.UseInsideHorizontalBorder) {
				ownerInfo.Borders.InsideHorizontalBorder.CopyFrom(info.Borders.InsideHorizontalBorder);
				ownerOptions.UseInsideHorizontalBorder = true;
			}
			if (!ownerOptions.UseInsideVerticalBorder && options.UseInsideVerticalBorder) {
				ownerInfo.Borders.InsideVerticalBorder.CopyFrom(info.Borders.InsideVerticalBorder);
				ownerOptions.UseInsideVerticalBorder = true;
			}
			if (!ownerOptions.UseTopLeftDiagonalBorder && options.UseTopLeftDiagonalBorder) {
				ownerInfo.Borders.TopLeftDiagonalBorder.CopyFrom(info.Borders.TopLeftDiagonalBorder);
				ownerOptions.UseTopLeftDiagonalBorder = true;
			}
			if (!ownerOptions.UseTopRightDiagonalBorder && options.UseTopRightDiagonalBorder) {
				ownerInfo.Borders.TopRightDiagonalBorder.CopyFrom(info.Borders.TopRightDiagonalBorder);
				ownerOptions.UseTopRightDiagonalBorder = true;
			}
			if (!ownerOptions.UseTopMargin && options.UseTopMargin) {
				ownerInfo.CellMargins.Top.CopyFrom(info.CellMargins.Top);
				ownerOptions.UseTopMargin = true;
			}
			if (!ownerOptions.UseLeftMargin && options.UseLeftMargin) {
				ownerInfo.CellMargins.Left.CopyFrom(info.CellMargins.Left);
				ownerOptions.UseLeftMargin = true;
			}
			if (!ownerOptions.UseRightMargin && options.UseRightMargin) {
				ownerInfo.CellMargins.Right.CopyFrom(info.CellMargins.Right);
				ownerOptions.UseRightMargin = true;
			}
			if (!ownerOptions.UseBottomMargin && options.UseBottomMargin) {
				ownerInfo.CellMargins.Bottom.CopyFrom(info.CellMargins.Bottom);
				ownerOptions.UseBottomMargin = true;
			}
			// General settings are plain values, so they are assigned directly.
			if (!ownerOptions.UseShadingInfoIndex && options.UseShadingInfoIndex) {
				ownerInfo.GeneralSettings.ShadingInfoIndex = info.GeneralSettings.ShadingInfoIndex;
				ownerOptions.UseShadingInfoIndex = true;
			}
			if (!ownerOptions.UseCellConditionalFormatting && options.UseCellConditionalFormatting) {
				ownerInfo.GeneralSettings.CellConditionalFormatting = info.GeneralSettings.CellConditionalFormatting;
				ownerOptions.UseCellConditionalFormatting = true;
			}
			if (!ownerOptions.UseFitText && options.UseFitText) {
				ownerInfo.GeneralSettings.FitText = info.GeneralSettings.FitText;
				ownerOptions.UseFitText = true;
			}
			if (!ownerOptions.UseHideCellMark && options.UseHideCellMark) {
				ownerInfo.GeneralSettings.HideCellMark = info.GeneralSettings.HideCellMark;
				ownerOptions.UseHideCellMark = true;
			}
			if (!ownerOptions.UseNoWrap && options.UseNoWrap) {
				ownerInfo.GeneralSettings.NoWrap = info.GeneralSettings.NoWrap;
				ownerOptions.UseNoWrap = true;
			}
			if (!ownerOptions.UseTextDirection && options.UseTextDirection) {
				ownerInfo.GeneralSettings.TextDirection = info.GeneralSettings.TextDirection;
				ownerOptions.UseTextDirection = true;
			}
			if (!ownerOptions.UseVerticalAlignment && options.UseVerticalAlignment) {
				ownerInfo.GeneralSettings.VerticalAlignment = info.GeneralSettings.VerticalAlignment;
				ownerOptions.UseVerticalAlignment = true;
			}
			// Preferred width, like the borders, is copied into the owner's existing object.
			if (!ownerOptions.UsePreferredWidth && options.UsePreferredWidth) {
				ownerInfo.PreferredWidth.CopyFrom(info.PreferredWidth);
				ownerOptions.UsePreferredWidth = true;
			}
		}
	}
}
