/*
 * Combines table-level properties from several sources into one result, where the first source
 * that turns on a property's flag decides its value. TablePropertiesMerger starts from an initial
 * set, taken either from a TableProperties or from an earlier merged result. Each later Merge call
 * fills in only the properties whose Use flag is still off in the merger's own options, and then
 * turns that flag on. The merger changes the OwnInfo and OwnOptions it holds in place, so the
 * order of Merge calls is the order of priority.
 */
namespace CYMENEX.IxriVik.Model {
	#region MergedTableProperties
	/// <summary>
	/// Pairs combined table property values with the option flags that say which of them are set;
	/// all behaviour comes from the base class.
	/// </summary>
	public class MergedTableProperties : MergedProperties<CombinedTablePropertiesInfo, TablePropertiesOptions> {
		public MergedTableProperties(CombinedTablePropertiesInfo info, TablePropertiesOptions options)
			: base(info, options) {
		}
	}
	#endregion
	#region TablePropertiesMerger
	public class TablePropertiesMerger : PropertiesMergerBase<CombinedTablePropertiesInfo, TablePropertiesOptions, MergedTableProperties> {
		/// <summary>
		/// The options come from properties.Info, so the flags already set in the initial
		/// properties are the ones later merges cannot override.
		/// </summary>
		public TablePropertiesMerger(TableProperties initialProperties)
			: base(new MergedTableProperties(new CombinedTablePropertiesInfo(initialProperties), initialProperties.Info)) {
		}
		/// <summary>
		/// Starts a new merge from an earlier merged result by wrapping that result's info and
		/// options in a fresh MergedTableProperties.
		/// </summary>
		public TablePropertiesMerger(MergedTableProperties initialProperties)
			: base(new MergedTableProperties(initialProperties.Info, initialProperties.Options)) {
		}
		/// <summary>
		/// Wraps the incoming values in a CombinedTablePropertiesInfo and uses the properties' Info
		/// as its flags, so MergeCore sees the same shape as the initial set.
		/// </summary>
		public void Merge(TableProperties properties) {
			MergeCore(new CombinedTablePropertiesInfo(properties), properties.Info);
		}
		/// <summary>
		/// Each property follows the same rule: it is taken only when the own flag is off and the
		/// incoming flag is on. A property that is already set is never overwritten, and one the
		/// source does not set is left alone. For example, if the first source sets UseTopBorder
		/// and a second one also sets it, the second top border is ignored. Composite values such
		/// as borders, margins, spacing, position, indent and width are copied with CopyFrom into
		/// the merger's own objects.
		/// </summary>
		protected internal override void MergeCore(CombinedTablePropertiesInfo info, TablePropertiesOptions options) {
			CombinedTablePropertiesInfo ownInfo = OwnInfo;
			TablePropertiesOptions ownOptions = OwnOptions;
			if (!ownOptions.UseBottomBorder && options.UseBottomBorder) {
				ownInfo.Borders.BottomBorder.CopyFrom(info.Borders.BottomBorder);
				ownOptions.UseBottomBorder = true;
			}
			if (!ownOptions.UseTopBorder && options.UseTopBorder) {
				ownInfo.Borders.TopBorder.CopyFrom(info.Borders.TopBorder);
				ownOptions.UseTopBorder = true;
			}
			if (!ownOptions.UseLeftBorder && options.UseLeftBorder) {
				ownInfo.Borders.LeftBorder.CopyFrom(info.Borders.LeftBorder);
				ownOptions.UseLeftBorder = true;
			}
			if (!ownOptions.UseRightBorder && options.UseRightBorder) {
				ownInfo.Borders.RightBorder.CopyFrom(info.Borders.RightBorder);
				ownOptions.UseRightBorder = true;
			}
			if (!ownOptions.UseInsideHorizontalBorder && options.UseInsideHorizontalBorder) {
				ownInfo.Borders.InsideHorizontalBorder.CopyFrom(info.Borders.InsideHorizontalBorder);
				ownOptions.UseInsideHorizontalBorder = true;
			}
			if (!ownOptions.UseInsideVerticalBorder && options.UseInsideVerticalBorder) {
				ownInfo.Borders.InsideVerticalBorder.CopyFrom(info.Borders.InsideVerticalBorder);
				ownOptions.UseInsideVerticalBorder = true;
			}
			if (!ownOptions.UseLeftMargin && options.UseLeftMargin) {
				ownInfo.CellMargins.Left.CopyFrom(info.CellMargins.Left);
				ownOptions.UseLeftMargin = true;
			}
			if (!ownOptions.UseRightMargin && options.UseRightMargin) {
				ownInfo.CellMargins.Right.CopyFrom(info.CellMargins.Right);
				ownOptions.UseRightMargin = true;
			}
			if (!ownOptions.UseTopMargin && options.UseTopMargin) {
				ownInfo.CellMargins.Top.CopyFrom(info.CellMargins.Top);
				ownOptions.UseTopMargin = true;
			}
			if (!ownOptions.UseBottomMargin && options.UseBottomMargin) {
				ownInfo.CellMargins.Bottom.CopyFrom(info.CellMargins.Bottom);
				ownOptions.UseBottomMargin = true;
			}
			if (!ownOptions.UseCellSpacing && options.UseCellSpacing) {
				ownInfo.CellSpacing.CopyFrom(info.CellSpacing);
				ownOptions.UseCellSpacing = true;
			}
			if (!ownOptions.UseFloatingPosition && options.UseFloatingPosition) {
				ownInfo.FloatingPosition.CopyFrom(info.FloatingPosition);
				ownOptions.UseFloatingPosition = true;
			}
			// General settings share one object but have separate flags, so they are copied field
			// by field; a source that sets only TableLayout passes on just that field.
			if (!ownOptions.UseIsTableOverlap && options.UseIsTableOverlap) {
				ownInfo.GeneralSettings.IsTableOverlap = info.GeneralSettings.IsTableOverlap;
				ownOptions.UseIsTableOverlap = true;
			}
			if (!ownOptions.UseTableLayout && options.UseTableLayout) {
				ownInfo.GeneralSettings.TableLayout = info.GeneralSettings.TableLayout;
				ownOptions.UseTableLayout = true;
			}
			if (!ownOptions.UseTableLook && options.UseTableLook) {
				ownInfo.GeneralSettings.TableLook = info.GeneralSettings.TableLook;
				ownOptions.UseTableLook = true;
			}
			if (!ownOptions.UseTableStyleColBandSize && options.UseTableStyleColBandSize) {
				ownInfo.GeneralSettings.TableStyleColBandSize = info.GeneralSettings.TableStyleColBandSize;
				ownOptions.UseTableStyleColBandSize = true;
			}
			if (!ownOptions.UseTableStyleRowBandSize && options.UseTableStyleRowBandSize) {
				ownInfo.GeneralSettings.TableStyleRowBandSize = info.GeneralSettings.TableStyleRowBandSize;
				ownOptions.UseTableStyleRowBandSize = true;
			}
			if (!ownOptions.UseTableIndent && options.UseTableIndent) {
				ownInfo.TableIndent.CopyFrom(info.TableIndent);
				ownOptions.UseTableIndent = true;
			}
			if (!ownOptions.UsePreferredWidth && options.UsePreferredWidth) {
				ownInfo.PreferredWidth.CopyFrom(info.PreferredWidth);
				ownOptions.UsePreferredWidth = true;
			}
			if (!ownOptions.UseRightToLeft && options.UseRightToLeft) {
				ownInfo.GeneralSettings.RightToLeft = info.GeneralSettings.RightToLeft;
				ownOptions.UseRightToLeft = true;
			}
			if (!ownOptions.UseTableAlignment && options.UseTableAlignment) {
				ownInfo.GeneralSettings.TableAlignment = info.GeneralSettings.TableAlignment;
				ownOptions.UseTableAlignment = true;
			}
		}
	}
	#endregion
}
