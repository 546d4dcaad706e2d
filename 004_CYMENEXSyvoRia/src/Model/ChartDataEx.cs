/*
 * Holds one chart data entry, an integer id plus a collection of data dimensions, and a collection
 * of such entries. Id changes go through undo history, and a copy is made by building a new entry
 * under the same chart and copying the id and dimensions onto it.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class ChartDataEx : ChartExChild, ISupportsCopyFrom<ChartDataEx>, ISpreadsheetChildObject {
		int id;

		public ChartDataEx(IChartEx parent) : base(parent) {
			Dimensions = new ChartExDataDimensionCollection(parent);
		}
		public int Id {
			get { return id; }
			set {
				// Setting an equal value adds no history item. A change is recorded, then
				// executed, and SetIdCore invalidates the parent chart.
				if(id != value) { 
					var history = new ActionIntHistoryItem(DocumentModel, id, value, SetIdCore);
					DocumentModel.History.Add(history);
					history.Execute();
				}
			}
		}
		protected internal void SetIdCore(int value) {
			id = value;
			((ISupportsInvalidate)Parent).Invalidate();
		}
		public ChartExDataDimensionCollection Dimensions { get; }

		public void CopyFrom(ChartDataEx other) {
			Guard.ArgumentNotNull(other, "other");
			Id = other.Id;
			Dimensions.CopyFrom(other.Dimensions);
		}
		object ISpreadsheetChildObject.Parent => Parent;
	}


	public class ChartDataExCollection : ChartExUndoableCollection<ChartDataEx> {
		public ChartDataExCollection(IChartEx parent) : base(parent) {
		}
		protected override ChartDataEx CreateCopyOf(ChartDataEx source) {
			ChartDataEx result = new ChartDataEx(Parent);
			result.CopyFrom(source);
			return result;
		}
		public override ChartDataEx DeserializeItem(IHistoryReader reader) {
			return reader.GetObject(reader.ReadInt32()) as ChartDataEx;
		}
	}
}
