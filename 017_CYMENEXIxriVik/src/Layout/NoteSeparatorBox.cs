/*
 * Separator line between body text and notes. Measure sets the width to the current row's width,
 * capped at MaxWidth converted to layout units, while the continuation variant uses the full row
 * width. The line's thickness and vertical place are derived from the bounds passed in.
 */
using System;
using System.Linq;
using Point = System.Drawing.Point;
using System.Drawing;
using CYMENEX.IxriVik.Model;
using CYMENEX.Drawing;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Layout.Export;
namespace CYMENEX.IxriVik.Layout {
	#region NoteSeparatorBox
	public class NoteSeparatorBox : SinglePositionBox, IBoundingBox {
		#region Properties
		public override RowBoxType RowBoxType { get { return RowBoxType.Other; } }
		public override bool IsVisible { get { return true; } }
		public override bool IsWhiteSpaceBox { get { return false; } }
		public override bool IsLineBreak { get { return false; } }
		#endregion
		/// <summary>
		/// In twips; Measure converts it through the document's layout unit converter before
		/// comparing.
		/// </summary>
		internal const int MaxWidth = 2880;
		private const float LineThicknessRatio = 0.05f;
		private const float VerticalOffsetRatio = 0.6f;
		#region CreateHitTestManager
		public override BoxHitTestManager CreateHitTestManager(IBoxHitTestCalculator calculator) {
			return calculator.CreateNoteSeparatorBoxHitTestManager(this);
		}
		#endregion
		#region CreateBox
		public override Box CreateBox() {
			return new NoteSeparatorBox();
		}
		#endregion
		#region ExportTo
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportNoteSeparatorBox(this);
		}
		#endregion
		#region Measure
		public virtual void Measure(RowsController rowsController) {
			int max = rowsController.DocumentModel.LayoutUnitConverter.TwipsToLayoutUnits(MaxWidth);
			int value = Math.Min(max, CalculateWidth(rowsController));
			SetWidth(value);
		}
		protected int CalculateWidth(RowsController rowsController) {
			return rowsController.CurrentRow.Bounds.Width;
		}
		#endregion
		/// <summary>
		/// A height of 300 gives 15; any height under 20 truncates to 0 and is raised to 1.
		/// </summary>
		public int GetLineThickness(Rectangle bounds) {
			return Math.Max(1, (int)(bounds.Height * LineThicknessRatio));
		}
		/// <summary>
		/// Bounds with Y 100 and height 300 put the line at 100 + 180 = 280.
		/// </summary>
		public int GetVerticalPosition(Rectangle bounds) {
			return bounds.Y + (int)(bounds.Height * VerticalOffsetRatio);
		}
	}
	#endregion
	#region NoteContinuationSeparatorBox
	public class NoteContinuationSeparatorBox : NoteSeparatorBox {
		public override Box CreateBox() {
			return new NoteContinuationSeparatorBox();
		}
		public override void ExportTo(IDocumentLayoutExporter exporter) {
			exporter.ExportNoteContinuationSeparatorBox(this);
		}
		/// <summary>
		/// No MaxWidth cap here, so the separator spans the whole current row.
		/// </summary>
		public override void Measure(RowsController rowsController) {
			SetWidth(CalculateWidth(rowsController));
		}
	}
	#endregion
}
