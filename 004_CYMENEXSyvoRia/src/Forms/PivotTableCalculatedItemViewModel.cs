/*
 * Drives the insert-calculated-item form for the pivot field at SelectedFieldIndex.
 * PopulateCalculatedItemsTable maps the display names of that field's calculated items to their
 * indexes in the pivot cache. PopulateItemsList lists the field's data item names. Choosing an
 * existing name through CalculatedItem loads its formula and enables modify. Typing a new name
 * through NewCalculatedItemName enables add unless it clashes with an existing data item. Validate
 * creates the command that ApplyChanges later runs, so the two must be called in that order.
 */
using System.Collections.Generic;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Commands.Internal;
using Range = CYMENEX.SyvoRia.Model.CellRange;
using CYMENEX.Utils.Commands;

namespace CYMENEX.SyvoRia.Forms {
    #region PivotTableCalculatedItemViewModel
    public class PivotTableCalculatedItemViewModel : PivotTableCalculatedFieldItemViewModel {
        #region Fields

        string newCalculatedItemName;
        /// <summary>
        /// Name of the chosen existing item. While it is null, CalculatedItem reports the typed new
        /// name instead.
        /// </summary>
        string calcualtedItem;
        string itemName;
        PivotTableCalculatedItemCommand command;

        #endregion Fields

        public PivotTableCalculatedItemViewModel(ISpreadsheetControl control)
            : base(control) {
            // A new dialog starts in add mode.
            IsNewCalculatedItemNeedsToAdd = true;
        }

        #region Properties

        public string NewCalculatedItemName {
            get { return newCalculatedItemName; }
            set {
                if (NewCalculatedItemName == value)
                    return;
                newCalculatedItemName = value;
                OnPropertyChanged("NewCalculatedItemName");
                // IsAddEnabled depends on this name, so its state is raised again here.
                OnPropertyChanged("IsAddEnabled");
            }
        }

        public int SelectedFieldIndex { get; set; }

        public Dictionary<string, int> CalculatedItemsTable { get; set; } // <Item name, Index>

        /// <summary>
        /// Builds a new list from the dictionary keys on every read, so changes to the list are not
        /// kept.
        /// </summary>
        public List<string> CalculatedItems { get { return new List<string>(CalculatedItemsTable.Keys); } }

        public string CalculatedItem {
            get { return GetitemName(); }
            set {
                if (CalculatedItem == value)
                    return;
                calcualtedItem = value;
                // A null or empty value skips the formula lookup but still raises the change
                // notices below.
                if (!string.IsNullOrEmpty(calcualtedItem)) {
                    int index = GetCalculatedIndex(calcualtedItem);
                    // An unknown name returns after the field is stored, without loading a formula
                    // or raising any notices.
                    if (index == -1)
                        return;
                    // The index is a position in the cache's CalculatedItems collection. A stored
                    // formula "Sales*2" shows as "=Sales*2".
                    Formula = "=" + PivotTable.Cache.CalculatedItems[index].GetFormula(PivotTable, SelectedFieldIndex);
                    IsModifyEnabled = true;
                }
                OnPropertyChanged("CalculatedItem");
                OnPropertyChanged("IsAddVisible");
                OnPropertyChanged("IsAddEnabled");
                OnPropertyChanged("IsModifyVisible");
                OnPropertyChanged("IsModifyEnabled");
                OnPropertyChanged("IsDeleteEnabled");
            }
        }
        string GetitemName() {
            return calcualtedItem != null ? calcualtedItem : NewCalculatedItemName;
        }

