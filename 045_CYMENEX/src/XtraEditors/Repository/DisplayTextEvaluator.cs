/*
 * Builds the text for a checked-item editor and turns its checked items back into an edit value,
 * asking an owner for items, check state, descriptions, values and the separator. CalcDisplayText
 * branches on the owner's IsFlags. Flag values become enum member names joined by the separator.
 * Item lists are described through GetCheckedDescriptions, and that text is cached until
 * UpdateValues marks it stale. GetCheckedItems returns a list, a separator-joined string or an
 * enum value, depending on the owner's settings. Item-based paths gather checked items through
 * GetCheckItemsCollection, which sorts them when the owner also supplies an items comparer.
 */
namespace CYMENEX.XtraEditors.Repository
{
    using CYMENEX.Utils;
    using CYMENEX.Utils.Registrator;
    using CYMENEX.XtraEditors.ClonePatterns;
    using CYMENEX.XtraEditors.Controls;
    using CYMENEX.XtraEditors.DragDrop;
    using CYMENEX.XtraEditors.ListControls;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Security.Permissions;
    using System.Text;

    public class DisplayTextEvaluator
    {
        private readonly IDisplayTextEvaluatorOwner owner;
        private readonly IItemsComparerProvider itemsComparerProvider;
        /// <summary>
        /// When set, a checked show-all item found in a CheckedListBoxItemCollection stands for the
        /// whole selection, and the per-item scan is skipped.
        /// </summary>
        internal bool optimizeDisplayTextCalculation;
        /// <summary>
        /// The cached non-flags text is reused for any edit value until UpdateValues sets this flag
        /// again, so callers must call UpdateValues after the value or the items change.
        /// </summary>
        private bool isDisplayTextCalculationRequired = true;
        private string cachedDisplayText = string.Empty;

        public DisplayTextEvaluator(IDisplayTextEvaluatorOwner owner)
        {
            this.isDisplayTextCalculationRequired = true;
            this.cachedDisplayText = string.Empty;
            this.owner = owner;
            // Null when the owner does not implement IItemsComparerProvider; checked items then
            // keep the owner's order.
            this.itemsComparerProvider = owner as IItemsComparerProvider;
        }


        public void UpdateValues()
        {
            this.isDisplayTextCalculationRequired = true;
        }

        /// <summary>
        /// For non-flags owners, e.DisplayText is replaced only when the computed text is non-empty
        /// or the value is a non-empty collection; otherwise the incoming text is kept.
        /// </summary>
        public void CalcDisplayText(CYMENEX.XtraEditors.Controls.QueryDisplayTextEventArgs e)
        {
            if (this.owner.IsFlags)
            {
                e.DisplayText = this.GetFlagDisplayText(e.EditValue, e.DisplayText);
            }
            else
            {
                string displayText = this.cachedDisplayText;
                if (this.isDisplayTextCalculationRequired)
                {
                    // string.Format turns a null result into an empty string, so the cache never
                    // holds null.
                    displayText = string.Format("{0}", this.GetCheckedDescriptions(e.EditValue));
                    this.cachedDisplayText = displayText;
                    this.isDisplayTextCalculationRequired = false;
                }
                if (!this.IsEmptyValue(e.EditValue, displayText))
                {
                    e.DisplayText = displayText;
                }
            }
        }

        /// <summary>
        /// A non-empty collection counts as a value even when its text is empty, so an empty string
        /// still replaces the default text in that case.
        /// </summary>
        private bool IsEmptyValue(object editValue, string ret)
        {
            ICollection collection = editValue as ICollection;
            if ((collection != null) && (collection.Count > 0))
            {
                return false;
            }
            return string.IsNullOrEmpty(ret);
        }

        private string GetFlagDisplayText(object editValue, string displayText)
        {
            // Only text that is still the plain ToString of the value is rewritten. For example,
            // with flags A=1 and C=4, value 5 with text "5" becomes "A, C".
            if (!ListDataAdapter.IsNullValue(editValue) && (displayText == string.Format("{0}", editValue)))
            {
                displayText = this.GetFlagDisplayText(editValue, this.owner.HasNegativeFlagsElements);
                // Each member appends its separator and a space, so trimming two characters drops
                // the trailing pair: "A, C, " becomes "A, C".
                if (displayText.Length > 2)
                {
                    displayText = displayText.Substring(0, displayText.Length - 2);
                }
            }
            return displayText;
        }

