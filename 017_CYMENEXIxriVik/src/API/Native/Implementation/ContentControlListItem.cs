/*
 * Wraps combo-box and drop-down-list content controls and their items for the API. Item and
 * selection changes are sent to the piece table. The selected index is not stored in this wrapper:
 * it is worked out by matching the control's current text against each item's display text. Each
 * GetItem call returns a fresh wrapper around a model item, and two such wrappers compare equal
 * through the model item.
 */
using System.Collections.Generic;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.API.Native.Implementation {
    using CYMENEX.Data;
    public class NativeContentControlListItem : ContentControlListItem {
        /// <summary>
        /// The owning list is cached at construction so that every setter can reach its piece
        /// table.
        /// </summary>
        internal readonly CYMENEX.IxriVik.Model.ContentControlListItem modelItem;
        readonly ListContentControl list;
        internal NativeContentControlListItem(CYMENEX.IxriVik.Model.ContentControlListItem modelItem) {
            this.modelItem = modelItem;
            this.list = modelItem.List;
        }
        public string Value {
            get {
                return modelItem.Value;
            }
            set {
                if (modelItem.Value != value)
                    list.PieceTable.SetContentControlListItemValue(list, modelItem, value);
            }
        }
        public string DisplayText {
            get {
                return modelItem.DisplayText;
            }
            set {
                if (modelItem.DisplayText != value)
                    list.PieceTable.SetContentControlListItemDisplayText(list, modelItem, value, modelItem.IsSelected());
            }
        }
        public void MoveUp(int count = 1) {
            // A count of zero returns before any piece-table call. The direction flag passed is
            // true for up and false for down.
            if (count == 0)
                return;
            list.PieceTable.MoveContentControlListItem(list, modelItem, true, count);
        }
        public void MoveDown(int count = 1) {
            if (count == 0)
                return;
            list.PieceTable.MoveContentControlListItem(list, modelItem, false, count);
        }
        public override bool Equals(object obj) {
            NativeContentControlListItem item = obj as NativeContentControlListItem;
            if (item == null)
                return false;
            // Equality and the hash both delegate to the wrapped model item, so two wrappers from
            // separate GetItem calls follow the model item's own equality.
            return this.modelItem.Equals(item.modelItem);
        }
        public override int GetHashCode() {
            return modelItem.GetHashCode();
        }
    }
    public abstract class NativeContentControlListBase : NativeContentControlBase, ContentControlListBase {
        /// <summary>
        /// Holds the list instance that Items returned at construction. GetItemCount, GetItem and
        /// GetSelectedIndex all read this captured reference.
        /// </summary>
        readonly List<CYMENEX.IxriVik.Model.ContentControlListItem> modelItems;
        internal NativeContentControlListBase(NativeSubDocument document, ListContentControl control) : base(document, control) {
            this.modelItems = ModelListControlBase.Items;
        }
        protected ListContentControl ModelListControlBase { get { return (ListContentControl)ModelControlBase; } }
        public int SelectedItemIndex {
            get {
                return GetSelectedIndex();
            }
            set {
                SetSelectedIndex(value);
            }
        }
        public void AddItem(string displayName, string value) {
            PieceTable.ContentControlListAddItem(ModelListControlBase, new CYMENEX.IxriVik.Model.ContentControlListItem(ModelListControlBase, value, displayName));
        }
        void SetSelectedIndex(int index) {
            // The index is recorded first, and then the visible text is replaced with that item's
            // display text. GetSelectedIndex depends on that visible text.
            PieceTable.SetContentControlListSelectedIndex(ModelListControlBase, index);
            ModelListControlBase.ReplaceActiveString(ModelListControlBase.Items[index].DisplayText);
        }
        int GetSelectedIndex() {
            // The first item whose display text equals the current text wins. For example, with
            // items "A", "B", "B" and text "B", the result is 1. With text that matches no item,
            // the result is -1.
            for (int i = 0; i < modelItems.Count; i++) {
                if (GetText() == modelItems[i].DisplayText)
                    return i;
            }
            return -1;
        }
        public void RemoveItemAt(int index) {
            // The valid range is 0 through Count - 1. An index equal to Count throws here, before
            // any change is made.
            if (index < 0 || !(index < ModelListControlBase.Items.Count))
                CYMENEX.Office.Utils.Exceptions.ThrowArgumentException("index", index);
            PieceTable.ContentControlListRemoveItem(ModelListControlBase, index);
        }
        public void ClearItems() {
            PieceTable.ContentControlListClear(ModelListControlBase);
        }
        public ContentControlListItem GetItem(int index) {
            if (index < 0 || !(index < ModelListControlBase.Items.Count))
                CYMENEX.Office.Utils.Exceptions.ThrowArgumentException("index", index);
            // A new wrapper is created on each call.
            return new NativeContentControlListItem(modelItems[index]);
        }
        public int GetItemCount() {
            return modelItems.Count;
        }
        public string GetText() {
            // Only the single run right after the control's start run is read. Text that spans
            // further runs is not included.
            return PieceTable.Runs[ModelControlBase.StartRunIndex + 1].GetText();
        }
    }
    public class NativeContentControlComboBox : NativeContentControlListBase, ContentControlComboBox {
        internal NativeContentControlComboBox(NativeSubDocument document, CYMENEX.IxriVik.Model.ContentControlComboBox control) :
            base(document, control) {
        }
        public void SetText(string text) {
            // This replaces only the displayed text and leaves the items untouched. If the text
            // matches no display text afterwards, SelectedItemIndex reads -1.
            ModelListControlBase.ReplaceActiveString(text);
        }
        public override ContentControlType ControlType {
            get {
                return ContentControlType.ComboBox;
            }
        }
    }
    public class NativeContentControlDropDownList : NativeContentControlListBase, ContentControlDropDownList {
        internal NativeContentControlDropDownList(NativeSubDocument document, CYMENEX.IxriVik.Model.ContentControlDropDownList control) :
            base(document, control) {
        }
        public override ContentControlType ControlType {
            get {
                return ContentControlType.DropDownList;
            }
        }
    }
}
