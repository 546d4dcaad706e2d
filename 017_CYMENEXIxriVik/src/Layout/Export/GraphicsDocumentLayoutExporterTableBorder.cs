/*
 * Draws table borders and corners through the document painter, and declares screen exporter
 * variants. GetBorderPainter turns a border's style and width into line widths in layout units and
 * picks a single, double or triple border painter. It returns null for styles that draw nothing,
 * and ExportTableBorder then draws with the painter it gets. Corner export shifts the point by the
 * bounds location before drawing. Each painter built wraps the same set of pattern line painters
 * in a new GraphicsPainterWrapper.
 */
using System;
using System.Linq;
using System.Drawing;
using CYMENEX.Office.Drawing;
using CYMENEX.Office;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.Layout.Export {
	#region OptimizedGraphicsDocumentLayoutExporterNoLineNumbers
	public class ScreenOptimizedGraphicsDocumentLayoutExporterNoLineNumbers : ScreenOptimizedGraphicsDocumentLayoutExporter {
		public ScreenOptimizedGraphicsDocumentLayoutExporterNoLineNumbers(DocumentModel documentModel, Painter painter, GraphicsDocumentLayoutExporterAdapter adapter, Rectangle bounds, TextColors textColors)
			: base(documentModel, painter, adapter, bounds, textColors) {
		}
		/// <summary>
		/// Empty, so line number boxes produce no output from this exporter or its subclasses.
		/// </summary>
		public override void ExportLineNumberBox(LineNumberBox box) {
		}
	}
	#endregion
	#region DraftScreenOptimizedDocumentLayoutExporter
	public class DraftScreenOptimizedGraphicsDocumentLayoutExporter : ScreenOptimizedGraphicsDocumentLayoutExporter {
		public DraftScreenOptimizedGraphicsDocumentLayoutExporter(DocumentModel documentModel, Painter painter, GraphicsDocumentLayoutExporterAdapter adapter, Rectangle bounds, TextColors textColors)
			: base(documentModel, painter, adapter, bounds, textColors) {
		}
	}
	#endregion
	#region DraftScreenOptimizedDocumentLayoutExporterNoLineNumbers
	/// <summary>
	/// Inherits the empty line-number export, so this draft variant also draws no line numbers.
	/// </summary>
	public class DraftScreenOptimizedGraphicsDocumentLayoutExporterNoLineNumbers : ScreenOptimizedGraphicsDocumentLayoutExporterNoLineNumbers {
		public DraftScreenOptimizedGraphicsDocumentLayoutExporterNoLineNumbers(DocumentModel documentModel, Painter painter, GraphicsDocumentLayoutExporterAdapter adapter, Rectangle bounds, TextColors textColors)
			: base(documentModel, painter, adapter, bounds, textColors) {
		}
	}
	#endregion
	#region GraphicsDocumentLayoutExporterTableBorder
	public class GraphicsDocumentLayoutExporterTableBorder {
		private readonly Painter painter;
		private readonly RichEditPatternLinePainter horizontalLinePainter;
		private readonly RichEditPatternLinePainter verticalLinePainter;
		private readonly RichEditPatternLinePainter underlinePainter;
		private readonly DocumentModel documentModel;
		private readonly CYMENEX.IxriVik.Model.IColorProvider colorProvider;
		private readonly Rectangle bounds;
		/// <summary>
		/// colorProvider may be null; GetBorderPainter then falls back to the document model as the
		/// color provider.
		/// </summary>
		public GraphicsDocumentLayoutExporterTableBorder(DocumentModel documentModel, Painter painter, RichEditPatternLinePainter horizontalLinePainter, RichEditPatternLinePainter verticalLinePainter, RichEditPatternLinePainter underlinePainter, CYMENEX.IxriVik.Model.IColorProvider colorProvider, Rectangle bounds) {
			Guard.ArgumentNotNull(painter, "painter");
			Guard.ArgumentNotNull(horizontalLinePainter, "horizontalLinePainter");
			Guard.ArgumentNotNull(verticalLinePainter, "verticalLinePainter");
			Guard.ArgumentNotNull(underlinePainter, "underlinePainter");
			Guard.ArgumentNotNull(documentModel, "documentModel");
			Guard.ArgumentNotNull(bounds, "bounds");
			this.painter = painter;
			this.horizontalLinePainter = horizontalLinePainter;
			this.verticalLinePainter = verticalLinePainter;
			this.underlinePainter = underlinePainter;
			this.documentModel = documentModel;
			this.colorProvider = colorProvider;
			this.bounds = bounds;
		}
		/// <summary>
		/// Leaves bounds at its default value, so Offset is (0,0) and corner points are drawn
		/// unshifted.
		/// </summary>
		public GraphicsDocumentLayoutExporterTableBorder(DocumentModel documentModel, Painter painter, RichEditPatternLinePainter horizontalLinePainter, RichEditPatternLinePainter verticalLinePainter, RichEditPatternLinePainter underlinePainter, CYMENEX.IxriVik.Model.IColorProvider colorProvider) {
			Guard.ArgumentNotNull(painter, "painter");
			Guard.ArgumentNotNull(horizontalLinePainter, "horizontalLinePainter");
			Guard.ArgumentNotNull(verticalLinePainter, "verticalLinePainter");
			Guard.ArgumentNotNull(underlinePainter, "underlinePainter");
			Guard.ArgumentNotNull(documentModel, "documentModel");
			this.painter = painter;
			this.horizontalLinePainter = horizontalLinePainter;
			this.verticalLinePainter = verticalLinePainter;
			this.underlinePainter = underlinePainter;
			this.documentModel = documentModel;
			this.colorProvider = colorProvider;
		}
		public Painter Painter { get { return painter; } }
		protected virtual Point Offset { get { return bounds.Location; } }
		protected internal RichEditPatternLinePainter HorizontalLinePainter { get { return horizontalLinePainter; } }
		protected internal RichEditPatternLinePainter VerticalLinePainter { get { return verticalLinePainter; } }
		protected internal RichEditPatternLinePainter UnderlinePainter { get { return underlinePainter; } }
		protected internal virtual TableBorderPainter GetBorderPainter(IBorderInfo border, DocumentModelUnitToLayoutUnitConverter converter, TableBorderCalculator borderCalculator) {
			BorderLineStyle borderLineStyle = border.Style;
			// These styles yield a null painter, which ExportTableBorder treats as nothing to
			// draw.
			if (borderLineStyle == BorderLineStyle.None || borderLineStyle == BorderLineStyle.Nil || borderLineStyle == BorderLineStyle.Disabled)
				return null;
			// The border width is in model units. It is converted to layout units before the
			// calculator derives the per-line widths and the overall width for the style.
			float borderWidth = converter.ToLayoutUnits((float)border.Width);
			float[] widths = borderCalculator.GetLineWidthsInLayoutUnits(border.Style, borderWidth);
			float actualWidth = borderCalculator.GetActualWidthInLayoutUnits(border.Style, borderWidth);
			GraphicsPainterWrapper painterWrapper = new GraphicsPainterWrapper(Painter, HorizontalLinePainter, VerticalLinePainter, UnderlinePainter);
			CYMENEX.IxriVik.Model.IColorProvider colorProvider = this.colorProvider ?? documentModel;
			// The number of widths the calculator returns picks the painter: 3 gives a double
			// border, 5 a triple border, and any other count a single one.
			if (widths.Length == 3)
				return new DoubleBorderPainter(colorProvider, painterWrapper, widths, actualWidth);
			else if (widths.Length == 5)
				return new TripleBorderPainter(colorProvider, painterWrapper, widths, actualWidth);
			return new SingleBorderPainter(colorProvider, painterWrapper, actualWidth, GetTableBorderLine(border.Style, documentModel));
		}
		public virtual void ExportTableBorder(IBorderInfo border, Rectangle drawingBounds, DocumentModelUnitToLayoutUnitConverter converter, TableBorderCalculator borderCalculator, ITableBorderViewInfoBase viewInfo) {
			TableBorderPainter borderPainter = GetBorderPainter(border, converter, borderCalculator);
			if (borderPainter != null) {
				borderPainter.DrawBorder(viewInfo, drawingBounds);
			}
		}
		protected virtual Underline GetTableBorderLine(BorderLineStyle borderLineStyle, CYMENEX.IxriVik.Model.DocumentModel documentModel) {
			// Single returns null as the line. Other styles are looked up in the document's
			// BorderLineRepository, and the result is passed to the single border painter.
			if (borderLineStyle == BorderLineStyle.Single)
				return null;
			CYMENEX.IxriVik.Model.BorderLineRepository repository = documentModel.BorderLineRepository;
			return repository.GetCharacterLineByType(borderLineStyle);
		}
		public virtual void ExportTableBorderCorner(CYMENEX.IxriVik.Layout.TableLayout.CornerViewInfoBase corner, int x, int y) {
			TableCornerPainter borderPainter = GetBorderPainter(corner);
			if (borderPainter != null) {
				Point pt = new Point(x, y);
				// Example: x=10, y=20 with bounds at (100,50) draws the corner at (110,70).
				// ExportTableBorder does not apply this offset to its drawingBounds.
				pt.Offset(this.Offset);
				borderPainter.DrawCorner(new GraphicsPainterWrapper(Painter, HorizontalLinePainter, VerticalLinePainter, UnderlinePainter), pt.X, pt.Y, corner);
			}
		}
		protected virtual TableCornerPainter GetBorderPainter(CYMENEX.IxriVik.Layout.TableLayout.CornerViewInfoBase corner) {
			// NoneLineCornerViewInfo corners get no painter, so nothing is drawn; every other
			// corner gets a new TableCornerPainter.
			if (corner is CYMENEX.IxriVik.Layout.TableLayout.NoneLineCornerViewInfo)
				return null;
			return new TableCornerPainter();
		}
	}
	#endregion
}
