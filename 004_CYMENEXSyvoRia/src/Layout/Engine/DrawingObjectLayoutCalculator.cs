/*
 * Walks a list of drawing objects in list order and hands each visible one to the layout
 * calculator's type-specific Process method, together with the page and its column and row grids.
 * Objects whose Hidden property is set are skipped entirely. The file also holds a comparer that
 * matches preliminary row infos against a model row index, and the struct it compares.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Layout.Engine {
	#region DrawingObjectLayoutCalculatorWalker
	public class DrawingObjectLayoutCalculatorWalker : IDrawingObjectVisitor {
		readonly FinalDocumentLayoutCalculatorBase finalDocumentLayoutCalculator;
		readonly PageGrid gridColumn;
		readonly PageGrid gridRow;
		readonly Page page;
		readonly List<IDrawingObject> drawingObjects;
		public DrawingObjectLayoutCalculatorWalker(List<IDrawingObject> drawingObjects, FinalDocumentLayoutCalculatorBase finalDocumentLayoutCalculator, PageGrid gridColumn, PageGrid gridRow, Page page) {
			this.finalDocumentLayoutCalculator = finalDocumentLayoutCalculator;
			this.drawingObjects = drawingObjects;
			this.gridColumn = gridColumn;
			this.gridRow = gridRow;
			this.page = page;
		}
		/// <summary>
		/// Hidden objects never reach Visit.
		/// </summary>
		public void Walk() {
			drawingObjects.ForEach(o => {
				if (!o.DrawingObject.Properties.Hidden)
					o.Visit(this);
			});
		}
		#region IDrawingObjectVisitor Members
		public void Visit(Picture picture) {
			finalDocumentLayoutCalculator.ProcessPicture(gridColumn, gridRow, page, picture);
		}
		public void Visit(Chart chart) {
			finalDocumentLayoutCalculator.ProcessChart(gridColumn, gridRow, page, chart);
		}
		public void Visit(ModelShape shape) {
			finalDocumentLayoutCalculator.ProcessShape(gridColumn, gridRow, page, shape);
		}
		public void Visit(GroupShape groupShape) {
			finalDocumentLayoutCalculator.ProcessGroupShape(gridColumn, gridRow, page, groupShape);
		}
		/// <summary>
		/// Connection shapes go through the same path as ordinary shapes.
		/// </summary>
		public void Visit(ConnectionShape connectionShape) {
			finalDocumentLayoutCalculator.ProcessShape(gridColumn, gridRow, page, connectionShape);
		}
		public void Visit(FormControlBase formControl) {
			finalDocumentLayoutCalculator.ProcessFormControl(gridColumn, gridRow, page, formControl);
		}
		public void Visit(SmartArtDiagram smartArt) {
			finalDocumentLayoutCalculator.ProcessSmartArt(gridColumn, gridRow, page, smartArt);
		}
		public void Visit(SlicerFloatingObject slicerFloatingObject) {
			finalDocumentLayoutCalculator.ProcessSlicer(gridColumn, gridRow, page, slicerFloatingObject);
		}
		public void Visit(TimelineFloatingObject timelineFloatingObject) {
			finalDocumentLayoutCalculator.ProcessTimeline(gridColumn, gridRow, page, timelineFloatingObject);
		}
		public void Visit(ChartEx chartEx) {
			finalDocumentLayoutCalculator.ProcessChartEx(gridColumn, gridRow, page, chartEx);
		}
		/// <summary>
		/// Simple text boxes get no layout processing here.
		/// </summary>
		public void Visit(SimpleTextBox simpleTextBox) {
		}
		#endregion
	}
	#endregion
	/// <summary>
	/// Compares a row info with a fixed model row index by looking up the model index of the row
	/// info's grid row in the given page.
	/// </summary>
	public class RowInfoRowIndexComparable : IComparable<PreliminaryPageRowInfo> {
		readonly PreliminaryPage page;
		readonly int modelRowIndex;
		public RowInfoRowIndexComparable(PreliminaryPage page, int modelRowIndex) {
			// Throws on a null page.
			Guard.ArgumentNotNull(page, "page");
			this.page = page;
			this.modelRowIndex = modelRowIndex;
		}
		#region IComparable<PreliminaryPageRowInfo> Members
		/// <summary>
		/// The result is positive when the other row's model index lies after the target and
		/// negative when it lies before. For example, a grid row mapping to model row 7 against a
		/// target of 5 gives 2. GridRowIndex must be a valid index into page.GridRows.
		/// </summary>
		public int CompareTo(PreliminaryPageRowInfo other) {
			int rowIndex = page.GridRows[other.GridRowIndex].ModelIndex;
			return rowIndex - modelRowIndex;
		}
		#endregion
	}
	/// <summary>
	/// GridRowIndex indexes into a preliminary page's GridRows.
	/// </summary>
	public struct PreliminaryPageRowInfo {
		public int GridRowIndex { get; set; }
		public int LastCellIndex { get; set; }
	}
}