        /// <summary>
        /// Scans the table keys and returns the cache index stored for the current selection, or -1
        /// when no key matches.
        /// </summary>
        int GetCalculatedIndex(string calculatedItem) {
            foreach (string name in CalculatedItemsTable.Keys)
                if (name == calcualtedItem)
                    return CalculatedItemsTable[calcualtedItem];
            return -1;
        }
        public Dictionary<string, int> PopulateCalculatedItemsTable(int field) {
            Dictionary<string, int> calculatedItemsTable = new Dictionary<string, int>();
            PivotCacheCalculatedItemCollection pivotCacheCalculatedItems = PivotTable.Cache.CalculatedItems;
            for (int i = 0; i < pivotCacheCalculatedItems.Count; i++) {
                PivotCacheCalculatedItem calculatedItem = pivotCacheCalculatedItems[i];
                // Only items whose pivot area has exactly one reference, and that reference is to
                // this field, are listed. The name comes from the first shared item index, mapped
                // to the field's item index. Two items with the same name make Dictionary.Add
                // throw.
                if (calculatedItem.PivotArea.References.Count == 1) {
                    PivotAreaReference reference = calculatedItem.PivotArea.References[0];
                    if (reference.Field == field)
                        calculatedItemsTable.Add(PivotTableFieldsFilterItemsCommandBase.GetItemName(PivotTable, field, PivotTable.Fields[field].Items.GetIndexBySharedItemIndex((int)reference.SharedItemsIndex[0])), i);
                }
            }
            return calculatedItemsTable;
        }

        public List<string> Items { get; set; }

        public string ItemName {
            get { return itemName; }
            set {
                if (ItemName == value)
                    return;
                itemName = value;
                OnPropertyChanged("ItemName");
                OnPropertyChanged("IsInsertItemEnabled");
            }
        }
        /// <summary>
        /// Returns an empty list when the field has no items. Otherwise it returns names for
        /// indexes 0 through DataItemsCount - 1.
        /// </summary>
        public List<string> PopulateItemsList(int field) {
            WorkbookDataContext context = Control.Document.Model.DocumentModel.DataContext;
            List<string> itemsTable = new List<string>();
            PivotItemCollection items = PivotTable.Fields[field].Items;
            if (items.Count == 0)
                return itemsTable;
            for (int i = 0; i < items.DataItemsCount; i++)
                itemsTable.Add(PivotTableFieldsFilterItemsCommandBase.GetItemName(PivotTable, field, i));
            return itemsTable;
        }
        public bool IsNewCalculatedItemNeedsToAdd { get; set; }
        public bool IsCalculatedItemNeedsToBeUpdated { get; set; }

        #endregion Properties

        #region Computed Properties
        /// <summary>
        /// The localized format string gets the cache field name of the selected field.
        /// </summary>
        public override string FormTitle { get { return string.Format(SyvoRiaLocalizer.GetString(SyvoRiaStringId.PivotTableCalculatedFieldAndItemForm_InsertCalculatedItemIn), GetFieldName()); } }

        /// <summary>
        /// Add needs a non-empty name that no existing plain data item in the field already uses.
        /// </summary>
        public override bool IsAddEnabled { get { return !string.IsNullOrEmpty(newCalculatedItemName) && !IsNewCalculatedItemNameExisting(newCalculatedItemName); } }
        public override bool IsItemElementsVisible { get { return true; } }
        public bool IsInsertItemEnabled { get { return ItemName != null; } }

        #endregion

        #region Methods

        public string GetFieldName() {
            return PivotTable.Cache.CacheFields[SelectedFieldIndex].Name;
        }
        /// <summary>
        /// Only data items that are not calculated members are compared, so a name that matches
        /// only a calculated item is not treated as existing.
        /// </summary>
        bool IsNewCalculatedItemNameExisting(string value) {
            PivotItemCollection items = PivotTable.Fields[SelectedFieldIndex].Items;
            WorkbookDataContext context = Control.Document.Model.DocumentModel.DataContext;
            foreach (PivotItem item in items)
                if (item.IsDataItem && !item.CalculatedMember)
                    if (item.GetName(PivotTable, SelectedFieldIndex, context) == value)
                        return true;

            return false;
        }
        /// <summary>
        /// Falls back to constructing the command directly when the control returns null or a
        /// different command type.
        /// </summary>
        void CreateCommand() {
            command = Control.CreateCommand(SpreadsheetCommandId.PivotTableCalculatedItem) as PivotTableCalculatedItemCommand;
            if (command == null)
                command = new PivotTableCalculatedItemCommand(Control);
        }
        /// <summary>
        /// Uses the command created in Validate. If Validate has not run, command is null and this
        /// throws.
        /// </summary>
        public override void ApplyChanges() {
            command.ApplyChanges(this);
        }
        public override bool Validate() {
            CreateCommand();
            return command.Validate(this);
        }
        #endregion
    }
    #endregion
}
