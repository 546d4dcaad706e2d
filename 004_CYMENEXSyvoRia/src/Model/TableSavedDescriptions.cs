/*
 * Keeps a per-operation map from table id to a saved table description and ties that map into the
 * undo history. The first AddTable on an empty map pushes a before-operation history item, later
 * AddTable calls fill the map, and PurgeToHistory passes the map to a second history item before
 * starting a new empty map. Both history items hold the very dictionary instance the model was
 * filling, so their undo and redo either put that instance back into the model or clear the
 * model's map. The shared base item writes the map through the history writer and rebuilds it by
 * reading the fields back in the same order.
 */
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Import;
using CYMENEX.SyvoRia.Model.History;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model
{
	public class TableSavedDescriptions
	{
		#region Fields
		readonly DocumentModel documentModel;
		/// <summary>
		/// Not readonly, because CreateDictionary and SetDescriptionsFromHistory replace the
		/// instance while history items keep references to earlier instances.
		/// </summary>
		Dictionary<int, TableShortDescription> innerDictionary;
		#endregion
		public TableSavedDescriptions(DocumentModel documentModel)
		{
			this.documentModel = documentModel;
			CreateDictionary();
		}
		void CreateDictionary()
		{
			this.innerDictionary = new Dictionary<int, TableShortDescription>();
		}
		public bool TryGetValue(int tableId, out TableShortDescription result)
		{
			return this.innerDictionary.TryGetValue(tableId, out result);
		}
		public void AddTable(TableShortDescription savedState)
		{
			StartOperation();
			// A second description for the same table id replaces the first, so the last saved
			// state wins; adding id 5 twice leaves one entry for 5.
			if (!this.innerDictionary.ContainsKey(savedState.TableId))
				this.innerDictionary.Add(savedState.TableId, savedState);
			else
			{
				this.innerDictionary.Remove(savedState.TableId);
				this.innerDictionary.Add(savedState.TableId, savedState);
			}
		}
		public void AddTable(Table table)
		{
			StartOperation();
			// Same replace rule as the overload above, with the description taken from the table
			// through GetShortDescription in either branch.
			if (!this.innerDictionary.ContainsKey(table.TableId))
				this.innerDictionary.Add(table.TableId, table.GetShortDescription());
			else
			{
				this.innerDictionary.Remove(table.TableId);
				this.innerDictionary.Add(table.TableId, table.GetShortDescription());
			}
		}
		void StartOperation()
		{
			// Only the first add after the map becomes empty records a history item; once Count is
			// 1 or more, later adds record nothing.
			bool hasDefferedView = this.innerDictionary.Count == 0;
			if (hasDefferedView)
			{
				// The live dictionary is passed, not a copy, so entries added after this point are
				// also held by the item.
				TableSavedDescriptionsBeforeOperationHistoryItem item = new TableSavedDescriptionsBeforeOperationHistoryItem(this.documentModel, this.innerDictionary);
				this.documentModel.History.Add(item);
			}
		}
		public void PurgeToHistory()
		{
			// An empty map leaves no history item behind.
			if (this.innerDictionary.Count <= 0)
				return;
			TableSavedDescriptionsHistoryItem item = new TableSavedDescriptionsHistoryItem(this.documentModel, this.innerDictionary);
			item.Execute();
			this.documentModel.History.Add(item);
			// A new instance is created instead of clearing the old one, so the history items keep
			// their entries.
			CreateDictionary();
		}
		internal void SetDescriptionsFromHistory(Dictionary<int, TableShortDescription> innerDictionary)
		{
			// The reference is stored as is, so later AddTable calls change the same dictionary
			// the history item holds.
			this.innerDictionary = innerDictionary;
		}
		internal void CleanUpSavedDescriptions()
		{
			CreateDictionary();
		}
	}
	public abstract class TableSavedDescriptionsHistoryItemBase : SpreadsheetHistoryItem
	{
		Dictionary<int, TableShortDescription> innerDictionary;
		protected TableSavedDescriptionsHistoryItemBase(DocumentModel documentModel, Dictionary<int, TableShortDescription> innerDictionary)
			: base(documentModel)
		{
			this.innerDictionary = innerDictionary;
		}
		protected TableSavedDescriptionsHistoryItemBase(DocumentModel documentModel)
			: base(documentModel)
		{
		}
		public Dictionary<int, TableShortDescription> InnerDictionary { get { return innerDictionary; } }
		public override object GetTargetObject()
		{
			return null;
		}
		public override void Write(IHistoryWriter writer)
		{
			base.Write(writer);
			// The count goes first so Read knows how many entries follow; the per-entry field
			// order here must match Read exactly.
			writer.Write(this.InnerDictionary.Count);
			foreach (KeyValuePair<int, TableShortDescription> keyValuePair in this.InnerDictionary)
			{
				writer.Write(keyValuePair.Key);
				TableShortDescription shortDescription = keyValuePair.Value;
				writer.Write(shortDescription.TableName);
				writer.Write(shortDescription.HasHeadersRow);
				writer.Write(shortDescription.HasTotalsRow);
				writer.Write(shortDescription.Range);
				writer.Write(shortDescription.ColumnIndices.Count);
				foreach (KeyValuePair<int, string> columnIndexPair in shortDescription.ColumnIndices)
				{
					writer.Write(columnIndexPair.Key);
					writer.Write(columnIndexPair.Value);
				}
			}
		}
		/// <summary>
		/// Fields are read in the order Write emits them: id, name, header flag, totals flag,
		/// range, then the column index count and pairs.
		/// </summary>
		public override void Read(IHistoryReader reader)
		{
			base.Read(reader);
			int count = reader.ReadInt32();
			this.innerDictionary = new Dictionary<int, TableShortDescription>(count);
			for (int i = 0; i < count; i++)
			{
				int tableId = reader.ReadInt32();
				string tableName = reader.ReadString();
				bool hasHeadersRow = reader.ReadBoolean();
				bool hasTotalsRow = reader.ReadBoolean();
				CellRange range = reader.ReadCellRange(Workbook);
				int columnIndicesCount = reader.ReadInt32();
				Dictionary<int, string> columnIndices = new Dictionary<int, string>(count);
				for (int j = 0; j < columnIndicesCount; j++)
					columnIndices.Add(reader.ReadInt32(), reader.ReadString());
				TableShortDescription shortDescription = new TableShortDescription(tableName, range, columnIndices, hasHeadersRow, hasTotalsRow, tableId);
				this.InnerDictionary.Add(tableId, shortDescription);
			}
		}
	}
	public class TableSavedDescriptionsHistoryItem : TableSavedDescriptionsHistoryItemBase
	{
		public TableSavedDescriptionsHistoryItem(DocumentModel documentModel, Dictionary<int, TableShortDescription> innerDictionary)
			: base(documentModel, innerDictionary)
		{
		}
		public TableSavedDescriptionsHistoryItem(DocumentModel documentModel)
			: base(documentModel)
		{
		}
		/// <summary>
		/// Redo clears the model's map and sets the flag false; undo restores this item's map and
		/// sets the flag true.
		/// </summary>
		protected override void RedoCore()
		{
			Workbook.DataContext.CurrentInvolvedRangesCalculationOrder = false;
			Workbook.DataContext.TableSavedDescriptions.CleanUpSavedDescriptions();
		}
		protected override void UndoCore()
		{
			Workbook.DataContext.CurrentInvolvedRangesCalculationOrder = true;
			Workbook.DataContext.TableSavedDescriptions.SetDescriptionsFromHistory(this.InnerDictionary);
		}
	}
	public class TableSavedDescriptionsBeforeOperationHistoryItem : TableSavedDescriptionsHistoryItemBase
	{
		public TableSavedDescriptionsBeforeOperationHistoryItem(DocumentModel documentModel, Dictionary<int, TableShortDescription> innerDictionary)
			: base(documentModel, innerDictionary)
		{
		}
		public TableSavedDescriptionsBeforeOperationHistoryItem(DocumentModel documentModel)
			: base(documentModel)
		{
		}
		/// <summary>
		/// Redo reinstates the map captured at the first add, and undo clears it, so undoing the
		/// whole sequence leaves the model with an empty map.
		/// </summary>
		protected override void RedoCore()
		{
			Workbook.DataContext.CurrentInvolvedRangesCalculationOrder = false;
			Workbook.DataContext.TableSavedDescriptions.SetDescriptionsFromHistory(this.InnerDictionary);
		}
		protected override void UndoCore()
		{
			Workbook.DataContext.CurrentInvolvedRangesCalculationOrder = false;
			Workbook.DataContext.TableSavedDescriptions.CleanUpSavedDescriptions();
		}
	}
}
