/*
 * Records a row or column visibility change over a cell range as an undo step that hands that
 * range to every Chart it can reach in the workbook. Undo and redo both walk the drawing objects
 * of each worksheet, going down into group shapes, and also the inner chart of each chartsheet.
 * Each object is dispatched through the visitor methods below; only the Chart visit acts, and
 * every other drawing kind is visited and ignored.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.Office.Commands;
using CYMENEX.Office.Drawing.History;
using CYMENEX.Office.History.Modification;
using CYMENEX.Office.Drawing.ModificationCache;
using CYMENEX.Office.Drawing.Layout;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.DocumentFormats.Syntax.Core;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Comments;
using CYMENEX.SyvoRia.Model.Connections;
using CYMENEX.SyvoRia.Model.CustomXmlProperties;
using CYMENEX.SyvoRia.Model.ExternalReferences;
using CYMENEX.SyvoRia.Model.Feature;
using CYMENEX.SyvoRia.Model.MetaData;
using CYMENEX.SyvoRia.Model.QueryTables;
using CYMENEX.SyvoRia.Model.Security;
using CYMENEX.SyvoRia.Model.Threads;
using CYMENEX.SyvoRia.Model.Pivot;  
using CYMENEX.SyvoRia.Model.Formulas;
using CYMENEX.SyvoRia.Model.Tables;
using CYMENEX.SyvoRia.DocumentFormats.Sdm;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;

namespace CYMENEX.SyvoRia.Model.History {
	public class ChartsRowColumnVisibilityChangedHistoryItem : SpreadsheetHistoryItem, IDrawingObjectVisitor {
		readonly CellIntervalRange range;
		public ChartsRowColumnVisibilityChangedHistoryItem(Worksheet worksheet, CellIntervalRange range)
			: base(worksheet) {
			this.range = range;
		}
		/// <summary>
		/// The item keeps no before or after value, only the range, so undo and redo are the same
		/// call: both repeat the chart notification for the range.
		/// </summary>
		protected override void RedoCore() {
			ProcessDrawings();
		}
		protected override void UndoCore() {
			ProcessDrawings();
		}
		public override object GetTargetObject() {
			return Worksheet;
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write((CellRange)range);
		}
		/// <summary>
		/// Scans every worksheet of the workbook, not only the one given to the constructor, so
		/// charts on other sheets are reached as well.
		/// </summary>
		void ProcessDrawings() {
			foreach (Worksheet worksheet in Workbook.Sheets)
				ProcessDrawings(worksheet.DrawingObjects);
			foreach (Chartsheet sheet in Workbook.Chartsheets) {
				// A chartsheet whose inner drawing object is not a Chart gives null from the cast
				// and is skipped.
				Chart chart = sheet.InnerDrawingObject as Chart;
				if (chart == null)
					continue;
				chart.Visit(this);
			}
		}
		void ProcessDrawings(DrawingObjectsCollection drawings) {
			foreach (IDrawingObject drawing in drawings)
				drawing.Visit(this);
		}
		public void Visit(Picture picture) {
		}
		public void Visit(Chart chart) {
			chart.ProcessRowColumnVisibilityChanged(range);
		}
		public void Visit(ModelShape shape) {
		}
		/// <summary>
		/// Recursing into the group's own collection means charts nested at any depth of grouping
		/// are also notified.
		/// </summary>
		public void Visit(GroupShape groupShape) {
			ProcessDrawings(groupShape.DrawingObjects);
		}
		public void Visit(ConnectionShape connectionShape) {
		}
		public void Visit(FormControlBase formControl) {
		}
		public void Visit(SmartArtDiagram smartArt) { 
		}
		public void Visit(SlicerFloatingObject slicerFloatingObject) {
		}
		public void Visit(TimelineFloatingObject timelineFloatingObject) {
		}
		public void Visit(ChartEx chartEx) {  
		}
		public void Visit(SimpleTextBox simpleTextBox) {
		}
	}
}