        private string GetFormatItemDisplayText(object item)
        {
            return string.Format("{0}{1} ", EnumDisplayTextHelper.GetDisplayText(item), this.owner.SeparatorChar);
        }

        /// <summary>
        /// For a zero value, the full enum member list is scanned so that a zero-valued member can
        /// match; otherwise the owner's values are used.
        /// </summary>
        private Array GetItemValues(bool isEmpty)
        {
            if (!isEmpty)
            {
                return this.owner.GetValues();
            }
            return Enum.GetValues(this.owner.FlagsType);
        }

        private string GetFlagDisplayText(object editValue, bool hasNegativeFlags)
        {
            if (object.Equals(string.Empty, editValue))
            {
                // An empty string is replaced by a zero of the matching width, because Convert
                // throws on an empty string.
                editValue = hasNegativeFlags ? ((long)0L) : ((ulong)0L);
            }
            if (!hasNegativeFlags)
            {
                return this.GetFlagDisplayTextUInt64(editValue);
            }
            return this.GetFlagDisplayTextInt64(editValue);
        }

        private string GetFlagDisplayTextUInt64(object editValue)
        {
            string text = string.Empty;
            ulong value = Convert.ToUInt64(editValue);
            foreach (object item in this.GetItemValues(value == 0L))
            {
                ulong itemValue = Convert.ToUInt64(item);
                // A member matches when all its bits are set in the value, and a zero member
                // matches only a zero value. For example, value 6 matches 2 and 4 but not 3, since
                // 6 & 3 = 2.
                if (((itemValue > 0L) && ((value & itemValue) == itemValue)) || ((itemValue == 0L) && (value == 0L)))
                {
                    text = text + this.GetFormatItemDisplayText(item);
                }
            }
            return text;
        }

        private string GetFlagDisplayTextInt64(object editValue)
        {
            string text = string.Empty;
            long value = Convert.ToInt64(editValue);
            foreach (object item in this.GetItemValues(value == 0L))
            {
                long itemValue = Convert.ToInt64(item);
                // This is the same test in signed form, used when some members are negative,
                // because converting a negative value to ulong throws.
                if (((itemValue > 0L) && ((value & itemValue) == itemValue)) || ((itemValue == 0L) && (value == 0L)))
                {
                    text = text + this.GetFormatItemDisplayText(item);
                }
            }
            return text;
        }

        /// <summary>
        /// Lazy iterator: owner.GetItems runs only when enumeration starts, and check state is read
        /// item by item.
        /// </summary>
        private IEnumerable<object> GetCheckItemsCollectionCore(object editValue)
        {
            IEnumerable items = this.owner.GetItems(editValue);
            if (this.optimizeDisplayTextCalculation)
            {
                CheckedListBoxItemCollection serializableList = items as CheckedListBoxItemCollection;
                if ((serializableList != null) && (serializableList.Count > 0))
                {
                    CheckedListBoxItem checkedItem = ShowAllElement.FindItem(serializableList);
                    if ((checkedItem != null) && this.owner.IsItemChecked(editValue, checkedItem))
                    {
                        yield return checkedItem;
                        // Stopping here makes the show-all item appear alone instead of every item
                        // being listed.
                        yield break;
                    }
                }
            }
            foreach (object item in items)
            {
                if (this.owner.IsItemChecked(editValue, item))
                {
                    yield return item;
                }
            }
        }

        private IEnumerable GetCheckItemsCollection(object editValue)
        {
            // Sorting happens only when GetItemsComparer returns an IComparer<object>; any other
            // comparer leaves the order unchanged.
            IComparer<object> comparer = this.itemsComparerProvider?.GetItemsComparer() as IComparer<object>;
            IEnumerable<object> source = this.GetCheckItemsCollectionCore(editValue);
            if (comparer != null)
            {
                source = source.OrderBy((o) => o, comparer);
            }
            return source;
        }

