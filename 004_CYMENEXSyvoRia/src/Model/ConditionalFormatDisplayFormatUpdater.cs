/*
 * Applies the conditional formats listed for one cell onto a display format accumulator. Init
 * stores the worksheet, cell position and value through the base class, together with the list of
 * conditional-formatting indexes that apply to the cell. Update then keeps the target format and
 * its options in fields, runs the base UpdateCore loop over that list, stores the painted-format
 * info on the target and clears its own state. The loop calls back into the overrides here, which
 * map each loop position to a worksheet index and copy number format, alignment, font and fill
 * into the target. The options flags record which properties are already set, so the target is
 * only filled where a flag is still clear.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Export.Xl;
using CYMENEX.Printing.Native;

namespace CYMENEX.SyvoRia.Model {
	public class ConditionalFormatDisplayFormatUpdater : ConditionalFormatUpdaterBase {
		DisplayFormatAccumulator targetFormat;
		DisplayFormatOptions targetFlags;
		/// <summary>
		/// Positions in this list are the positions UpdateCore walks; the values are indexes into
		/// Worksheet.ConditionalFormattings.
		/// </summary>
		List<int> cfIndexes;
		public void Init(Worksheet worksheet, CellPosition cellPosition, VariantValue cellValue, List<int> cfIndexes) {
			Init(worksheet, cellPosition, cellValue);
			this.cfIndexes = cfIndexes;
		}
		/// <summary>
		/// The target and its flags are held in fields only for the length of this call, so the
		/// Process overrides can reach them. They are set to null afterwards so the updater holds
		/// no target between calls. PaintedCFInfo is read before ClearIndexes runs.
		/// </summary>
		public void Update(DisplayFormatAccumulator targetFormat, DisplayFormatOptions targetFlags) {
			this.targetFormat = targetFormat;
			this.targetFlags = targetFlags;
			UpdateCore(cfIndexes.Count);
			targetFormat.PaintedCFInfo = GetPaintedCFInfo();
			ClearIndexes();
			this.targetFormat = null;
			this.targetFlags = null;
		}
		/// <summary>
		/// Releases the worksheet and the index list so the updater can be given a new cell through
		/// Init.
		/// </summary>
		public void Clear() {
			this.Worksheet = null;
			this.cfIndexes = null;
		}
		/// <summary>
		/// Maps a loop position to the worksheet's own index; for example, with cfIndexes {4, 9},
		/// position 1 sets CurrentCFIndex to 9.
		/// </summary>
		protected override void SetCurrentCFIndex(int index) {
			this.CurrentCFIndex = cfIndexes[index];
		}
		protected override ConditionalFormatting GetConditionalFormatting(int index) {
			return this.Worksheet.ConditionalFormattings[index];
		}
		/// <summary>
		/// Copies number format, alignment, font and fill from the rule's differential format. It
		/// returns StopIfTrue so the base loop can decide whether later rules still apply.
		/// </summary>
		protected override bool ProcessFormulaCF(FormulaConditionalFormatting formatting) {
			DifferentialFormat sourceFormat = formatting.DifferentialFormatInfo;
			sourceFormat.UpdateNumberFormat(this.targetFormat, this.targetFlags);
			sourceFormat.UpdateAlignment(this.targetFormat.Alignment, this.targetFlags);
			UpdateFont(sourceFormat);
			UpdateFill(formatting.DifferentialFormatIndex, sourceFormat);
			return formatting.StopIfTrue;
		}
		/// <summary>
		/// An already set back color causes an early return, so an earlier source keeps its color.
		/// A transparent or empty evaluated color leaves the flag clear. The result is false in
		/// every case, so a color scale never stops the remaining rules.
		/// </summary>
		protected override bool ProcessColorScaleCF(ColorScaleConditionalFormatting formatting) {
			DisplayPatternFill patternFill = this.targetFormat.Fill.PatternFill;
			if (this.targetFlags.HasPatternFillBackColor)
				return false;
			System.Drawing.Color backColor = formatting.EvaluateColor(CellPosition, CellValue);
			if (!Utils.DXColor.IsTransparentOrEmpty(backColor)) {
				patternFill.BackColor = backColor;
				this.targetFlags.HasPatternFillBackColor = true;
			}
			return false;
		}
		/// <summary>
		/// When the font color flag is set after the update, ApplyCFFontColor is raised. This makes
		/// DisplayFont.GetTextColor use the font color instead of a number-format color.
		/// </summary>
		void UpdateFont(DifferentialFormat sourceFormat) {
			sourceFormat.UpdateFont(this.targetFormat.Font, this.targetFlags);
			if (this.targetFlags.HasFontColor)
				this.targetFormat.Font.ApplyCFFontColor = true;
		}
		/// <summary>
		/// A gradient fill type takes the whole gradient by the differential format's index. Any
		/// other type merges the pattern parts one by one.
		/// </summary>
		void UpdateFill(int sourceFormatIndex, DifferentialFormat sourceFormat) {
			DisplayFill fill = this.targetFormat.Fill;
			if (sourceFormat.SecondFlags.FillType == ModelFillType.Gradient)
				fill.SetGradientFill(this.targetFlags, sourceFormatIndex, true);
			else
				UpdatePatternFill(fill.PatternFill, sourceFormat.FillInfo, sourceFormat.SecondFlags);
		}
		/// <summary>
		/// savedFilled is taken before any setter runs in this call. A pattern type of None with no
		/// earlier fill marks the type and both colors as set, so later sources cannot add a fill.
		/// A real pattern type is set and the fore color is then set to empty through the flags.
		/// </summary>
		void UpdatePatternFill(DisplayPatternFill targetFill, FillInfo sourceFill, DifferentialFormatSecondFlags sourceFlags) {
			DocumentModel workbook = Workbook;
			bool savedFilled = targetFlags.HasPatternFill;
			if (sourceFlags.ApplyFillForeColor)
				targetFill.SetForeColor(workbook, targetFlags, sourceFill.ForeColorIndex, Utils.DXColor.Empty);
			if (sourceFlags.ApplyFillBackColor)
				targetFill.SetBackColor(workbook, targetFlags, sourceFill.BackColorIndex, Utils.DXColor.Empty);
			if (!sourceFlags.ApplyFillPatternType)
				return;
			XlPatternType patternType = sourceFill.PatternType;
			bool autoPattern = patternType == XlPatternType.None;
			if (autoPattern && !savedFilled) {
				targetFlags.HasPatternFillType = true;
				targetFlags.HasPatternFillForeColor = true;
				targetFlags.HasPatternFillBackColor = true;
			}
			if (autoPattern)
				return;
			targetFill.SetPatternType(targetFlags, sourceFill.PatternType);
			targetFill.SetForeColor(targetFlags, Utils.DXColor.Empty);
		}
	}
}
