/*
 * Records undoable edits to content controls in a piece table: adding, inserting and removing
 * controls in PieceTable.ContentControlList, and changing single settings such as alias, tag,
 * colour, checkbox styles, list items and date options. The structural items keep the Parent links
 * of the flat control list consistent. A new control is placed after the children it encloses, and
 * removing a control hands those children back to the enclosing control. The property items hold
 * their target control, change one value in RedoCore and put it back in UndoCore, then share the
 * base ApplyChanges call over the control's run range so the model refreshes that span. Many items
 * read the value to restore inside RedoCore, so their UndoCore expects a RedoCore to have run
 * first.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Model.History
{
    #region RichEditContentControlHistoryItem (abstract class)
    /// <summary>
    /// Base for items that link a control into the nesting tree. It keeps the child indices found
    /// by SetAsParentForAllChildren so that RemoveParentFromAllChildren can reverse exactly that
    /// reparenting later.
    /// </summary>
    public abstract class RichEditContentControlHistoryItem : RichEditHistoryItem
    {
        #region Fields
        /// <summary>
        /// Indices into ContentControlList of the controls found inside the last control passed to
        /// SetAsParentForAllChildren; null until that method first runs.
        /// </summary>
        int[] childContentControlIndices;
        #endregion

        protected RichEditContentControlHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        {
        }

        public int[] ChildContentControlIndices { get { return childContentControlIndices; } }

        /// <summary>
        /// Only children whose Parent equals the new control's Parent, that is its former siblings,
        /// move under it; deeper ones keep their nearer parent. For example, if controls at 2 and 3
        /// lie inside the new control and 3 already has 2 as its parent, only 2 is reparented. This
        /// must run after control.Parent is set, because that value decides which controls count as
        /// siblings.
        /// </summary>
        protected internal void SetAsParentForAllChildren(ContentControlBase control)
        {
            List<ContentControlBase> list = PieceTable.ContentControlList;
            // The result is stored even when empty, so a later RemoveParentFromAllChildren sees an
            // empty array rather than null.
            childContentControlIndices = PieceTable.GetChildContentControlIndexes(control);
            if (childContentControlIndices.Length == 0)
                return;
            foreach (int index in childContentControlIndices)
            {
                if (ReferenceEquals(list[index].Parent, control.Parent))
                    list[index].Parent = control;
            }
        }

        /// <summary>
        /// Reverses SetAsParentForAllChildren using the stored indices: each listed control still
        /// pointing at removedControl goes back to removedControl's own Parent. The method returns
        /// at once if no indices were ever recorded. In AddContentControlHistoryItemBase the
        /// indices stay valid after the control leaves the list, because the control sits after all
        /// of its children and removing it shifts none of them.
        /// </summary>
        protected internal void RemoveParentFromAllChildren(ContentControlBase removedControl)
        {
            if (childContentControlIndices == null)
                return;
            List<ContentControlBase> list = PieceTable.ContentControlList;
            foreach (int index in childContentControlIndices)
            {
                if (ReferenceEquals(list[index].Parent, removedControl))
                    list[index].Parent = removedControl.Parent;
            }
        }
    }
    #endregion
    #region AddContentControlHistoryItemBase
    /// <summary>
    /// Adds a control over a given run range. RedoCore stamps the range on the control, finds its
    /// parent and list position, adopts the controls it encloses and inserts it. UndoCore removes
    /// it again from the position recorded by the last RedoCore.
    /// </summary>
    public class AddContentControlHistoryItemBase : RichEditContentControlHistoryItem
    {
        #region Fields
        /// <summary>
        /// Run range written onto the control at every RedoCore; derived classes can change it
        /// through StartRunIndex and EndRunIndex.
        /// </summary>
        RunIndex startRunIndex;
        RunIndex endRunIndex;
        /// <summary>
        /// List position used by the last RedoCore. UndoCore reads it, so it needs a RedoCore
        /// first.
        /// </summary>
        int insertedContentControlIndex = -1;
        readonly ContentControlBase control;
        #endregion

        public AddContentControlHistoryItemBase(PieceTable pieceTable, ContentControlBase control, RunIndex startRunIndex, RunIndex endRunIndex)
            : base(pieceTable)
        {
            this.control = control;
            this.startRunIndex = startRunIndex;
            this.endRunIndex = endRunIndex;
        }

        #region Properties
        protected RunIndex StartRunIndex { get { return startRunIndex; } set { startRunIndex = value; } }
        protected RunIndex EndRunIndex { get { return endRunIndex; } set { endRunIndex = value; } }
        protected ContentControlBase Control { get { return control; } }
        #endregion

        protected override void RedoCore()
        {
            // The range is written back on every redo, so the search below always uses the range
            // this item holds.
            control.StartRunIndex = startRunIndex;
            control.EndRunIndex = endRunIndex;
            // A non-negative result is used as the index of an existing control, which becomes the
            // parent. A negative result is the bitwise complement of the insertion position.
            insertedContentControlIndex = PieceTable.GetInsertIndex(control);
            List<ContentControlBase> list = PieceTable.ContentControlList;
            if (insertedContentControlIndex >= 0)
                control.Parent = list[insertedContentControlIndex];
            else
            {
                // Recover the insertion position; for example, -4 becomes 3.
                insertedContentControlIndex = ~insertedContentControlIndex;
                // When the position is at or past the end of the list, Parent is left as it was.
                if (insertedContentControlIndex < list.Count)
                {
                    ContentControlBase listControl = list[insertedContentControlIndex];
                    // Walk up from the control now at the insertion position until one strictly
                    // encloses the new range, starting before it and ending after it. If none
                    // does, the loop ends on null and the control gets no parent. For example,
                    // with a new range of 5..8 a control over 4..9 qualifies, but one over 5..9
                    // does not, because its start is not smaller.
                    while (listControl != null)
                    {
                        if (listControl.StartRunIndex < control.StartRunIndex && listControl.EndRunIndex > control.EndRunIndex)
                            break;
                        listControl = listControl.Parent;
                    }
                    control.Parent = listControl;
                }
            }
            // Runs after Parent is chosen, because it compares each child's Parent with
            // control.Parent.
            SetAsParentForAllChildren(control);
            // A control with children goes straight after the last of them, which keeps children
            // ahead of their parent in the list; for example, child indices {2,3} give position 4.
            // The indices were taken before the insert, and inserting after them shifts none of
            // them.
            if (ChildContentControlIndices.Length > 0)
                insertedContentControlIndex = ChildContentControlIndices[ChildContentControlIndices.Length - 1] + 1;
            control.Index = insertedContentControlIndex;
            list.Insert(insertedContentControlIndex, control);
            // Refresh the model over the control's own run range, then report the new list index.
            DocumentModel.ApplyChanges(PieceTable, DocumentModelChangeType.ContentControls, control.StartRunIndex, control.EndRunIndex);
            DocumentModelStructureChangedNotifier.NotifyContentControlInserted(PieceTable, PieceTable, control.Index);
        }

        /// <summary>
        /// Must follow a RedoCore: it removes the entry at the recorded position and gives that
        /// entry's children back to its parent. Here ApplyChanges is called with a zero run range,
        /// not with the control's range as in RedoCore.
        /// </summary>
        protected override void UndoCore()
        {
            List<ContentControlBase> list = PieceTable.ContentControlList;
            ContentControlBase deletedContentControl = list[insertedContentControlIndex];
            list.RemoveAt(insertedContentControlIndex);
            RemoveParentFromAllChildren(deletedContentControl);
            DocumentModel.ApplyChanges(PieceTable, DocumentModelChangeType.ContentControls, RunIndex.Zero, RunIndex.Zero);
            DocumentModelStructureChangedNotifier.NotifyContentControlRemoved(PieceTable, PieceTable, insertedContentControlIndex);
        }
    }
    #endregion
    #region RemoveContentControlHistoryItem
    /// <summary>
    /// Removes the control at RemovedContentControlIndex, which the caller must set before
    /// RedoCore. The removed control and the children it released are kept so that UndoCore can
    /// restore both.
    /// </summary>
    public class RemoveContentControlHistoryItem : RichEditHistoryItem
    {
        ContentControlBase deletedContentControl;
        /// <summary>
        /// Controls whose Parent was the removed control; rebuilt on every RedoCore and reused by
        /// UndoCore.
        /// </summary>
        List<ContentControlBase> childContentControls;
        int removedContentControlIndex = -1;

        public RemoveContentControlHistoryItem(PieceTable pieceTable)
            : base(pieceTable)
        {
        }

        #region Properties
        public int RemovedContentControlIndex { get { return removedContentControlIndex; } set { removedContentControlIndex = value; } }
        protected ContentControlBase DeletedContentControl { get { return deletedContentControl; } }
        #endregion

        protected override void RedoCore()
        {
            List<ContentControlBase> list = PieceTable.ContentControlList;
            deletedContentControl = list[removedContentControlIndex];
            list.RemoveAt(removedContentControlIndex);
            childContentControls = new List<ContentControlBase>();
            // Only lower indices are scanned, because children are placed ahead of their parent in
            // the list. Each child found is handed to the removed control's Parent, which may be
            // null.
            for (int i = removedContentControlIndex - 1; i >= 0; i--)
            {
                ContentControlBase control = list[i];
                if (!ReferenceEquals(control.Parent, deletedContentControl)) continue;
                childContentControls.Add(control);
                control.Parent = deletedContentControl.Parent;
            }
            DocumentModel.ApplyChanges(PieceTable, DocumentModelChangeType.ContentControls, RunIndex.Zero, RunIndex.Zero);
            DocumentModelStructureChangedNotifier.NotifyContentControlRemoved(PieceTable, PieceTable, removedContentControlIndex);
        }

        protected override void UndoCore()
        {
            // Reinsert the control at its old index, then point the recorded direct children back
            // at it; controls that were not changed by RedoCore are left alone.
            PieceTable.ContentControlList.Insert(removedContentControlIndex, deletedContentControl);
            int count = childContentControls.Count;
            for (int i = 0; i < count; i++)
                childContentControls[i].Parent = deletedContentControl;
            DocumentModel.ApplyChanges(PieceTable, DocumentModelChangeType.ContentControls, deletedContentControl.StartRunIndex, deletedContentControl.EndRunIndex);
            DocumentModelStructureChangedNotifier.NotifyContentControlInserted(PieceTable, PieceTable, removedContentControlIndex);
        }
    }
    #endregion
    #region InsertContentControlHistoryItem 
    /// <summary>
    /// Inserts a control prepared by the caller at an index set by the caller.
    /// InsertedContentControl and InsertedContentControlIndex must both be set before RedoCore or
    /// ExecuteCore runs.
    /// </summary>
    public class InsertContentControlHistoryItem : RichEditContentControlHistoryItem
    {
        #region Fields
        ContentControlBase insertedContentControl;
        int insertedContentControlIndex = -1;
        #endregion

        public InsertContentControlHistoryItem(PieceTable pieceTable) : base(pieceTable)
        {
        }
        #region Properties
        public int InsertedContentControlIndex { get { return insertedContentControlIndex; } set { insertedContentControlIndex = value; } }
        public ContentControlBase InsertedContentControl { get { return insertedContentControl; } set { insertedContentControl = value; } }
        #endregion

        /// <summary>
        /// Only inserts and notifies; Parent links are not touched here.
        /// </summary>
        protected override void ExecuteCore()
        {
            PieceTable.ContentControlList.Insert(insertedContentControlIndex, insertedContentControl);
            DocumentModelStructureChangedNotifier.NotifyContentControlInserted(PieceTable, PieceTable, insertedContentControlIndex);
        }

        protected override void RedoCore()
        {
            // The control found for the new control's start run becomes its parent.
            int controlIndex = PieceTable.FindContentControlIndexByRunIndex(insertedContentControl.StartRunIndex);
            ContentControlBase control = null;
            // A negative result is treated like "not found", so no parent is chosen here.
            if (controlIndex >= 0)
                control = PieceTable.ContentControlList[controlIndex];
            insertedContentControl.Parent = control;
            SetAsParentForAllChildren(insertedContentControl);
            // The linking is finished before base.Execute is called; this item itself makes no
            // ApplyChanges call.
            base.Execute();
        }

        protected override void UndoCore()
        {
            // Parent is cleared after RemoveParentFromAllChildren has handed the children back to
            // it.
            PieceTable.ContentControlList.RemoveAt(insertedContentControlIndex);
            RemoveParentFromAllChildren(insertedContentControl);
            insertedContentControl.Parent = null;
            DocumentModelStructureChangedNotifier.NotifyContentControlRemoved(PieceTable, PieceTable, insertedContentControlIndex);
        }
    }
    #endregion
    #region ContentControlPropertyHistoryItemBase (abstract class)
    /// <summary>
    /// Base for items that change one setting of a control. RedoCore and UndoCore both only call
    /// ApplyChanges over the control's current run range. Subclasses call base.RedoCore from their
    /// UndoCore as well; since the two bodies are identical, the effect is the same.
    /// </summary>
    public abstract class ContentControlPropertyHistoryItemBase : RichEditHistoryItem
    {
        readonly ContentControlBase control;
        protected ContentControlPropertyHistoryItemBase(PieceTable pieceTable, ContentControlBase control)
            : base(pieceTable)
        {
            this.control = control;
        }

        protected ContentControlBase Control { get { return control; } }

        protected override void RedoCore()
        {
            DocumentModel.ApplyChanges(PieceTable, DocumentModelChangeType.ContentControls, Control.StartRunIndex, Control.EndRunIndex);
        }

        protected override void UndoCore()
        {
            DocumentModel.ApplyChanges(PieceTable, DocumentModelChangeType.ContentControls, Control.StartRunIndex, Control.EndRunIndex);
        }
    }
    #endregion
    #region SetTitleContentControlHistoryItem
    public class SetTitleContentControlHistoryItem : ContentControlPropertyHistoryItemBase
    {
        /// <summary>
        /// Alias value read by the last RedoCore and written back by UndoCore, so an undo needs a
        /// redo before it.
        /// </summary>
        string previousTitle;
        readonly string newTitle;
        public SetTitleContentControlHistoryItem(PieceTable pieceTable, ContentControlBase control, string newTitle)
            : base(pieceTable, control)
        {
            this.newTitle = newTitle;
        }

        protected override void RedoCore()
        {
            // The title is stored in Alias. The old value is read on every redo, so redo after
            // undo applies newTitle again, and the next undo restores the same previous value.
            previousTitle = Control.Alias;
            Control.Alias = newTitle;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            Control.Alias = previousTitle;
            base.RedoCore();
        }
    }
    #endregion
    #region SetTagContentControlHistoryItem
    public class SetTagContentControlHistoryItem : ContentControlPropertyHistoryItemBase
    {
        public SetTagContentControlHistoryItem(PieceTable pieceTable, ContentControlBase control, string newTag) : base(pieceTable, control)
        {
            this.newTag = newTag;
        }
        /// <summary>
        /// Tag read by the last RedoCore and restored by UndoCore.
        /// </summary>
        string previousTag;
        readonly string newTag;

        protected override void RedoCore()
        {
            previousTag = Control.Tag;
            Control.Tag = newTag;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            Control.Tag = previousTag;
            base.RedoCore();
        }
    }
    #endregion
    #region ToggleLockedContentControlHistoryItem
    /// <summary>
    /// Flips ControlCantBeDeleted. Redo and undo run the same flip, so the state is correct only
    /// while the two calls alternate, starting from the state the control had when the item was
    /// created.
    /// </summary>
    public class ToggleLockedContentControlHistoryItem : ContentControlPropertyHistoryItemBase
    {
        public ToggleLockedContentControlHistoryItem(PieceTable pieceTable, ContentControlBase control) : base(pieceTable, control) { }

        protected override void RedoCore()
        {
            Control.ControlCantBeDeleted = !Control.ControlCantBeDeleted;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            Control.ControlCantBeDeleted = !Control.ControlCantBeDeleted;
            base.RedoCore();
        }
    }
    #endregion
    #region ToggleContentIsReadonlyContentControlHistoryItem
    /// <summary>
    /// Same self-inverse flip as the locked item, applied to ContentIsReadonly.
    /// </summary>
    public class ToggleContentIsReadonlyContentControlHistoryItem : ContentControlPropertyHistoryItemBase
    {
        public ToggleContentIsReadonlyContentControlHistoryItem(PieceTable pieceTable, ContentControlBase control) : base(pieceTable, control) { }

        protected override void RedoCore()
        {
            Control.ContentIsReadonly = !Control.ContentIsReadonly;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            Control.ContentIsReadonly = !Control.ContentIsReadonly;
            base.RedoCore();
        }
    }
    #endregion
    #region ToggleTemporaryContentControlHistoryItem
    /// <summary>
    /// Same self-inverse flip, applied to IsTemporary.
    /// </summary>
    public class ToggleTemporaryContentControlHistoryItem : ContentControlPropertyHistoryItemBase
    {
        public ToggleTemporaryContentControlHistoryItem(PieceTable pieceTable, ContentControlBase control) : base(pieceTable, control) { }

        protected override void RedoCore()
        {
            Control.IsTemporary = !Control.IsTemporary;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            Control.IsTemporary = !Control.IsTemporary;
            base.RedoCore();
        }
    }
    #endregion
    #region SetColorContentControlHistoryItem
    public class SetColorContentControlHistoryItem : ContentControlPropertyHistoryItemBase
    {
        public SetColorContentControlHistoryItem(PieceTable pieceTable, ContentControlBase control, System.Drawing.Color newColor) : base(pieceTable, control)
        {
            this.newColor = newColor;
        }

        /// <summary>
        /// Colour read by the last RedoCore; it holds the default Color value until the first redo.
        /// </summary>
        System.Drawing.Color previousColor;
        readonly System.Drawing.Color newColor;

        protected override void RedoCore()
        {
            previousColor = Control.Color;
            Control.Color = newColor;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            Control.Color = previousColor;
            base.RedoCore();
        }
    }
    #endregion
    #region SetAppearanceTypeContentControlHistoryItem
    public class SetAppearanceTypeContentControlHistoryItem : ContentControlPropertyHistoryItemBase
    {
        /// <summary>
        /// AppearanceType read by the last RedoCore and written back by UndoCore.
        /// </summary>
        ContentControlAppearanceType appearancePrevious;
        readonly ContentControlAppearanceType appearanceNew;
        public SetAppearanceTypeContentControlHistoryItem(PieceTable pieceTable, ContentControlBase control, ContentControlAppearanceType appearance)
            : base(pieceTable, control)
        {
            appearanceNew = appearance;
        }

        protected override void RedoCore()
        {
            appearancePrevious = Control.AppearanceType;
            Control.AppearanceType = appearanceNew;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            Control.AppearanceType = appearancePrevious;
            base.RedoCore();
        }
    }
    #endregion
    #region ToggleMultilineContentControlHistoryItem
    public class ToggleMultilineContentControlHistoryItem : ContentControlPropertyHistoryItemBase
    {
        public ToggleMultilineContentControlHistoryItem(PieceTable pieceTable, ContentControlPlainText control) : base(pieceTable, control) { }

        protected override void RedoCore()
        {
            // The constructor only accepts ContentControlPlainText, so this cast matches the
            // stored control.
            ContentControlPlainText control = (ContentControlPlainText)Control;
            control.IsMultiline = !control.IsMultiline;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            ContentControlPlainText control = (ContentControlPlainText)Control;
            control.IsMultiline = !control.IsMultiline;
            base.RedoCore();
        }
    }
    #endregion

    #region ToggleCheckboxControlStateHistoryItem
    /// <summary>
    /// The constructor takes only ContentControlCheckbox, which is the type ToggleCheckBox casts
    /// to.
    /// </summary>
    public class ToggleCheckboxControlStateHistoryItem : ContentControlPropertyHistoryItemBase
    {
        public ToggleCheckboxControlStateHistoryItem(PieceTable pieceTable, ContentControlCheckbox control) : base(pieceTable, control) { }

        protected override void RedoCore()
        {
            ToggleCheckBox();
        }

        protected override void UndoCore()
        {
            ToggleCheckBox();
        }

        /// <summary>
        /// Shared by redo and undo: it flips Checked, then refreshes the control's run range
        /// through the base.
        /// </summary>
        void ToggleCheckBox()
        {
            ContentControlCheckbox control = (ContentControlCheckbox)Control;
            control.Checked = !control.Checked;
            base.RedoCore();
        }
    }
    #endregion
    #region SetCheckboxControlStyleCharHistoryItem
    public class SetCheckboxControlStyleCharHistoryItem : ContentControlPropertyHistoryItemBase
    {
        /// <summary>
        /// The style object passed in is changed directly; the control argument only supplies the
        /// run range for ApplyChanges.
        /// </summary>
        readonly char charNew;
        public SetCheckboxControlStyleCharHistoryItem(PieceTable pieceTable, ContentControlCheckbox control, CheckBoxStateStyle style, char newCharacter)
            : base(pieceTable, control)
        {
            this.charNew = newCharacter;
            this.style = style;
            // Also read here, but RedoCore overwrites it with the value current at each redo.
            this.charPrevious = style.Character;
        }
        char charPrevious;
        readonly CheckBoxStateStyle style;

        protected override void RedoCore()
        {
            charPrevious = style.Character;
            style.Character = charNew;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            style.Character = charPrevious;
            base.RedoCore();
        }
    }
    #endregion
    #region SetCheckboxControlStyleFontNameHistoryItem
    public class SetCheckboxControlStyleFontNameHistoryItem : ContentControlPropertyHistoryItemBase
    {
        readonly string fontNameNew;
        public SetCheckboxControlStyleFontNameHistoryItem(PieceTable pieceTable, ContentControlCheckbox control, CheckBoxStateStyle style, string fontName)
            : base(pieceTable, control)
        {
            fontNameNew = fontName;
            this.style = style;
            // As with the checkbox character, this early read is replaced on every RedoCore.
            fontNamePrevious = style.FontName;
        }
        string fontNamePrevious;
        readonly CheckBoxStateStyle style;

        protected override void RedoCore()
        {
            fontNamePrevious = style.FontName;
            style.FontName = fontNameNew;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            style.FontName = fontNamePrevious;
            base.RedoCore();
        }
    }
    #endregion
    #region SetListItemValueHistoryItem
    public class SetListItemValueHistoryItem : ContentControlPropertyHistoryItemBase
    {
        string valuePrevious;
        readonly string valueNew;
        /// <summary>
        /// The list item is edited in place; the control only supplies the range that gets
        /// refreshed.
        /// </summary>
        readonly ContentControlListItem listItem;

        public SetListItemValueHistoryItem(PieceTable pieceTable, ListContentControl control, ContentControlListItem listItem, string value) : base(pieceTable, control)
        {
            valueNew = value;
            this.listItem = listItem;
        }

        protected override void RedoCore()
        {
            valuePrevious = listItem.Value;
            listItem.Value = valueNew;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            listItem.Value = valuePrevious;
            base.RedoCore();
        }

    }
    #endregion
    #region MoveContentControlListItemHistoryItem
    public class MoveContentControlListItemHistoryItem : ContentControlPropertyHistoryItemBase
    {
        readonly List<ContentControlListItem> listItems;
        readonly int currentItemIndex;
        readonly int indexToInsert;
        /// <summary>
        /// Moves listItem count places up or down. For example, with items A,B,C,D, moving B (index
        /// 1) down by 2 gives indexToInsert 3. The check rejects a count of zero or less and any
        /// target outside 0..Count-1, and throws an ArgumentException naming count.
        /// </summary>
        public MoveContentControlListItemHistoryItem(PieceTable pieceTable, ListContentControl control, ContentControlListItem listItem, bool moveUp, int count)
            : base(pieceTable, control)
        {
            listItems = listItem.List.Items;
            currentItemIndex = control.GetIndexByListItem(listItem);
            indexToInsert = moveUp ? currentItemIndex - count : currentItemIndex + count;
            if (!(count > 0 && indexToInsert >= 0 && indexToInsert < listItems.Count))
                CYMENEX.Office.Utils.Exceptions.ThrowArgumentException("count", count);
        }

        protected override void RedoCore()
        {
            SwapItems(currentItemIndex, indexToInsert);
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            SwapItems(indexToInsert, currentItemIndex);
            base.RedoCore();
        }

        /// <summary>
        /// Moves rather than swaps: it removes at the first index and inserts at the second. With
        /// A,B,C,D and (1,3) the list becomes A,C,D,B; undo calls it with (3,1) and gets back
        /// A,B,C,D. Inserting at the old last index is valid because the removal shortened the list
        /// by one.
        /// </summary>
        void SwapItems(int currentItemIndex, int indexToInsert)
        {
            ContentControlListItem tempControl = listItems[currentItemIndex];
            listItems.RemoveAt(currentItemIndex);
            listItems.Insert(indexToInsert, tempControl);
        }
    }
    #endregion

    #region SetListItemDisplayTextHistoryItem
    public class SetListItemDisplayTextHistoryItem : ContentControlPropertyHistoryItemBase
    {
        /// <summary>
        /// DisplayText read by the last RedoCore and restored by UndoCore.
        /// </summary>
        string displayTextPrevious;
        readonly string displayTextNew;
        readonly ContentControlListItem listItem;

        public SetListItemDisplayTextHistoryItem(PieceTable pieceTable, ListContentControl control, ContentControlListItem listItem, string displayText) : base(pieceTable, control)
        {
            displayTextNew = displayText;
            this.listItem = listItem;
        }

        protected override void RedoCore()
        {
            displayTextPrevious = listItem.DisplayText;
            listItem.DisplayText = displayTextNew;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            listItem.DisplayText = displayTextPrevious;
            base.RedoCore();
        }

    }
    #endregion
    #region SetListControlSelectedIndexHistoryItem
    public class SetListControlSelectedIndexHistoryItem : ContentControlPropertyHistoryItemBase
    {
        /// <summary>
        /// The previous index is taken in the constructor, not in RedoCore, so undo restores the
        /// selection that existed when the item was created.
        /// </summary>
        readonly int indexPrevious;
        readonly int indexNew;
        public SetListControlSelectedIndexHistoryItem(PieceTable pieceTable, ListContentControl control, int index)
            : base(pieceTable, control)
        {
            indexNew = index;
            indexPrevious = ListControl.SelectedIndex;
        }

        ListContentControl ListControl { get { return (ListContentControl)Control; } }

        protected override void RedoCore()
        {
            ListControl.SelectedIndex = indexNew;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            ListControl.SelectedIndex = indexPrevious;
            base.RedoCore();
        }
    }
    #endregion
    #region ListControlAddItemHistoryItem
    public class ListControlAddItemHistoryItem : ContentControlPropertyHistoryItemBase
    {
        readonly ContentControlListItem listItemNew;
        public ListControlAddItemHistoryItem(PieceTable pieceTable, ListContentControl control, ContentControlListItem listItem)
            : base(pieceTable, control)
        {
            listItemNew = listItem;
        }

        /// <summary>
        /// Appends the item at the end of Items; UndoCore removes that same item object.
        /// </summary>
        protected override void RedoCore()
        {
            ((ListContentControl)Control).Items.Add(listItemNew);
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            ((ListContentControl)Control).Items.Remove(listItemNew);
            base.RedoCore();
        }
    }
    #endregion
    #region ListControlRemoveItemHistoryItem
    public class ListControlRemoveItemHistoryItem : ContentControlPropertyHistoryItemBase
    {
        ContentControlListItem listItemPrevious;
        readonly ListContentControl listControl;
        readonly int index;
        /// <summary>
        /// Whether the removed position was the selected one when the item was created; UndoCore
        /// uses it to reselect the item.
        /// </summary>
        readonly bool isRestoreSelectedIndex;

        public ListControlRemoveItemHistoryItem(PieceTable pieceTable, ListContentControl control, int index) : base(pieceTable, control)
        {
            this.index = index;
            isRestoreSelectedIndex = this.index == control.SelectedIndex;
            listControl = (ListContentControl)Control;
        }

        protected override void RedoCore()
        {
            listItemPrevious = listControl.Items[index];
            listControl.Items.RemoveAt(index);
            // Keeps SelectedIndex pointing at the same item. Removing the selected item clears the
            // selection, and a selection after it shifts down; for example, selected 4 with index
            // 2 removed becomes 3.
            if (listControl.SelectedIndex == index)
                listControl.SelectedIndex = -1;
            else if (listControl.SelectedIndex > index)
                listControl.SelectedIndex--;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            listControl.Items.Insert(index, listItemPrevious);
            // Mirror of RedoCore: the item is reselected if it had been selected, otherwise a
            // selection at or after the index shifts up, for example from 3 back to 4. A selection
            // of -1 stays -1, because it is below any valid index.
            if (isRestoreSelectedIndex)
                listControl.SelectedIndex = index;
            else if (listControl.SelectedIndex >= index)
                listControl.SelectedIndex++;
            base.RedoCore();
        }
    }
    #endregion
    #region ListControlClearHistoryItem
    public class ListControlClearHistoryItem : ContentControlPropertyHistoryItemBase
    {
        /// <summary>
        /// Snapshot of the items taken at construction, not at redo time.
        /// </summary>
        readonly List<ContentControlListItem> items;
        int previousIndex;
        readonly ListContentControl control;
        public ListControlClearHistoryItem(PieceTable pieceTable, ListContentControl control) : base(pieceTable, control)
        {
            this.control = control;
            items = new List<ContentControlListItem>();
            items.AddRange(control.Items);
        }
        protected override void RedoCore()
        {
            // The selection is saved before clearing, because the clear is followed by setting
            // SelectedIndex to -1.
            previousIndex = control.SelectedIndex;
            control.Items.Clear();
            control.SelectedIndex = -1;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            // Appends the snapshot to Items, which RedoCore left empty, then restores the
            // selection saved by that RedoCore.
            control.Items.AddRange(items);
            control.SelectedIndex = previousIndex;
            base.RedoCore();
        }
    }
    #endregion

    #region SetDateControlDateHistoryItem
    public class SetDateControlDateHistoryItem : ContentControlPropertyHistoryItemBase
    {
        public SetDateControlDateHistoryItem(PieceTable pieceTable, ContentControlDate control, DateTime? date)
            : base(pieceTable, control)
        {
            dateNew = date;
        }
        /// <summary>
        /// Nullable, so an unset date is stored and restored like any other value.
        /// </summary>
        DateTime? datePrevious;
        readonly DateTime? dateNew;

        protected override void RedoCore()
        {
            ContentControlDate control = (ContentControlDate)Control;
            datePrevious = control.Date;
            control.Date = dateNew;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            ContentControlDate control = (ContentControlDate)Control;
            control.Date = datePrevious;
            base.RedoCore();
        }
    }
    #endregion
    #region SetDateControlDateFormatHistoryItem
    public class SetDateControlDateFormatHistoryItem : ContentControlPropertyHistoryItemBase
    {
        public SetDateControlDateFormatHistoryItem(PieceTable pieceTable, ContentControlDate control, string format)
            : base(pieceTable, control)
        {
            formatNew = format;
        }
        /// <summary>
        /// DateFormat read by the last RedoCore and restored by UndoCore.
        /// </summary>
        string formatPrevious;
        readonly string formatNew;

        protected override void RedoCore()
        {
            ContentControlDate control = (ContentControlDate)Control;
            formatPrevious = control.DateFormat;
            control.DateFormat = formatNew;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            ContentControlDate control = (ContentControlDate)Control;
            control.DateFormat = formatPrevious;
            base.RedoCore();
        }
    }
    #endregion
    #region SetDateControlCultureHistoryItem
    public class SetDateControlCultureHistoryItem : ContentControlPropertyHistoryItemBase
    {
        public SetDateControlCultureHistoryItem(PieceTable pieceTable, ContentControlDate control, System.Globalization.CultureInfo culture)
            : base(pieceTable, control)
        {
            cultureNew = culture;
        }
        /// <summary>
        /// Culture read by the last RedoCore and written back on undo.
        /// </summary>
        System.Globalization.CultureInfo culturePrevious;
        readonly System.Globalization.CultureInfo cultureNew;

        protected override void RedoCore()
        {
            ContentControlDate control = (ContentControlDate)Control;
            culturePrevious = control.Culture;
            control.Culture = cultureNew;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            ContentControlDate control = (ContentControlDate)Control;
            control.Culture = culturePrevious;
            base.RedoCore();
        }
    }
    #endregion
    #region SetDateControlDateStorageFormatHistoryItem
    public class SetDateControlDateStorageFormatHistoryItem : ContentControlPropertyHistoryItemBase
    {
        /// <summary>
        /// DateStorageFormat read by the last RedoCore and restored by UndoCore.
        /// </summary>
        DateStorageType dateStorageTypePrevious;
        readonly DateStorageType dateStorageTypeNew;
        public SetDateControlDateStorageFormatHistoryItem(PieceTable pieceTable, ContentControlDate control, DateStorageType dateStorageType)
            : base(pieceTable, control)
        {
            dateStorageTypeNew = dateStorageType;
        }

        protected override void RedoCore()
        {
            ContentControlDate control = (ContentControlDate)Control;
            dateStorageTypePrevious = control.DateStorageFormat;
            control.DateStorageFormat = dateStorageTypeNew;
            base.RedoCore();
        }

        protected override void UndoCore()
        {
            ContentControlDate control = (ContentControlDate)Control;
            control.DateStorageFormat = dateStorageTypePrevious;
            base.RedoCore();
        }
    }
    #endregion

    #region AddContentControlGroupItemHistoryItem
    /// <summary>
    /// RedoCore inserts the group item at the position just after the index that IndexOf reports
    /// for it, and UndoCore removes it. Neither step calls DocumentModel.ApplyChanges or the
    /// structure notifier.
    /// </summary>
    public class AddContentControlGroupItemHistoryItem : RichEditHistoryItem
    {
        readonly ContentControlGroupItem control;
        readonly ContentControlGroup parentControl;

        public AddContentControlGroupItemHistoryItem(PieceTable pieceTable, ContentControlGroup parentControl, ContentControlGroupItem control) : base(pieceTable) 
        {
            this.parentControl = parentControl;
            this.control = control;
        }

        protected override void RedoCore()
        {
            int index = parentControl.Items.IndexOf(control);
            parentControl.Items.Insert(index + 1, control);
        }

        protected override void UndoCore()
        {
            parentControl.Items.Remove(control);
        }
    }
    #endregion
}
