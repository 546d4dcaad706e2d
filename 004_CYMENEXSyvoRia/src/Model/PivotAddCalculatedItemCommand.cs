/*
 * Adds a calculated item to a pivot cache field and to every pivot table using that cache. With a
 * single reference, it first appends a named shared item to the cache field and a matching pivot
 * item to each table. It then records the calculated item pointing at that new last shared item.
 * With several references, it only records the calculated item, marked as outline. The base
 * ExecuteCore then refreshes the affected tables.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia.Services;

namespace CYMENEX.SyvoRia.Model {
	#region PivotAddCalculatedItemCommand
	public class PivotAddCalculatedItemCommand : PivotCalculatedItemCommandBase {
		string name;
		/// <summary>
		/// Int32.MinValue as the shared item index marks an item that does not exist yet;
		/// AddCalculatedItemToCache resolves it to the last shared item.
		/// </summary>
		public PivotAddCalculatedItemCommand(PivotTable table, int fieldIndex, string formula, IErrorHandler errorHandler)
			: base(table, fieldIndex, Int32.MinValue, formula, errorHandler) {
		}
		public PivotAddCalculatedItemCommand(PivotTable table, int fieldIndex, ParsedExpression expression, IErrorHandler errorHandler)
			: base(table, fieldIndex, Int32.MinValue, expression, errorHandler) {
		}
		public PivotAddCalculatedItemCommand(PivotTable table, int fieldIndex, string formula, string name, IErrorHandler errorHandler)
			: this(table, fieldIndex, formula, errorHandler) {
			this.name = name;
		}
		public PivotAddCalculatedItemCommand(PivotTable table, int fieldIndex, ParsedExpression expression, string name, IErrorHandler errorHandler)
			: this(table, fieldIndex, expression, errorHandler) {
			this.name = name;
		}
		public PivotAddCalculatedItemCommand(PivotTable table, IEnumerable<PivotItemReference> references, string formula, IErrorHandler errorHandler)
			: base(table, references, formula, errorHandler) {
		}
		public PivotAddCalculatedItemCommand(PivotTable table, IEnumerable<PivotItemReference> references, ParsedExpression expression, IErrorHandler errorHandler)
			: base(table, references, expression, errorHandler) {
		}

		public PivotAddCalculatedItemCommand(PivotTable table, IEnumerable<PivotItemReference> references, string formula, string name, IErrorHandler errorHandler)
			: base(table, references, formula, errorHandler) {
			this.name = name;
		}
		public PivotAddCalculatedItemCommand(PivotTable table, IEnumerable<PivotItemReference> references, ParsedExpression expression, string name, IErrorHandler errorHandler)
			: base(table, references, expression, errorHandler) {
			this.name = name;
		}
		protected internal override bool Validate() {
			if (!base.Validate())
				return false;
			// These checks run only before the first calculated item is added to this cache, and
			// they cover every pivot table sharing it. A failure is reported through HandleError,
			// and validation stops only when the handler declines it.
			if (PivotTable.Cache.CalculatedItems.Count == 0) {
				int fieldIndex = FieldIndex;
				foreach (Worksheet sheet in DocumentModel.Sheets)
					foreach (PivotTable table in sheet.PivotTables)
						if (table.Cache == PivotTable.Cache) {
							for (int i = 0; i < table.Fields.Count; i++) {
								PivotField field = table.Fields[i];
								if (field.IsDataField) {
									// A data field that also sits on an axis, or appears in more
									// than one data field, blocks adding a calculated item.
									if (field.Axis != PivotTableAxis.None || table.DataFields.ContainsMoreThanOneFieldReference(i))
										if (!HandleError(new ModelErrorInfo(ModelErrorType.CannotAddCalculatedItemToMultiAxisField)))
											return false;
								}
								if ((int)field.Subtotal > 2) //more than one subtotal function
									if (!HandleError(new ModelErrorInfo(ModelErrorType.CannotAddCalculatedItemIfCustomSubtotalsExists)))
										return false;
							}
						}
			}
			return true;
		}
		protected override bool ValidateCalculatedField() {
			// Calculated fields raise an exception here instead of going through the error
			// handler, unlike grouped fields below.
			Exceptions.ThrowInvalidOperationException("Cannot add a calculated item to a calculated field.");
			return false;
		}
		protected override bool ValidateGroupedField() {
			return HandleError(new ModelErrorInfo(ModelErrorType.CannotAddCalculatedItemToGroupedField));
		}
		protected internal override void ExecuteCore() {
			bool outline = true;
			// The shared item must be added before the pivot items and the calculated item,
			// because both take its index as SharedItems.Count - 1.
			if (References.Count == 1) {
				AddSharedItemToCacheField();
				AddPivotItemToPivotTables();
				outline = false;
			}
			AddCalculatedItemToCache(outline);
			base.ExecuteCore();
		}
		void AddSharedItemToCacheField() {
			IPivotCacheField field = PivotTable.Cache.CacheFields[FieldIndex];
			CreateName(field);
			PivotCacheRecordOrdinalCharacterValue item = new PivotCacheRecordOrdinalCharacterValue(name);
			item.IsCalculatedItem = true;
			HistoryHelper.ApplyHistory(new PivotCacheAddSharedItemHistoryItem(DocumentModel, field.SharedItems, item));
		}
		/// <summary>
		/// A given name is kept when no shared item already has it. Otherwise the inline text
		/// values of the shared items are collected, and the service returns a new name when none
		/// was given, or a unique variant of the given one.
		/// </summary>
		void CreateName(IPivotCacheField cacheField) {
			IPivotCalculatedItemNameCreationService service = DocumentModel.GetService<IPivotCalculatedItemNameCreationService>();
			if (service == null)
				Exceptions.ThrowInvalidOperationException("Name for the Pivot Calculated Item can not be assigned: service is missing.");
			if (!string.IsNullOrEmpty(name)) {
				if (!cacheField.SharedItems.Contains(new PivotCacheRecordOrdinalCharacterValue(name)))
					return;
			}
			List<string> existingNames = new List<string>(cacheField.SharedItems.Count);
			for (int i = 0; i < cacheField.SharedItems.Count; ++i) {
				VariantValue value = cacheField.SharedItems[i].ToVariantValue(cacheField, DocumentModel.DataContext);
				if (value.IsInlineText)
					existingNames.Add(value.InlineTextValue);
			}
			if (string.IsNullOrEmpty(name))
				name = service.GetNewName(existingNames.ToArray());
			else
				name = service.GetUniqueName(name, existingNames.ToArray());
		}
		void AddCalculatedItemToCache(bool outline) {
			PivotCacheCalculatedItem calculatedItem = new PivotCacheCalculatedItem(DocumentModel);
			PivotArea area = calculatedItem.PivotArea;
			// The area is keyed by cache index with field position 0; outline is true only for
			// multi-reference items.
			area.SetFieldPositionCore(0);
			area.SetOutlineCore(outline);
			area.SetCacheIndexCore(true);
			calculatedItem.Expression = Expression;
			foreach (PivotItemReference reference in References) {
				int fieldIndex = reference.FieldIndex;
				PivotField field = PivotTable.Fields[fieldIndex];
				int itemIndex = reference.ItemIndex;
				int sharedItemIndex;
				// MinValue maps to the shared item just appended; otherwise the pivot item at
				// itemIndex supplies its shared item index. For example, with 5 shared items after
				// the append, MinValue gives 4.
				sharedItemIndex = itemIndex == Int32.MinValue ? PivotTable.Cache.CacheFields[fieldIndex].SharedItems.Count - 1 : field.Items[itemIndex].ItemIndex;
				PivotAreaReference reference2 = new PivotAreaReference(DocumentModel);
				reference2.Field = fieldIndex;
				reference2.SharedItemsIndex.Add(sharedItemIndex);
				calculatedItem.PivotArea.References.Add(reference2);
			}
			PivotTable.Cache.CalculatedItems.Add(calculatedItem);
		}
		void AddPivotItemToPivotTables() {
			if (References.Count != 1)
				return;
			int fieldIndex = FieldIndex;
			IPivotCacheField cacheField = PivotTable.Cache.CacheFields[fieldIndex];
			int itemIndex = cacheField.SharedItems.Count - 1;
			foreach (Worksheet sheet in DocumentModel.Sheets)
				foreach (PivotTable table in sheet.PivotTables)
					if (table.Cache == PivotTable.Cache) {
						PivotField field = table.Fields[fieldIndex];
						// The new item starts hidden when the field excludes new items from its
						// filter and already has hidden items. It is inserted right after the
						// field's data items.
						bool hidden = !field.IncludeNewItemsInFilter && table.FieldHasHiddenItems(fieldIndex);
						PivotItem item = table.CalculationInfo.CreatePivotItem(itemIndex, cacheField, hidden);
						field.Items.Insert(field.Items.DataItemsCount, item);
					}
		}
	}
	#endregion
}
