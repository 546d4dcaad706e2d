/*
 * Turns the bit masks on table, row, cell, floating object and shape property objects into named
 * boolean checks. Most methods AND the receiver's Mask with one member of the matching
 * Options.Mask type and return true on any shared bit. The inline picture check is the exception:
 * it compares a value with a default instead. Each method reads its receiver only once, so the
 * checks share no state and can be called in any order.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.RichEdit.Export {
	/// <summary>
	/// Table-level checks, each reading ITableProperties.Mask against a TablePropertiesOptions.Mask
	/// member. Because the row and cell classes define methods with the same names, the receiver's
	/// static type decides which mask type is consulted.
	/// </summary>
	static class TablePropertiesExtensions {
		/// <summary>
		/// The test is "any bit in common", not equality. If Mask holds UseTableStyleRowBandSize
		/// together with UseTableIndent, this returns true, and so does UseTableIndent. A mask of
		/// zero makes every method here return false. A null receiver throws when Mask is read
		/// instead of returning false.
		/// </summary>
		public static bool UseTableStyleRowBandSize(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseTableStyleRowBandSize) != 0;
		}
		public static bool UseTableStyleColBandSize(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseTableStyleColBandSize) != 0;
		}
		public static bool UsePreferredWidth(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UsePreferredWidth) != 0;
		}
		public static bool UseTableAlignment(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseTableAlignment) != 0;
		}
		/// <summary>
		/// Tests the table-level flag only. The row-level method with the same name tests
		/// TableRowPropertiesOptions.Mask.UseCellSpacing, so the two can disagree for the same
		/// table.
		/// </summary>
		public static bool UseCellSpacing(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseCellSpacing) != 0;
		}
		public static bool UseTableIndent(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseTableIndent) != 0;
		}
		public static bool UseBottomBorder(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseBottomBorder) != 0;
		}
		public static bool UseLeftBorder(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseLeftBorder) != 0;
		}
		public static bool UseRightBorder(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseRightBorder) != 0;
		}
		public static bool UseTopBorder(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseTopBorder) != 0;
		}
		public static bool UseInsideHorizontalBorder(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseInsideHorizontalBorder) != 0;
		}
		public static bool UseInsideVerticalBorder(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseInsideVerticalBorder) != 0;
		}
		/// <summary>
		/// Says whether the table's shading index is set. It does not check the index value.
		/// </summary>
		public static bool UseShadingInfoIndex(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseShadingInfoIndex) != 0;
		}
		public static bool UseTableLayout(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseTableLayout) != 0;
		}
		public static bool UseLeftMargin(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseLeftMargin) != 0;
		}
		public static bool UseTopMargin(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseTopMargin) != 0;
		}
		public static bool UseRightMargin(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseRightMargin) != 0;
		}
		public static bool UseBottomMargin(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseBottomMargin) != 0;
		}
		/// <summary>
		/// Reads the flag bit only. It says whether right-to-left is specified, not whether the
		/// table is right-to-left.
		/// </summary>
		public static bool UseRightToLeft(this ITableProperties properties) {
			return (properties.Mask & TablePropertiesOptions.Mask.UseRightToLeft) != 0;
		}
	}
	/// <summary>
	/// Row-level checks on ITableRowProperties.Mask, using TableRowPropertiesOptions.Mask. The rule
	/// is the same as for tables: a row flag is on when its bits overlap the mask.
	/// </summary>
	static class TableRowPropertiesExtensions {
		/// <summary>
		/// If Mask holds only UseHeight and UseHeader, this method and UseHeader return true, while
		/// UseCantSplit and UseGridBefore return false.
		/// </summary>
		public static bool UseHeight(this ITableRowProperties properties) {
			return (properties.Mask & TableRowPropertiesOptions.Mask.UseHeight) != 0;
		}
		public static bool UseCantSplit(this ITableRowProperties properties) {
			return (properties.Mask & TableRowPropertiesOptions.Mask.UseCantSplit) != 0;
		}
		public static bool UseHideCellMark(this ITableRowProperties properties) {
			return (properties.Mask & TableRowPropertiesOptions.Mask.UseHideCellMark) != 0;
		}
		public static bool UseGridBefore(this ITableRowProperties properties) {
			return (properties.Mask & TableRowPropertiesOptions.Mask.UseGridBefore) != 0;
		}
		public static bool UseGridAfter(this ITableRowProperties properties) {
			return (properties.Mask & TableRowPropertiesOptions.Mask.UseGridAfter) != 0;
		}
		public static bool UseWidthBefore(this ITableRowProperties properties) {
			return (properties.Mask & TableRowPropertiesOptions.Mask.UseWidthBefore) != 0;
		}
		public static bool UseWidthAfter(this ITableRowProperties properties) {
			return (properties.Mask & TableRowPropertiesOptions.Mask.UseWidthAfter) != 0;
		}
		/// <summary>
		/// This is an overload on a row receiver. A table receiver would bind to the table version,
		/// which reads a different mask enum.
		/// </summary>
		public static bool UseCellSpacing(this ITableRowProperties properties) {
			return (properties.Mask & TableRowPropertiesOptions.Mask.UseCellSpacing) != 0;
		}
		public static bool UseTableRowAlignment(this ITableRowProperties properties) {
			return (properties.Mask & TableRowPropertiesOptions.Mask.UseTableRowAlignment) != 0;
		}
		public static bool UseHeader(this ITableRowProperties properties) {
			return (properties.Mask & TableRowPropertiesOptions.Mask.UseHeader) != 0;
		}
		/// <summary>
		/// Reports the row's own shading flag. It is independent of the table and cell flags with
		/// the same name.
		/// </summary>
		public static bool UseShadingInfoIndex(this ITableRowProperties properties) {
			return (properties.Mask & TableRowPropertiesOptions.Mask.UseShadingInfoIndex) != 0;
		}
		public static bool UseDivId(this ITableRowProperties properties) {
			return (properties.Mask & TableRowPropertiesOptions.Mask.UseDivId) != 0;
		}
	}
	/// <summary>
	/// Cell-level checks on ITableCellProperties.Mask, using TableCellPropertiesOptions.Mask. This
	/// is the only class that covers diagonal borders and conditional formatting.
	/// </summary>
	static class TableCellPropertiesExtensions {
		/// <summary>
		/// Shares its name with the table check but reads the cell mask, so a cell can report false
		/// here while its table reports true.
		/// </summary>
		public static bool UsePreferredWidth(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UsePreferredWidth) != 0;
		}
		public static bool UseHideCellMark(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseHideCellMark) != 0;
		}
		public static bool UseNoWrap(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseNoWrap) != 0;
		}
		public static bool UseFitText(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseFitText) != 0;
		}
		public static bool UseLeftMargin(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseLeftMargin) != 0;
		}
		public static bool UseRightMargin(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseRightMargin) != 0;
		}
		public static bool UseTopMargin(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseTopMargin) != 0;
		}
		public static bool UseBottomMargin(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseBottomMargin) != 0;
		}
		public static bool UseTextDirection(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseTextDirection) != 0;
		}
		public static bool UseVerticalAlignment(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseVerticalAlignment) != 0;
		}
		/// <summary>
		/// Returns whether the conditional-formatting bit is set in the cell's mask. It does not
		/// evaluate any formatting.
		/// </summary>
		public static bool UseCellConditionalFormatting(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseCellConditionalFormatting) != 0;
		}
		public static bool UseLeftBorder(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseLeftBorder) != 0;
		}
		public static bool UseRightBorder(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseRightBorder) != 0;
		}
		public static bool UseTopBorder(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseTopBorder) != 0;
		}
		public static bool UseBottomBorder(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseBottomBorder) != 0;
		}
		public static bool UseInsideHorizontalBorder(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseInsideHorizontalBorder) != 0;
		}
		public static bool UseInsideVerticalBorder(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseInsideVerticalBorder) != 0;
		}
		/// <summary>
		/// The top-left and top-right diagonals are separate flags. Setting one leaves the other
		/// false.
		/// </summary>
		public static bool UseTopLeftDiagonalBorder(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseTopLeftDiagonalBorder) != 0;
		}
		public static bool UseTopRightDiagonalBorder(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseTopRightDiagonalBorder) != 0;
		}
		/// <summary>
		/// This is the cell's own shading flag. The row and table flags with the same name are
		/// tested against their own masks.
		/// </summary>
		public static bool UseShadingInfoIndex(this ITableCellProperties properties) {
			return (properties.Mask & TableCellPropertiesOptions.Mask.UseShadingInfoIndex) != 0;
		}
	}
	/// <summary>
	/// Floating object checks on IFloatingObjectProperties.Mask, using FloatingObjectOptions.Mask
	/// members. Each distance side has its own flag, so a mask holding only UseLeftDistance returns
	/// false for the other three distance checks.
	/// </summary>
	static class FloatingObjectPropertiesExtensions {
		public static bool UseBottomDistance(this IFloatingObjectProperties properties) {
			return (properties.Mask & FloatingObjectOptions.Mask.UseBottomDistance) != 0;
		}
		public static bool UseLeftDistance(this IFloatingObjectProperties properties) {
			return (properties.Mask & FloatingObjectOptions.Mask.UseLeftDistance) != 0;
		}
		public static bool UseRightDistance(this IFloatingObjectProperties properties) {
			return (properties.Mask & FloatingObjectOptions.Mask.UseRightDistance) != 0;
		}
		public static bool UseTopDistance(this IFloatingObjectProperties properties) {
			return (properties.Mask & FloatingObjectOptions.Mask.UseTopDistance) != 0;
		}
		/// <summary>
		/// Tests whether the hidden setting is specified. It does not test whether the object is
		/// hidden.
		/// </summary>
		public static bool UseHidden(this IFloatingObjectProperties properties) {
			return (properties.Mask & FloatingObjectOptions.Mask.UseHidden) != 0;
		}
		public static bool UsePercentOffset(this IFloatingObjectProperties properties) {
			return (properties.Mask & FloatingObjectOptions.Mask.UsePercentOffset) != 0;
		}
		public static bool UseLockAspectRatio(this IFloatingObjectProperties properties) {
			return (properties.Mask & FloatingObjectOptions.Mask.UseLockAspectRatio) != 0;
		}
		public static bool UseRelativeWidth(this IFloatingObjectProperties properties) {
			return (properties.Mask & FloatingObjectOptions.Mask.UseRelativeWidth) != 0;
		}
		public static bool UseRelativeHeight(this IFloatingObjectProperties properties) {
			return (properties.Mask & FloatingObjectOptions.Mask.UseRelativeHeight) != 0;
		}
		public static bool UseLayoutInTableCell(this IFloatingObjectProperties properties) {
			return (properties.Mask & FloatingObjectOptions.Mask.UseLayoutInTableCell) != 0;
		}
		public static bool UseAllowOverlap(this IFloatingObjectProperties properties) {
			return (properties.Mask & FloatingObjectOptions.Mask.UseAllowOverlap) != 0;
		}
		public static bool UseTextWrapSide(this IFloatingObjectProperties properties) {
			return (properties.Mask & FloatingObjectOptions.Mask.UseTextWrapSide) != 0;
		}
	}
	/// <summary>
	/// Unlike the other classes, this one has no mask. It infers "specified" by comparing the
	/// stored value with a default.
	/// </summary>
	static class InlineObjectPropertiesExtensions {
		public static bool UseLockAspectRatio(this IInlinePictureProperties properties) {
			// Returns true only when LockAspectRatio differs from
			// InlinePictureInfo.DefaultLockAspectRatioValue. An explicitly set value that equals
			// the default returns false, the same as if it had never been set.
			return properties.LockAspectRatio != InlinePictureInfo.DefaultLockAspectRatioValue;
		}
	}
	/// <summary>
	/// Shape checks on IShapeInfo.Mask, using ShapeOptions.Mask. The outline width and outline
	/// color flags are independent, so either can be true without the other.
	/// </summary>
	static class ShapeInfoExtensions {
		/// <summary>
		/// Says whether a rotation is specified. It does not say whether the rotation angle is
		/// nonzero.
		/// </summary>
		public static bool UseRotation(this IShapeInfo info) {
			return (info.Mask & ShapeOptions.Mask.UseRotation) != 0;
		}
		public static bool UseOutlineWidth(this IShapeInfo info) {
			return (info.Mask & ShapeOptions.Mask.UseOutlineWidth) != 0;
		}
		public static bool UseOutlineColor(this IShapeInfo info) {
			return (info.Mask & ShapeOptions.Mask.UseOutlineColor) != 0;
		}
		public static bool UseFillColor(this IShapeInfo info) {
			return (info.Mask & ShapeOptions.Mask.UseFillColor) != 0;
		}
	}
}
