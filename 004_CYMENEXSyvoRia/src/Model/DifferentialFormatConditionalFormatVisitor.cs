/*
 * Extracts one attribute of a differential format from the conditional formattings that apply to a
 * cell. A formula rule that evaluates true for the cell's position and value overwrites Value when
 * the derived ShouldApplyValue accepts its format, so the last matching rule visited wins; other
 * rule kinds return true without touching Value. The font color variant reads Font.Color when
 * ApplyFontColor is set.
 */
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Export.Xl;
using CYMENEX.DocumentModelSpecification.ConditionalFormatting;

namespace CYMENEX.SyvoRia.Model {
	public abstract class DifferentialFormatConditionalFormatVisitor<T> : IConditionalFormattingVisitor {
		readonly ICell cell;
		protected DifferentialFormatConditionalFormatVisitor(ICell cell) {
			this.cell = cell;
		}
		public ICell Cell { get { return cell; } }
		public T Value { get; set; }
		#region IConditionalFormattingVisitor
		/// <summary>
		/// Reports true for any matching rule, whether or not the attribute was taken from it.
		/// </summary>
		public virtual bool Visit(FormulaConditionalFormatting formatting) {
			if (!formatting.Evaluate(cell.Position, cell.Value))
				return false;
			DifferentialFormat formatInfo = formatting.DifferentialFormatInfo;
			if (ShouldApplyValue(formatInfo))
				Value = GetValue(formatInfo);
			return true;
		}
		public virtual bool Visit(ColorScaleConditionalFormatting formatting) { return true; }
		public virtual bool Visit(DataBarConditionalFormatting formatting) { return true; }
		public virtual bool Visit(IconSetConditionalFormatting formatting) { return true; }
		#endregion
		protected abstract bool ShouldApplyValue(DifferentialFormat format);
		protected abstract T GetValue(DifferentialFormat format);
	}
	public class FontColorConditionalFormatVisitor : DifferentialFormatConditionalFormatVisitor<Color> {
		public FontColorConditionalFormatVisitor(ICell cell) : base(cell) {
		}
		protected override bool ShouldApplyValue(DifferentialFormat format) {
			return format.FirstFlags.ApplyFontColor;
		}
		protected override Color GetValue(DifferentialFormat format) {
			return format.Font.Color;
		}
	}
}
