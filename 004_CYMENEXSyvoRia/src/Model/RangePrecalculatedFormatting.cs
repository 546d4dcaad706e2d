/*
 * Turns recorded table formatting and queued conditional rules into merged per-cell formats. Table
 * formatting is stored per cell as it is added, while conditional rules are evaluated only when a
 * cell is requested. Results come from the document's LayoutCellFormatCache, and FormattingMerger
 * computes them on a miss.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Model {
	#region RangePrecalculatedFormatting
	public class RangePrecalculatedFormatting {
		readonly DocumentModel documentModel;
		readonly CellRange range;
		/// <summary>
		/// Only cells inside the range that received table formatting have an entry.
		/// </summary>
		readonly Dictionary<CellKey, PrecalculatedFormattingKey> preparedInfos;
		readonly List<ConditionalFormattingCalculationVisitor> conditionalFormats;
		readonly int defaultCellFormatIndex;
		public RangePrecalculatedFormatting(DocumentModel documentModel, CellRange range) {
			this.documentModel = documentModel;
			this.range = range;
			this.preparedInfos = new Dictionary<CellKey, PrecalculatedFormattingKey>();
			this.conditionalFormats = new List<ConditionalFormattingCalculationVisitor>();
			this.defaultCellFormatIndex = documentModel.StyleSheet.DefaultCellFormatIndex;
		}
		public PrecalculatedFormatting GetCellFormat(CellKey cellKey, ICell cell) {
			PrecalculatedFormattingKey formattingKey = PrepareFormattingKey(cell, cellKey);
			PrecalculatedFormatting formatting = PrepareFormatting(formattingKey);
			return formatting;
		}
		PrecalculatedFormattingKey PrepareFormattingKey(ICell cell, CellKey cellKey) {
			PrecalculatedFormattingKey formatKey = null;
			// A cell with table formatting has its stored key updated in place, while any other
			// cell gets a new key that is not stored. A null cell keeps the default format index
			// plus any recorded table formatting.
			if (!preparedInfos.TryGetValue(cellKey, out formatKey))
				formatKey = new PrecalculatedFormattingKey(defaultCellFormatIndex);
			if (cell != null) {
				formatKey.CellFormatIndex = cell.FormatIndex;
				VariantValueType cellValueType = cell.Value.Type;
				// This is true only when formulas are shown and either the cell has a formula, or
				// its value is not empty, inline text or shared string and the keep-alignment
				// option is off. For example, a plain number gives true, while a shared string
				// without a formula gives false.
				formatKey.CorrectAlignmentOnShowFormulas =
					(cell.HasFormula || !(cellValueType == VariantValueType.None || cellValueType == VariantValueType.InlineText ||
					cellValueType == VariantValueType.SharedString || documentModel.CellOptions.KeepCellAlignmentOnShowFormulas)) &&
					cell.Worksheet.ActiveView.ShowFormulas;
				formatKey.ValueType = cellValueType;
				ApplyConditionalFormatting(cell, formatKey);
			}
			return formatKey;
		}
		PrecalculatedFormatting PrepareFormatting(PrecalculatedFormattingKey formattingKey) {
			PrecalculatedFormatting formatting = null;
			// Merging runs only on a cache miss, and the result is registered for equal keys
			// later.
			if (!documentModel.LayoutCellFormatCache.TryGetFormat(formattingKey, out formatting)) {
				formatting = CalculateFormatting(formattingKey);
				documentModel.LayoutCellFormatCache.Register(formattingKey, formatting);
			}
			return formatting;
		}
		void ApplyConditionalFormatting(ICell cell, PrecalculatedFormattingKey formatKey) {
			int currentPriority = formatKey.GetCFPriority();
			foreach (ConditionalFormattingCalculationVisitor helper in conditionalFormats) {
				if (helper.Range.ContainsCell(cell)) {
					int priority = helper.ConditionalFormatting.Priority;
					// A negative priority lets every covering rule be tried. After a saving rule
					// with priority 3 applies, later rules run only with a lower priority, such as
					// 2 but not 5.
					if (currentPriority < 0 || priority < currentPriority) {
						if (helper.ApplyConditionalFormatting(cell, formatKey))
							if (helper.SaveCFPriority)
								formatKey.SetCFPriority(priority);
					}
				}
			}
		}
		PrecalculatedFormatting CalculateFormatting(PrecalculatedFormattingKey formatKey) {
			FormattingMerger merger = new FormattingMerger(documentModel);
			return merger.MergeFormatting(formatKey);
		}
		internal void AddTableFormatting(CellRange formattingRange, int formatIndex) {
			// Formatting outside this range is dropped, and no overlap records nothing.
			formattingRange = formattingRange.Intersection(range);
			if (formattingRange == null)
				return;
			foreach (CellKey cellKey in formattingRange.GetAllCellKeysEnumerable()) {
				PrecalculatedFormattingKey formatKey = null;
				if (!preparedInfos.TryGetValue(cellKey, out formatKey)) {
					formatKey = new PrecalculatedFormattingKey(defaultCellFormatIndex);
					preparedInfos.Add(cellKey, formatKey);
				}
				formatKey.SetTableFormatting(formatIndex);
			}
		}
		internal void AddConditionalFormatting(ConditionalFormattingCalculationVisitor cfHelper) {
			conditionalFormats.Add(cfHelper);
		}
		public Dictionary<RunFontInfo, CYMENEX.SyvoRia.TileLayout.LayoutCellFont> GetRichTextFonts(CellKey cellKey, ICell cell, FormattedStringItem formattedString) {
			// The key is built as in GetCellFormat, but the layout cache is skipped and the fonts
			// come from a fresh merger.
			PrecalculatedFormattingKey formattingKey = PrepareFormattingKey(cell, cellKey);
			FormattingMerger merger = new FormattingMerger(documentModel);
			return merger.GetFormattedStringFonts(formattingKey, formattedString);
		}
	}
	#endregion
};
