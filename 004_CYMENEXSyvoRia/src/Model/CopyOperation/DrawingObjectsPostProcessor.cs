/*
 * Renumbers drawing objects pasted into a target worksheet and re-links their connector shapes.
 * Execute seeds a counter from the worksheet's highest drawing id. A recursive pass then gives
 * each drawing, and each child of a group, the next id while recording old-to-new ids per nesting
 * level. At the top level the stored Connections are remapped with that table and each connector
 * is reattached or detached; inside groups the connector containers remap their own ids. Execute
 * must run first so the counter starts above the existing ids.
 */
using CYMENEX.Office;
using CYMENEX.Spreadsheet;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public class DrawingObjectsPostProcessor {
		/// <summary>
		/// Last id handed out; it is shared across the recursion so ids stay unique between groups
		/// and the top level.
		/// </summary>
		int drawingId;

		public DrawingObjectsPostProcessor(Worksheet targetWorksheet, Dictionary<int, RangeCopyConnectionInfo> connections) {
			TargetWorksheet = targetWorksheet;
			Connections = connections;
		}

		public Worksheet TargetWorksheet { get; }
		public Dictionary<int, RangeCopyConnectionInfo> Connections { get; }

		public void Execute(IEnumerable<IDrawingObject> drawings) {
			drawingId = TargetWorksheet.DrawingObjects.GetMaxDrawingId();
			ExecuteCore(drawings, false);
		}

		/// <summary>
		/// Example: with max id 5 and a top level of [group id 2 with children 3 and 4, shape id
		/// 9], the result is 2→6, 3→7, 4→8, 9→9, because children are numbered before the next
		/// sibling. Ids within one level must be distinct or Add throws.
		/// </summary>
		void ExecuteCore(IEnumerable<IDrawingObject> drawings, bool isGroup) {
			Dictionary<int, int> processedDrawings = new Dictionary<int, int>();
			foreach (IDrawingObject item in drawings) {
				int id = item.DrawingObject.Properties.Id;
				int newId = ++drawingId;
				processedDrawings.Add(id, newId);
				item.DrawingObject.Properties.Id = newId;

				if (item.DrawingType == DrawingObjectType.GroupShape) {
					GroupShape group = (GroupShape)item;
					ExecuteCore(group.DrawingObjects, true);
				}
			}
			if (isGroup)
				RestoreGroupConnections(drawings, processedDrawings);
			else
				RestoreTopLevelConnections(drawings, processedDrawings);
		}

		void RestoreTopLevelConnections(IEnumerable<IDrawingObject> drawings, Dictionary<int, int> translationTable) {
			Dictionary<int, RangeCopyConnectionInfo> connections = Translate(Connections, translationTable);
			// The translated dictionary has as many entries as Connections, so this exit happens
			// only when no connection info was supplied.
			if (connections.Count == 0)
				return;
			foreach (ConnectionShape connection in drawings.OfType<ConnectionShape>()) {
				RangeCopyConnectionInfo info = connections[connection.DrawingObject.Properties.Id];
				// An endpoint is reattached only when it was connected and its translated target
				// is among these top-level drawings; otherwise it is detached.
				if (info.StartConnected && drawings.Any(x => x.DrawingObject.Properties.Id == info.StartDrawingId))
					connection.StartConnect(info.StartDrawingId, info.StartSiteIdx);
				else
					connection.StartDisconnect();
				if (info.EndConnected && drawings.Any(x => x.DrawingObject.Properties.Id == info.EndDrawingId))
					connection.EndConnect(info.EndDrawingId, info.EndSiteIdx);
				else
					connection.EndDisconnect();
			}
		}
		void RestoreGroupConnections(IEnumerable<IDrawingObject> drawings, Dictionary<int, int> translationTable) {
			foreach (ConnectionShape connection in drawings.OfType<ConnectionShape>()) {
				ConnectionShapeContainer container = connection.Container as ConnectionShapeContainer;
				if (container != null) {
					container.TranslateConnectionIds(translationTable);
					// These calls are inside the null check on container.
					container.RegisterStartConnection();
					container.RegisterEndConnection();
				}
			}
		}
		Dictionary<int, RangeCopyConnectionInfo> Translate(Dictionary<int, RangeCopyConnectionInfo> connections, Dictionary<int, int> translationTable) {
			Dictionary<int, RangeCopyConnectionInfo> result = new Dictionary<int, RangeCopyConnectionInfo>();
			foreach (KeyValuePair<int, RangeCopyConnectionInfo> kvp in connections) {
				// Working on a clone keeps the entries of Connections unchanged by this remapping.
				RangeCopyConnectionInfo clonedInfo = kvp.Value.Clone();
				if (clonedInfo.StartConnected) {
					if (translationTable.ContainsKey(clonedInfo.StartDrawingId))
						clonedInfo.StartDrawingId = translationTable[clonedInfo.StartDrawingId];
					else
						clonedInfo.StartConnected = false;
				}
				if (clonedInfo.EndConnected) {
					if (translationTable.ContainsKey(clonedInfo.EndDrawingId))
						clonedInfo.EndDrawingId = translationTable[clonedInfo.EndDrawingId];
					else
						clonedInfo.EndConnected = false;
				}
				// The result is keyed by the connector's new id, matching the lookup in
				// RestoreTopLevelConnections.
				result.Add(translationTable[kvp.Key], clonedInfo);
			}
			return result;
		}
	}
	#region RangeCopyConnectionInfo
	/// <summary>
	/// Per-connector endpoint record: whether each end is attached, to which drawing id, and at
	/// which site index.
	/// </summary>
	public class RangeCopyConnectionInfo : ICloneable<RangeCopyConnectionInfo> {
		public bool StartConnected { get; set; }
		public int StartDrawingId { get; set;  }
		public int StartSiteIdx { get; set;  }
		public bool EndConnected { get; set; }
		public int EndDrawingId { get; set;  }
		public int EndSiteIdx { get; set;  }
		public RangeCopyConnectionInfo Clone() {
			return new RangeCopyConnectionInfo {
				StartConnected = this.StartConnected,
				StartDrawingId = this.StartDrawingId,
				StartSiteIdx = this.StartSiteIdx,
				EndConnected = this.EndConnected,
				EndDrawingId = this.EndDrawingId,
				EndSiteIdx = this.EndSiteIdx
			};
		}
	}
	#endregion
}
