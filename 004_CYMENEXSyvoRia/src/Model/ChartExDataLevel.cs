/*
 * Models one level of chart data: a point count, a name, a number format code and a collection of
 * values. Each property change is recorded as an undoable history item. Copying sets the scalar
 * properties through their setters and then copies the values, and the collection builds its
 * copies as new levels under the same chart.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class ChartExDataLevel : ChartExChild, ISupportsCopyFrom<ChartExDataLevel>, ISpreadsheetChildObject {
		int pointCount;
		string name = string.Empty;
		string formatCode = string.Empty;

		public ChartExDataLevel(IChartEx parent) : base(parent) {
			Values = new ChartExDataValueCollection(parent);
		}
		public int PointCount {
			get { return pointCount; }
			set {
				if(pointCount != value) {
					var history = new ActionIntHistoryItem(DocumentModel, pointCount, value, SetPointCountCore);
					DocumentModel.History.Add(history);
					history.Execute();
				}
			}
		}
		/// <summary>
		/// Unlike FormatCode, changes to the point count and name do not invalidate the parent
		/// chart.
		/// </summary>
		protected internal void SetPointCountCore(int value) => pointCount = value;
		public string Name {
			get { return name; }
			set {
				// Null and empty names are both stored as an empty string, so setting null on an
				// empty name records no history.
				if (string.IsNullOrEmpty(value))
					value = string.Empty;
				if(name != value) {
					var history = new ActionStringHistoryItem(DocumentModel, name, value, SetNameCore);
					DocumentModel.History.Add(history);
					history.Execute();
				}
			}
		}
		protected internal void SetNameCore(string value) => name = value;

		public string FormatCode {
			get { return formatCode; }
			set {
				// The same null-to-empty rule keeps formatCode from ever being null.
				if (string.IsNullOrEmpty(value))
					value = string.Empty;
				if (formatCode != value) {
					var history = new ActionStringHistoryItem(DocumentModel, formatCode, value, SetFormatCodeCore);
					DocumentModel.History.Add(history);
					history.Execute();
				}
			}
		}
		protected internal void SetFormatCodeCore(string value) {
			formatCode = value;
			((ISupportsInvalidate)Parent).Invalidate();
		}
		public ChartExDataValueCollection Values { get; }

		public void CopyFrom(ChartExDataLevel other) {
			Guard.ArgumentNotNull(other, "other");
			PointCount = other.PointCount;
			Name = other.Name;
			FormatCode = other.FormatCode;
			Values.CopyFrom(other.Values);
		}
		object ISpreadsheetChildObject.Parent => Parent;
	}


	public class ChartExDataLevelCollection : ChartExUndoableCollection<ChartExDataLevel> {
		public ChartExDataLevelCollection(IChartEx parent) : base(parent) {
		}
		protected override ChartExDataLevel CreateCopyOf(ChartExDataLevel source) {
			ChartExDataLevel result = new ChartExDataLevel(Parent);
			result.CopyFrom(source);
			return result;
		}
		/// <summary>
		/// Items are looked up by an object id read from the history stream.
		/// </summary>
		public override ChartExDataLevel DeserializeItem(IHistoryReader reader) {
			return reader.GetObject(reader.ReadInt32()) as ChartExDataLevel;
		}
	}
}