        /// <summary>
        /// Joins descriptions as "a, b", and a null description adds only a separator. If every
        /// description is empty, the result is empty even when items are checked. Flags owners get
        /// the combined enum value instead.
        /// </summary>
        protected virtual object GetCheckedDescriptions(object editValue)
        {
            if (!this.owner.IsFlags)
            {
                StringBuilder result = new StringBuilder();
                bool isEmpty = true;
                foreach (object checkedItem in this.GetCheckItemsCollection(editValue))
                {
                    string itemDescription = this.owner.GetItemDescription(checkedItem);
                    result.Append(itemDescription ?? string.Empty);
                    result.Append(this.owner.SeparatorChar);
                    result.Append(' ');
                    if (isEmpty && !string.IsNullOrEmpty(itemDescription))
                    {
                        isEmpty = false;
                    }
                }
                // Removes the trailing separator and space, so "x, " yields "x".
                if (isEmpty || (result.Length <= 2))
                {
                    return string.Empty;
                }
                return result.ToString(0, result.Length - 2);
            }
            return this.GetCheckedItems(editValue);
        }

        /// <summary>
        /// In List mode the result is a list of item values; other non-flags modes give a joined
        /// string, and flags owners get a value of FlagsType.
        /// </summary>
        public object GetCheckedItems(object editValue)
        {
            if (!this.owner.IsFlags)
            {
                if (this.owner.EditValueType == EditValueTypeCollection.List)
                {
                    return this.GetListValue(editValue);
                }
                return this.GetStringValue(editValue);
            }
            return this.GetEnumValue(editValue);
        }

        protected virtual object GetEnumValue(object editValue)
        {
            return Enum.ToObject(this.owner.FlagsType, this.GetCheckedFlagItems(editValue));
        }

        protected virtual object GetStringValue(object editValue)
        {
            StringBuilder result = new StringBuilder();
            foreach (object checkedItem in this.GetCheckItemsCollection(editValue))
            {
                object itemValue = this.owner.GetItemValue(checkedItem);
                // A null item value adds only the separator, so the result can contain an empty
                // entry, such as "a, , b".
                result.Append((itemValue != null) ? itemValue.ToString() : null);
                result.Append(this.owner.SeparatorChar);
                result.Append(' ');
            }
            if (result.Length <= 2)
            {
                return string.Empty;
            }
            return result.ToString(0, result.Length - 2);
        }

        /// <summary>
        /// Both null and DBNull count as null.
        /// </summary>
        protected internal static bool IsNullValue(object editValue)
        {
            if (editValue != null)
            {
                return editValue is DBNull;
            }
            return true;
        }

        protected virtual object GetListValue(object editValue)
        {
            IList<object> values = this.CreateList();
            foreach (object checkedItem in this.GetCheckItemsCollection(editValue))
            {
                values.Add(this.owner.GetItemValue(checkedItem));
            }
            return values;
        }

        /// <summary>
        /// Overriding this changes the IList type that GetListValue returns for List-mode edit
        /// values.
        /// </summary>
        protected virtual IList<object> CreateList()
        {
            return new List<object>();
        }

        /// <summary>
        /// Signed accumulation is used when negative members exist; GetEnumValue passes the result
        /// to Enum.ToObject.
        /// </summary>
        private object GetCheckedFlagItems(object editValue)
        {
            if (this.owner.HasNegativeFlagsElements)
            {
                return this.GetCheckedFlagItemsInt64(editValue);
            }
            return this.GetCheckedFlagItemsUInt64(editValue);
        }

        private ulong GetCheckedFlagItemsUInt64(object editValue)
        {
            ulong value = 0L;
            foreach (object checkedItem in this.GetCheckItemsCollection(editValue))
            {
                // OR-ing merges the checked members, so checked values 1 and 4 give 5.
                value |= Convert.ToUInt64(this.owner.GetItemValue(checkedItem));
            }
            return value;
        }

        private long GetCheckedFlagItemsInt64(object editValue)
        {
            long value = 0L;
            foreach (object checkedItem in this.GetCheckItemsCollection(editValue))
            {
                value |= Convert.ToInt64(this.owner.GetItemValue(checkedItem));
            }
            return value;
        }
    }
}
