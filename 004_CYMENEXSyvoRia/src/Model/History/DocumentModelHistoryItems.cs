/*
 * Undo and redo records for chart edits: inserting a chart into a worksheet, replacing a
 * chartsheet's chart, resetting a chart presenter, and changing one of the four manual layout
 * positions. Each record applies its change in RedoCore and reverses it in UndoCore. The two
 * chart-swapping records keep an undone flag that marks which chart is currently detached from its
 * sheet. That detached chart is the one deactivated, disposed with the record and written out when
 * history is saved. Activate and Deactivate run only when the flag actually flips.
 */
using CYMENEX;
using CYMENEX.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Office.Internal;
using CYMENEX.Spreadsheet;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;
namespace CYMENEX.SyvoRia.Model.History {
	#region ChartInsertedHistoryItem
	/// <summary>
	/// Records the index the chart was added at, so that undo can remove that same slot.
	/// </summary>
	public class ChartInsertedHistoryItem : SpreadsheetHistoryItem {
		IDrawingObject chart;
		int position;
		/// <summary>
		/// True while the chart is outside the worksheet after an undo.
		/// </summary>
		bool undone;
		public ChartInsertedHistoryItem(Worksheet worksheet, IDrawingObject chart)
			: base(worksheet) {
			this.chart = chart;
		}
		#region Dispose
		/// <summary>
		/// The chart is disposed only when undone, because only then is it out of the worksheet's
		/// drawing objects.
		/// </summary>
		protected override void Dispose(bool disposing) {
			try {
				if (disposing) {
					if (this.chart != null && this.undone)
						this.chart.Dispose();
					this.chart = null;
				}
			}
			finally {
				base.Dispose(disposing);
			}
		}
		#endregion
		/// <summary>
		/// On the first redo, undone is false, so the chart is added without Activate. After an
		/// undo, it is reactivated and the flag is cleared. ShapeInserted is raised in either case.
		/// </summary>
		protected override void RedoCore() {
			this.position = Worksheet.DrawingObjects.Add(this.chart);
			if (undone) {
				this.chart.Activate();
				this.undone = false;
			}
			Workbook.RaiseShapeInserted(CreateShapeChangedArgs());
		}
		/// <summary>
		/// Removes by the stored index, which points at the chart only if the drawing objects are
		/// as the last redo left them.
		/// </summary>
		protected override void UndoCore() {
			Worksheet.DrawingObjects.RemoveAt(this.position);
			if (!undone) {
				this.chart.Deactivate();
				this.undone = true;
			}
			Workbook.RaiseShapeRemoved(CreateShapeChangedArgs());
		}
		/// <summary>
		/// The event args name the worksheet and carry the chart's drawing-object Id and Name, with
		/// ShapeType.Chart.
		/// </summary>
		ShapeChangedEventArgs CreateShapeChangedArgs() {
			return new ShapeChangedEventArgs(Worksheet.Name, chart.DrawingObject.Properties.Id, chart.DrawingObject.Properties.Name, ShapeType.Chart);
		}
		public override object GetTargetObject() {
			return Worksheet;
		}
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(this.chart);
		}
		/// <summary>
		/// The chart's contents are written only while undone, when the chart is not part of the
		/// worksheet.
		/// </summary>
		public override void WriteObjects(IHistoryWriter writer, bool undone) {
			if (undone)
				writer.WriteObject(this.chart);
		}
		/// <summary>
		/// Stores the chart's object id, the insert position and the undone flag, in that order.
		/// </summary>
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(writer.GetObjectId(this.chart));
			writer.Write(this.position);
			writer.Write(this.undone);
		}
		/// <summary>
		/// Deactivates the chart when the loaded state is undone, matching what UndoCore would have
		/// left. The chart field must already be set.
		/// </summary>
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
			this.position = reader.ReadInt32();
			this.undone = reader.ReadBoolean();
			if (undone) 
				chart.Deactivate();
		}
	}
	#endregion
	#region ChartsheetChartReplacedHistoryItem
	/// <summary>
	/// Swaps which chart a chartsheet displays, keeping both so that either one can be put back.
	/// </summary>
	public class ChartsheetChartReplacedHistoryItem : SpreadsheetHistoryItem {
		IDrawingObject oldChart;
		IDrawingObject newChart;
		bool undone;
		public ChartsheetChartReplacedHistoryItem(Chartsheet chartsheet, IDrawingObject oldChart, IDrawingObject newChart)
			: base(chartsheet) {
			this.oldChart = oldChart;
			this.newChart = newChart;
		}
		Chartsheet Chartsheet { get { return Sheet as Chartsheet; } }
		#region Dispose
		protected override void Dispose(bool disposing) {
			try {
				if (disposing) {
					// Disposes whichever chart is detached: the new one after an undo, the old one
					// otherwise.
					if (this.undone) {
						if ((this.newChart != null))
							this.newChart.Dispose();
					}
					else if ((this.oldChart != null))
						this.oldChart.Dispose();
					this.newChart = null;
					this.oldChart = null;
				}
			}
			finally {
				base.Dispose(disposing);
			}
		}
		#endregion
		/// <summary>
		/// Activate and Deactivate run only when returning from an undone state, so the first redo
		/// just installs newChart.
		/// </summary>
		protected override void RedoCore() {
			Chartsheet.SetInnerDrawingObject(newChart);
			if (undone) {
				this.newChart.Activate();
				this.oldChart.Deactivate();
				this.undone = false;
			}
		}
		protected override void UndoCore() {
			Chartsheet.SetInnerDrawingObject(oldChart);
			if (!undone) {
				this.oldChart.Activate();
				this.newChart.Deactivate();
				this.undone = true;
			}
		}
		public override object GetTargetObject() {
			return Chartsheet;
		}
		/// <summary>
		/// The detached chart is the one registered, written and identified. For example, with
		/// undone true it is the new chart, since the old chart is back in the chartsheet.
		/// </summary>
		public override void Register(IHistoryWriter writer, bool undone) {
			base.Register(writer, undone);
			writer.RegisterObject(undone ? this.newChart : this.oldChart);
		}
		public override void WriteObjects(IHistoryWriter writer, bool undone) {
			writer.WriteObject(undone ? this.newChart : this.oldChart);
		}
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(writer.GetObjectId(undone ? this.newChart : this.oldChart));
			writer.Write(this.undone);
		}
		/// <summary>
		/// Deactivates the detached chart so that it matches the loaded undone flag.
		/// </summary>
		public override void Read(IHistoryReader reader) {
			base.Read(reader);
			this.undone = reader.ReadBoolean();
			if (undone)
				this.newChart.Deactivate();
			else
				this.oldChart.Deactivate();
		}
	}
	#endregion
	#region ChartResetPresenterHistoryItem
	/// <summary>
	/// Undo and redo make the same call, so the presenter is reset whichever way history moves.
	/// </summary>
	public class ChartResetPresenterHistoryItem : SpreadsheetHistoryItem {
		readonly Chart chart;
		public ChartResetPresenterHistoryItem(Chart chart)
			: base(chart.DocumentModel) {
			this.chart = chart;
		}
		protected override void RedoCore() {
			chart.ResetPresenter();
		}
		protected override void UndoCore() {
			chart.ResetPresenter();
		}
		public override object GetTargetObject() {
			return chart;
		}
	}
	#endregion
	#region ManualLayoutPositionChangedHistoryItem
	/// <summary>
	/// Holds one layout and the position before and after a change. Each subclass picks which of
	/// left, top, width or height its undo and redo set.
	/// </summary>
	public abstract class ManualLayoutPositionChangedHistoryItem : SpreadsheetHistoryItem {
		readonly LayoutOptions layout;
		readonly ManualLayoutPosition oldValue;
		readonly ManualLayoutPosition newValue;
		protected ManualLayoutPositionChangedHistoryItem(DocumentModel documentModel, LayoutOptions layout, ManualLayoutPosition oldValue, ManualLayoutPosition newValue)
			: base(documentModel) {
			this.layout = layout;
			this.newValue = newValue;
			this.oldValue = oldValue;
		}
		protected LayoutOptions Layout { get { return layout; } }
		protected ManualLayoutPosition OldValue { get { return oldValue; } }
		protected ManualLayoutPosition NewValue { get { return newValue; } }
		public override object GetTargetObject() {
			return layout;
		}
		/// <summary>
		/// Each position is written as its Value followed by its Mode cast to a byte, with the old
		/// position before the new one.
		/// </summary>
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(this.oldValue.Value);
			writer.Write((byte)this.oldValue.Mode);
			writer.Write(this.newValue.Value);
			writer.Write((byte)this.newValue.Mode);
		}
	}
	#endregion
	#region ManualLayoutLeftPropertyChangedHistoryItem
	public class ManualLayoutLeftPropertyChangedHistoryItem : ManualLayoutPositionChangedHistoryItem {
		public ManualLayoutLeftPropertyChangedHistoryItem(DocumentModel documentModel, LayoutOptions layout, ManualLayoutPosition oldValue, ManualLayoutPosition newValue) : base(documentModel, layout, oldValue, newValue) {
		}
		/// <summary>
		/// Restores the left position through SetLeftCore, with the old value here and the new
		/// value on redo.
		/// </summary>
		protected override void UndoCore() {
			Layout.SetLeftCore(OldValue);
		}
		protected override void RedoCore() {
			Layout.SetLeftCore(NewValue);
		}
	}
	#endregion
	#region ManualLayoutTopPropertyChangedHistoryItem
	public class ManualLayoutTopPropertyChangedHistoryItem : ManualLayoutPositionChangedHistoryItem {
		public ManualLayoutTopPropertyChangedHistoryItem(DocumentModel documentModel, LayoutOptions layout, ManualLayoutPosition oldValue, ManualLayoutPosition newValue)
			: base(documentModel, layout, oldValue, newValue) {
		}
		/// <summary>
		/// Same pattern as the left item, applied to the top position through SetTopCore.
		/// </summary>
		protected override void UndoCore() {
			Layout.SetTopCore(OldValue);
		}
		protected override void RedoCore() {
			Layout.SetTopCore(NewValue);
		}
	}
	#endregion
	#region ManualLayoutWidthPropertyChangedHistoryItem
	public class ManualLayoutWidthPropertyChangedHistoryItem : ManualLayoutPositionChangedHistoryItem {
		public ManualLayoutWidthPropertyChangedHistoryItem(DocumentModel documentModel, LayoutOptions layout, ManualLayoutPosition oldValue, ManualLayoutPosition newValue)
			: base(documentModel, layout, oldValue, newValue) {
		}
		/// <summary>
		/// Same pattern, applied to the width through SetWidthCore.
		/// </summary>
		protected override void UndoCore() {
			Layout.SetWidthCore(OldValue);
		}
		protected override void RedoCore() {
			Layout.SetWidthCore(NewValue);
		}
	}
	#endregion
	#region ManualLayoutHeightPropertyChangedHistoryItem
	public class ManualLayoutHeightPropertyChangedHistoryItem : ManualLayoutPositionChangedHistoryItem {
		public ManualLayoutHeightPropertyChangedHistoryItem(DocumentModel documentModel, LayoutOptions layout, ManualLayoutPosition oldValue, ManualLayoutPosition newValue)
			: base(documentModel, layout, oldValue, newValue) {
		}
		/// <summary>
		/// Same pattern, applied to the height through SetHeightCore.
		/// </summary>
		protected override void UndoCore() {
			Layout.SetHeightCore(OldValue);
		}
		protected override void RedoCore() {
			Layout.SetHeightCore(NewValue);
		}
	}
	#endregion
}
