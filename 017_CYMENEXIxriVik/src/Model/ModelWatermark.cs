/*
 * Defines the watermark shape and a helper that picks the largest watermark font whose rotated
 * text fits the page width. ModelWatermark keeps its own locks and text properties, reports itself
 * as a watermark, uses a watermark-specific image cache and clones into a target piece table.
 * WatermarkTextBoundsAdjuster does all its work in its constructor. It reads the watermark's
 * angle, its text properties and the client bounds of the section at the selection start, then
 * binary-searches font sizes by measuring the text at each candidate size.
 */
using System;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.Office.Internal;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Model.History;
using DrawingPoint = CYMENEX.Drawing.Point;

namespace CYMENEX.IxriVik.Model {
	#region ModelWatermark
	public class ModelWatermark : ModelShapeBase {
		readonly ShapeLocks locks;
		readonly WatermarkTextProperties textProperties;
		public ModelWatermark(PieceTable pieceTable)
			: base(pieceTable) {
			this.locks = new ShapeLocks(new CommonDrawingLocks(this.PieceTable));
			this.textProperties = new WatermarkTextProperties(this.PieceTable);
		}
		public override DrawingObjectType Type { get { return DrawingObjectType.Watermark; } }
		public override ICommonDrawingLocks Locks { get { return DrawingLocks; } }
		public override bool IsWatermark { get { return true; } }
		public IDrawingLocks DrawingLocks { get { return locks; } }
		public WatermarkTextProperties TextProperties { get { return textProperties; } }
		public override void Accept(IDrawingObjectVisitor visitor) {
			visitor.Visit(this);
		}
		protected override IDrawingObjectImageCache CreateImageCache() {
			return new WatermarkCachedImageHelper(this);
		}
		/// <summary>
		/// Copies inside a transacted change in the target piece table, and takes the shape id only
		/// when the copy manager requests it.
		/// </summary>
		public override IDrawingObject Clone(DocumentModelCopyManager copyManager) {
			ModelWatermark result = new ModelWatermark(copyManager.TargetPieceTable);
			result.DoTransactedChanges(() => result.CopyFrom(this));
			if (copyManager.ShouldCopyShapeId)
				result.ShapeId = ShapeId;
			return result;
		}
		void CopyFrom(ModelWatermark watermark) {
			CopyFromCore(watermark);
			this.textProperties.CopyFrom(watermark.TextProperties);
		}
	}
	#endregion
	#region WatermarkTextBoundsAdjuster
	public class WatermarkTextBoundsAdjuster {
		const int maxFontSize = 1638;
		public WatermarkTextBoundsAdjuster(ModelWatermark watermark) {
			this.DocumentModel = watermark.PieceTable.DocumentModel;
			this.TextProperties = watermark.TextProperties;
			// C# % keeps the sign of its left operand, so the angle lies in -359..359: 450 becomes
			// 90, and -90 stays -90.
			this.AngleInDegrees = DocumentModel.UnitConverter.ModelUnitsToDegree(watermark.RotationAngle) % 360;
			ParagraphIndex paragraphIndex = DocumentModel.Selection.ActiveSelection.Interval.NormalizedStart.ParagraphIndex;
			SectionIndex sectionId = watermark.PieceTable.LookupSectionIndexByParagraphIndex(paragraphIndex);
			Section section = DocumentModel.Sections[sectionId];
			this.PageAreaBounds = GetPageClientBounds(section);
			// DocumentModel, TextProperties, AngleInDegrees and PageAreaBounds must already be set
			// here, because every probe of TextBoundsComparer reads them. A negative result is
			// decoded with ~ and stepped back by one: -5 gives ~(-5) - 1 = 3.
			int fontSize = CYMENEX.Utils.Algorithms.BinarySearch(maxFontSize, TextBoundsComparer);
			if (fontSize < 0)
				fontSize = ~fontSize - 1;
			this.FontSize = fontSize;
			this.TextSize = GetTextSize(this.TextProperties, FontSize);
		}
		#region Properties
		DocumentModel DocumentModel { get; set; }
		WatermarkTextProperties TextProperties { get; set; }
		int AngleInDegrees { get; set; }
		Rectangle PageAreaBounds { get; set; }
		public int FontSize { get; }
		public Size TextSize { get; }
		#endregion
		/// <summary>
		/// Width is the sum of each character measured alone, while height is the measured height
		/// of the whole text. Empty text yields 0 by 0. The font index is looked up with twice the
		/// given size.
		/// </summary>
		public Size GetTextSize(WatermarkTextProperties textProperties, int fontSize) {
			int index = this.DocumentModel.FontCache.CalcFontIndex(textProperties.FontName, fontSize * 2,
				false, false, CharacterFormattingScript.Normal, false, false);
			FontInfo fontInfo = this.DocumentModel.FontCache[index];
			int width = 0;
			int height = 0;
			string text = textProperties.Text;
			for (int i = 0; i < text.Length; i++) {
				char ch = text[i];
				width += this.DocumentModel.FontCache.Measurer.MeasureString(ch.ToString(), fontInfo).Width;
				int fontHeight = this.DocumentModel.FontCache.Measurer.MeasureString(textProperties.Text, fontInfo).Height;
				if (height < fontHeight)
					height = fontHeight;
			}
			return new Size(width, height);
		}
		Rectangle GetPageClientBounds(Section section) {
			PageBoundsCalculator calculator = new PageBoundsCalculator(DocumentModel.ToDocumentLayoutUnitConverter);
			return calculator.CalculatePageClientBounds(section);
		}
		/// <summary>
		/// Returns page client width minus the width of the text's bounding box, using the rotated
		/// box when the angle is nonzero. Only width is compared, and the result falls as the text
		/// grows wider, reaching zero on an exact fit.
		/// </summary>
		int TextBoundsComparer(int fontSize) {
			Size textSize = GetTextSize(TextProperties, fontSize);
			RectangleF textRect = new RectangleF(System.Drawing.Point.Empty, textSize);
			if (AngleInDegrees != 0)
				textRect = RectangleUtils.BoundingRectangle(textRect, AngleInDegrees);
			return PageAreaBounds.Size.Width - (int)textRect.Width;
		}
	}
	#endregion
}
