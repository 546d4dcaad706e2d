/*
 * Holds a chart's external data link as a string id and an auto-update flag, both changed through
 * undoable history items that invalidate the parent chart.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class ChartExternalDataEx : ChartExChild, ISupportsCopyFrom<ChartExternalDataEx>, ISpreadsheetChildObject {
		string id = string.Empty;
		bool autoUpdate;

		public ChartExternalDataEx(IChartEx parent) : base(parent) {
		}

		/// <summary>
		/// True only for a non-null, non-empty id. The Id setter does not normalise null, so null
		/// and empty both read as no reference.
		/// </summary>
		public bool HasReference => !string.IsNullOrEmpty(id);
		public string Id {
			get { return id; }
			set {
				if(id != value) {
					var history = new ActionStringHistoryItem(DocumentModel, id, value, SetIdCore);
					DocumentModel.History.Add(history);
					history.Execute();
				}
			}
		}
		protected internal void SetIdCore(string value) {
			id = value;
			((ISupportsInvalidate)Parent).Invalidate();
		}

		public bool AutoUpdate {
			get { return autoUpdate; }
			set {
				if(autoUpdate != value) {
					var history = new ActionBooleanHistoryItem(DocumentModel, autoUpdate, value, SetAutoUpdateCore);
					DocumentModel.History.Add(history);
					history.Execute();
				}
			}
		}
		protected internal void SetAutoUpdateCore(bool value) {
			autoUpdate = value;
			((ISupportsInvalidate)Parent).Invalidate();
		}

		/// <summary>
		/// Copies through the public setters, so each differing value becomes its own history item.
		/// </summary>
		public void CopyFrom(ChartExternalDataEx other) {
			Guard.ArgumentNotNull(other, "other");
			Id = other.Id;
			AutoUpdate = other.AutoUpdate;
		}

		object ISpreadsheetChildObject.Parent => Parent;
	}
}
