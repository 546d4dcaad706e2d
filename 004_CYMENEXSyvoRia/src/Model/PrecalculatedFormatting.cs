/*
 * Collects a cell's resolved formatting (alignment, font and derived font info, fill, number
 * format index, borders) in stages. Initialize seeds the number format and a copy of the default
 * fill, callers then set or grow parts through the GetOrCreate methods, and Finalize fills in any
 * missing alignment or font from defaults and derives FontInfo. Clone and CopyFrom copy references
 * only, so a clone shares its component objects with its source.
 */
#pragma warning disable 1591

namespace CYMENEX.SyvoRia.Model {
	using CYMENEX.Export.Xl;
	using CYMENEX.Office.Drawing;
	using CYMENEX.SyvoRia.TileLayout;

	#region PrecalculatedFormatting
	public class PrecalculatedFormatting {
		public LayoutCellAlignment Alignment { get; set; }
		public LayoutCellFont Font { get; set; }
		public FontInfo FontInfo { get; set; }
		public LayoutCellFill Fill { get; set; }
		public int NumberFormatIndex { get; set; }
		public CellBordersInfo Borders { get; set; }
		/// <summary>
		/// Stays true until Finalize has supplied both Font and Alignment.
		/// </summary>
		public bool NotFullCalculated { get { return Font == null || Alignment == null; } }
		public bool HasDiagonalBorder { get { return Borders != null && !Borders.DiagonalBorders.IsEmpty; } }
		/// <summary>
		/// Lazily creates the fill so callers can change it in place, and the change stays on this
		/// object.
		/// </summary>
		internal LayoutCellFill GetOrCreateFill() {
			if (Fill == null) {
				Fill = new LayoutCellFill();
			}
			return Fill;
		}
		internal CellBordersInfo GetOrCreateBorders() {
			if (Borders == null)
				Borders = new CellBordersInfo();
			return Borders;
		}
		public PrecalculatedFormatting Clone() {
			PrecalculatedFormatting result = new PrecalculatedFormatting();
			result.CopyFrom(this);
			return result;
		}
		public void CopyFrom(PrecalculatedFormatting other) {
			Alignment = other.Alignment;
			Borders = other.Borders;
			Fill = other.Fill;
			Font = other.Font;
			NumberFormatIndex = other.NumberFormatIndex;
			FontInfo = other.FontInfo;
		}
		/// <summary>
		/// Only the number format and fill are seeded here; alignment and font stay null until
		/// Finalize.
		/// </summary>
		public void Initialize(PrecalculatedFormatting defaultFormatting) {
			NumberFormatIndex = defaultFormatting.NumberFormatIndex;
			Fill = GetDefaultFormatFill(defaultFormatting.Fill);
		}
		/// <summary>
		/// Works on a clone, so the shared default fill is never changed. For a Solid pattern the
		/// back color is set to the fore color, making both colors of the copy the same.
		/// </summary>
		LayoutCellFill GetDefaultFormatFill(LayoutCellFill defaultFormattingFill) {
			LayoutCellFill result = defaultFormattingFill.Clone();
			LayoutCellPatternFill cellPatternFill = result.PatternFill;
			if (cellPatternFill != null && cellPatternFill.PatternType == XlPatternType.Solid) {
				cellPatternFill.BackColor = cellPatternFill.ForeColor;
			}
			return result;
		}
		/// <summary>
		/// NumberFormatIndex must already be final, because the alignment is finished against it.
		/// </summary>
		public void Finalize(PrecalculatedFormatting defaultFormatting, LayoutCellAlignment defaultFormatAlignment, bool appliedFill, PrecalculatedFormattingKey formatKey, DocumentModel documentModel) {
			if (Alignment == null)
				Alignment = defaultFormatAlignment.Clone();
			Alignment.Finish(NumberFormatIndex, formatKey.ValueType, formatKey.CorrectAlignmentOnShowFormulas, documentModel);
			if (Font == null) {
				Font = defaultFormatting.Font.Clone();
			} else
				Font.Finish(documentModel);
			// Runs after the alignment is finished because the font info depends on its
			// TextRotation.
			FontInfo = Font.CreateFontInfo(documentModel, Alignment.TextRotation);
			// A fill that was only seeded and not applied is dropped, leaving Fill null.
			if (Fill != null && !appliedFill)
				Fill = null;
		}
		public PrecalculatedFormatting() {
		}
	}
	#endregion
}
