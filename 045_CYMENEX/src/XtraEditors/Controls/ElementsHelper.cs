/*
 * Marks the special entries of a checked list box so they can be told apart from data items. A
 * "show all" entry keeps its check state in step with the combined state of the other enabled
 * items, and it can push its own state down to them. A "blanks" entry maps a view model's Blanks
 * flag, and its IsInverted setting, to and from a check state. Both entries are found by the type
 * of the item's Value, and lookups return the first match. The event args class adds the list box
 * and a list source row index to the item-enabled query.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using CYMENEX.Utils.Filtering.Internal;
using CYMENEX.XtraEditors.Repository;

namespace CYMENEX.XtraEditors.Controls
{
    internal sealed class ShowAllElement
    {
        /// <summary>
        /// Taken from control.Items in the constructor, and both ItemsCheckStyle and
        /// UpdateCheckStateItems read the sibling items through this reference.
        /// </summary>
        internal CheckedListBoxItemCollection items;
        private readonly CheckedListBoxControl control;
        private readonly string caption = string.Empty;

        /// <summary>
        /// Returns false for a null item, so callers can pass the result of FindItem straight in.
        /// </summary>
        internal static bool IsShowAllItem(CheckedListBoxItem? allItem)
            => allItem != null && allItem.Value is ShowAllElement;

        /// <summary>
        /// Returns null when the list has no show-all entry.
        /// </summary>
        internal static CheckedListBoxItem? FindItem(CheckedListBoxControl control)
            => control.Items.FirstOrDefault(item => item.Value is ShowAllElement);

        internal static CheckedListBoxItem? FindItem(CheckedListBoxItemCollection items)
            => items.FirstOrDefault(item => item.Value is ShowAllElement);

        internal static CheckedListBoxItem CreateItem(CheckedListBoxControl control, IBaseCollectionValueViewModel viewModel)
            => CreateItem(control, viewModel.SelectAllName);

        internal static CheckedListBoxItem CreateItem(CheckedListBoxControl control, RepositoryItemCheckedComboBoxEdit editor)
            => CreateItem(control, editor.SelectAllItemCaption)!;

        private static CheckedListBoxItem CreateItem(CheckedListBoxControl control, string caption)
            => new CheckedListBoxItem(new ShowAllElement(control, caption));

        /// <summary>
        /// Passes raiseChanged as false, so the state is recomputed without a change notification,
        /// unlike the instance method's default.
        /// </summary>
        internal static void UpdateCheckState(CheckedListBoxItem allItem)
            => (allItem.Value as ShowAllElement).UpdateCheckStateElement(allItem, false);

        private ShowAllElement(CheckedListBoxControl control, string caption)
        {
            items = control.Items;
            this.control = control;
            this.caption = caption;
        }

        public sealed override string ToString()
        {
            // A null or empty caption falls back to the localized show-all text, so the entry
            // always has text to return.
            if (caption is null or "")
            {
                return Localizer.Active.GetLocalizedString(StringId.FilterShowAll);
            }
            else
            {
                return caption;
            }
        }

        public void UpdateCheckStateElement(CheckedListBoxItem allItem, bool raiseChanged = true)
        {
            if (IsShowAllItem(allItem))
            {
                // Sets only the show-all item's own state, derived from its siblings, and does
                // nothing for any other item.
                allItem.SetCheckStateCore(ItemsCheckStyle(), raiseChanged);
            }
        }

        /// <summary>
        /// Copies the show-all item's current state to every other enabled item, so disabled items
        /// keep whatever state they had.
        /// </summary>
        public void UpdateCheckStateItems(CheckedListBoxItem allItem)
        {
            if (IsShowAllItem(allItem))
            {
                CheckState checkState = allItem.CheckState;
                // Items are set with raiseChanged false inside BeginUpdate/EndUpdate, then
                // UpdateItemsChanged reports the batch once.
                control.BeginUpdate();
                control.ResetCheckedIndices();
                for (int i = 0; i < items.Count; i++)
                {
                    if (items[i] != allItem && items[i].Enabled)
                    {
                        items[i].SetCheckStateCore(checkState, false);
                    }
                }
                items.UpdateItemsChanged();
                control.EndUpdate();
            }
        }

        /// <summary>
        /// Skips the show-all item and disabled items, then returns as soon as two states differ:
        /// with siblings Checked, Checked the result is Checked; with Checked, Unchecked it is
        /// Indeterminate at the second item.
        /// </summary>
        internal CheckState ItemsCheckStyle()
        {
            /*
                 nullable:
                 null      : нет элементов, будет возвращено CheckState.Unchecked,
                 значение  : общее состояние всех элементов,
                 при различающихся состояниях возвращается CheckState.Indeterminate
            */
            CheckState? isCheck = null;
            for (int i = 0; i < items.Count; i++)
            {
                CheckedListBoxItem item = items[i];
                if (!(item.Value is ShowAllElement) && item.Enabled)
                {
                    if (!isCheck.HasValue)
                    {
                        isCheck = item.CheckState;
                    }
                    else if (item.CheckState != isCheck.Value)
                    {
                        return CheckState.Indeterminate;
                    }
                }
            }
            return isCheck.GetValueOrDefault(CheckState.Unchecked);
        }
    }

    internal sealed class BlanksElement
    {
        internal static CheckedListBoxItem? FindItem(CheckedListBoxControl control)
            => control.Items.FirstOrDefault(item => item.Value is BlanksElement);

        /// <summary>
        /// The item starts checked whenever Blanks has any value, even false, and the view model is
        /// kept in Tag so SetBlanks(blanksItem) can find it later.
        /// </summary>
        internal static CheckedListBoxItem CreateItem(ICollectionValueViewModel viewModel)
            => CreateItem(viewModel.BlanksName, viewModel.Blanks.HasValue, viewModel);

        private static CheckedListBoxItem CreateItem(string caption, bool isChecked, object tag)
        {
            return new CheckedListBoxItem(new BlanksElement(caption), isChecked)
            {
                Tag = tag
            };
        }

        private readonly string caption = string.Empty;
        private BlanksElement(string caption)
        {
            this.caption = caption;
        }

        public sealed override string ToString()
        {
            if (caption is null or "")
            {
                return FilteringLocalizer.GetString(FilteringLocalizerStringId.GridFilterBlanks);
            }
            else
            {
                return caption;
            }
        }

        internal static void SetBlanks(CheckedListBoxItem blanksItem)
            => SetBlanks(blanksItem, blanksItem.Tag as ICollectionValueViewModel);

        internal static void SetBlanks(CheckedListBoxItem blanksItem, ICollectionValueViewModel viewModel)
        {
            // When inverted the state is flipped: Blanks true gives Unchecked, while false or null
            // gives Checked; when not inverted, only true gives Checked.
            if (viewModel.IsInverted)
            {
                blanksItem.CheckStateInternal = viewModel.Blanks.GetValueOrDefault() ? CheckState.Unchecked : CheckState.Checked;
            }
            else
            {
                blanksItem.CheckStateInternal = viewModel.Blanks.GetValueOrDefault() ? CheckState.Checked : CheckState.Unchecked;
            }
        }

        /// <summary>
        /// Returns null when there is no blanks item; otherwise only Checked counts as true, so
        /// Indeterminate reads as false.
        /// </summary>
        internal static bool? GetBlanks(CheckedListBoxItem blanksItem)
        {
            if (blanksItem == null)
            {
                return null;
            }
            else
            {
                return blanksItem.CheckState == CheckState.Checked;
            }
        }
    }


    public class GetCheckedComboBoxItemEnabledEventArgs : GetItemEnabledEventArgs
    {
        private readonly CheckedListBoxControl listBox;
        /// <summary>
        /// Stays 0 until SetListSourceRowIndex is called from within the assembly.
        /// </summary>
        private int listSourceRowIndex = 0;

        public GetCheckedComboBoxItemEnabledEventArgs(int index, bool enabled, CheckedListBoxControl listBox) : base(index, enabled) => this.listBox = listBox;

        public CheckedListBoxControl ListBox => this.listBox;

        public int ListSourceRowIndex => this.listSourceRowIndex;

        internal void SetListSourceRowIndex(int index) => this.listSourceRowIndex = index;
    }
}
