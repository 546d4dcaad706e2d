/*
 * Finds which conditional table style supplies a cell's formatting, given the cell's row and
 * column category. Both public overload families run the same priority chain: corner cells first,
 * then first or last row, then first or last column and column bands, then row bands, and finally
 * the whole-table entry. Each candidate is accepted only if it passes a mask or predicate check. A
 * candidate that is absent or fails the check is looked up again in the parent style, and so on up
 * the parent chain. The mask-based variant also reports through insideBorder whether the chosen
 * style should be read with its inside-border settings.
 */
using System.Collections.Generic;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Model {
	#region TableConditionalStyleCalculator
	internal class TableConditionalStyleCalculator {
		/// <summary>
		/// The style whose conditional entries are searched first; its Parent chain is searched
		/// when an entry is missing or rejected.
		/// </summary>
		readonly TableStyle tableStyle;
		public TableConditionalStyleCalculator(TableStyle tableStyle) {
			// A null style is rejected here, so Parent and ConditionalStyleProperties can later be
			// read without a check.
			Guard.ArgumentNotNull(tableStyle, "tableStyle");
			this.tableStyle = tableStyle;
		}
		#region Properties
		TableStyle TableStyle { get { return tableStyle; } }
		TableStyle Parent { get { return TableStyle.Parent; } }
		#endregion
		/// <summary>
		/// Stops at the first matching entry and returns it, so the order of the blocks below is
		/// the priority order.
		/// </summary>
		public TableConditionalStyle GetConditionalPropertiesSource(ConditionalRowType rowType, ConditionalColumnType columnType, TablePropertiesOptions.Mask mask, bool isBorderCell, TableConditionalStyleProperties conditionalStyleProperties, out bool insideBorder) {
			// Default for every exit that doesn't set it, including the null-properties return: a
			// cell not on the table's edge counts as inside.
			insideBorder = !isBorderCell;
			if (conditionalStyleProperties == null)
				return null;
			Dictionary<ConditionalTableStyleFormattingTypes, TableConditionalStyle> items = conditionalStyleProperties.Items;
			TableConditionalStyle result = null;
			if (columnType == ConditionalColumnType.FirstColumn) {
				if (rowType == ConditionalRowType.FirstRow) {
					// Corner lookups use the caller's mask unchanged, and a hit always marks the
					// cell as not inside.
					if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.TopLeftCell, out result, mask)) {
						insideBorder = false;
						return result;
					}
				} else if (rowType == ConditionalRowType.LastRow) {
					if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.BottomLeftCell, out result, mask)) {
						insideBorder = false;
						return result;
					}
				}
			} else if (columnType == ConditionalColumnType.LastColumn) {
				if (rowType == ConditionalRowType.FirstRow) {
					if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.TopRightCell, out result, mask)) {
						insideBorder = false;
						return result;
					}
				} else if (rowType == ConditionalRowType.LastRow) {
					if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.BottomRightCell, out result, mask)) {
						insideBorder = false;
						return result;
					}
				}
			}
			// A cell counts as a horizontal border when it is an edge cell or when the requested
			// mask asks about its top or bottom border. Example: isBorderCell false with mask
			// Use_TopBorder gives isHorizontalBorder true and isVerticalBorder false, so a
			// FirstRow hit sets insideBorder to false.
			bool isHorizontalBorder = isBorderCell || ((mask & TablePropertiesOptions.Mask.Use_BottomBorder) != 0 || (mask & TablePropertiesOptions.Mask.Use_TopBorder) != 0);
			bool isVerticalBorder = isBorderCell || ((mask & TablePropertiesOptions.Mask.Use_LeftBorder) != 0 || (mask & TablePropertiesOptions.Mask.Use_RightBorder) != 0);
			// The row-based lookups below test horizontalMask and the column-based ones test
			// verticalMask, each produced by Table.OuterOrInside from the matching flag.
			TablePropertiesOptions.Mask horizontalMask = Table.OuterOrInside(mask, isHorizontalBorder);
			TablePropertiesOptions.Mask verticalMask = Table.OuterOrInside(mask, isVerticalBorder);
			if (rowType == ConditionalRowType.FirstRow) {
				if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.FirstRow, out result, horizontalMask)) {
					insideBorder = !isHorizontalBorder;
					return result;
				}
			} else if (rowType == ConditionalRowType.LastRow) {
				if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.LastRow, out result, horizontalMask)) {
					insideBorder = !isHorizontalBorder;
					return result;
				}
			}
			if (columnType == ConditionalColumnType.FirstColumn) {
				if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.FirstColumn, out result, verticalMask)) {
					insideBorder = !isVerticalBorder;
					return result;
				}
			} else if (columnType == ConditionalColumnType.LastColumn) {
				if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.LastColumn, out result, verticalMask)) {
					insideBorder = !isVerticalBorder;
					return result;
				}
			} else if (columnType == ConditionalColumnType.EvenColumnBand) {
				if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.EvenColumnBanding, out result, verticalMask)) {
					insideBorder = !isVerticalBorder;
					return result;
				}
			} else if (columnType == ConditionalColumnType.OddColumnBand) {
				if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.OddColumnBanding, out result, verticalMask)) {
					insideBorder = !isVerticalBorder;
					return result;
				}
			}
			if (rowType == ConditionalRowType.EvenRowBand) {
				if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.EvenRowBanding, out result, horizontalMask)) {
					insideBorder = !isHorizontalBorder;
					return result;
				}
			} else if (rowType == ConditionalRowType.OddRowBand) {
				if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.OddRowBanding, out result, horizontalMask)) {
					insideBorder = !isHorizontalBorder;
					return result;
				}
			}
			// The whole-table entry is the last fallback, and its mask is derived from
			// isBorderCell alone. Its lookup result is returned directly, without the success
			// check used above.
			TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.WholeTable, out result, Table.OuterOrInside(mask, isBorderCell));
			return result;
		}
		/// <summary>
		/// Follows the same priority order as the mask overload, but the caller supplies the
		/// acceptance test and no border side is tracked.
		/// </summary>
		public TableConditionalStyle GetConditionalPropertiesSource(ConditionalRowType rowType, ConditionalColumnType columnType, TableStyle.MaskPrediacate maskPredicate, TableConditionalStyleProperties conditionalStyleProperties) {
			if (conditionalStyleProperties == null)
				return null;
			Dictionary<ConditionalTableStyleFormattingTypes, TableConditionalStyle> items = conditionalStyleProperties.Items;
			TableConditionalStyle result = null;
			if (columnType == ConditionalColumnType.FirstColumn) {
				if (rowType == ConditionalRowType.FirstRow) {
					if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.TopLeftCell, out result, maskPredicate))
						return result;
				} else if (rowType == ConditionalRowType.LastRow) {
					if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.BottomLeftCell, out result, maskPredicate))
						return result;
				}
			} else if (columnType == ConditionalColumnType.LastColumn) {
				if (rowType == ConditionalRowType.FirstRow) {
					if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.TopRightCell, out result, maskPredicate))
						return result;
				} else if (rowType == ConditionalRowType.LastRow) {
					if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.BottomRightCell, out result, maskPredicate))
						return result;
				}
			}
			if (rowType == ConditionalRowType.FirstRow) {
				if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.FirstRow, out result, maskPredicate))
					return result;
			} else if (rowType == ConditionalRowType.LastRow) {
				if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.LastRow, out result, maskPredicate))
					return result;
			}
			if (columnType == ConditionalColumnType.FirstColumn) {
				if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.FirstColumn, out result, maskPredicate))
					return result;
			} else if (columnType == ConditionalColumnType.LastColumn) {
				if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.LastColumn, out result, maskPredicate))
					return result;
			}
			if (columnType == ConditionalColumnType.EvenColumnBand) {
				if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.EvenColumnBanding, out result, maskPredicate))
					return result;
			} else if (columnType == ConditionalColumnType.OddColumnBand) {
				if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.OddColumnBanding, out result, maskPredicate))
					return result;
			}
			if (rowType == ConditionalRowType.EvenRowBand) {
				if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.EvenRowBanding, out result, maskPredicate))
					return result;
			} else if (rowType == ConditionalRowType.OddRowBand) {
				if (TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.OddRowBanding, out result, maskPredicate))
					return result;
			}
			TryGetConditionalStyle(items, ConditionalTableStyleFormattingTypes.WholeTable, out result, maskPredicate);
			return result;
		}
		public TableConditionalStyle GetConditionalPropertiesSource(ConditionalRowType rowType, ConditionalColumnType columnType, TablePropertiesOptions.Mask mask, bool isBorderCell, out bool insideBorder) {
			// Uses this calculator's own style's conditional entries as the starting point of the
			// search.
			return GetConditionalPropertiesSource(rowType, columnType, mask, isBorderCell, TableStyle.ConditionalStyleProperties, out insideBorder);
		}
		public TableConditionalStyle GetConditionalPropertiesSource(ConditionalRowType rowType, ConditionalColumnType columnType, TableStyle.MaskPrediacate maskPrediacate) {
			return GetConditionalPropertiesSource(rowType, columnType, maskPrediacate, TableStyle.ConditionalStyleProperties);
		}
		bool TryGetConditionalStyle(Dictionary<ConditionalTableStyleFormattingTypes, TableConditionalStyle> conditionalStyles, ConditionalTableStyleFormattingTypes styleType, out TableConditionalStyle result, TablePropertiesOptions.Mask mask) {
			// Turns the mask into a predicate that accepts a style only if its table properties
			// report GetUse for that mask.
			return TryGetConditionalStyle(conditionalStyles, styleType, out result, style => style.TableProperties.GetUse(mask));
		}
		bool TryGetConditionalStyle(Dictionary<ConditionalTableStyleFormattingTypes, TableConditionalStyle> conditionalStyles, ConditionalTableStyleFormattingTypes styleType, out TableConditionalStyle result, TableStyle.MaskPrediacate maskPredicate) {
			// A missing key leaves result null.
			conditionalStyles.TryGetValue(styleType, out result);
			// The parent is asked when the entry is missing or the predicate rejects it. A fresh
			// calculator on the parent repeats this step, so the search climbs until a match is
			// found or a style without a parent is reached.
			if ((result == null || !maskPredicate(result)) && Parent != null) {
				return new TableConditionalStyleCalculator(Parent).TryGetConditionalStyle(Parent.ConditionalStyleProperties.Items, styleType, out result, maskPredicate);
			} else
				return result != null && maskPredicate(result);
		}
	}
	#endregion
}
