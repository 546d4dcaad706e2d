/*
 * Records a change to a document setting of any type T as a pair of old and new values plus a
 * setter delegate. Undo and redo each write one value back through the delegate and then call
 * RaisePropertyChanged, which subclasses supply. The properties variant reports the change to the
 * document model's DocumentProperties.
 */
using System;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;

namespace CYMENEX.IxriVik.Model.History {
    #region ChangeDocumentSettingsHistoryItem
    public abstract class ChangeDocumentSettingsHistoryItem<T> : RichEditHistoryItem {
        readonly T newValue;
        readonly T oldValue;
        /// <summary>
        /// Writes the value into wherever the setting lives; the item itself keeps no reference to
        /// the owning object.
        /// </summary>
        readonly Action<T> setFieldValue;
        /// <summary>
        /// Runs after every undo and redo, once the value has been written.
        /// </summary>
        protected abstract void RaisePropertyChanged();
        protected ChangeDocumentSettingsHistoryItem(PieceTable pieceTable, T newValue, T oldValue, Action<T> setFieldValue)
            : base(pieceTable) {
             this.newValue = newValue;
            this.oldValue = oldValue;
            this.setFieldValue = setFieldValue;
        }
        public T NewValue { get { return newValue; } }
        public T OldValue { get { return oldValue; } }
        protected override void UndoCore() {
            setFieldValue(OldValue);
            RaisePropertyChanged();
        }
        protected override void RedoCore() {
            setFieldValue(NewValue);
            RaisePropertyChanged();
        }
    }
    #endregion

    #region ChangeDocumentPropertiesHistoryItem
    public class ChangeDocumentPropertiesHistoryItem<T> : ChangeDocumentSettingsHistoryItem<T> {
        public ChangeDocumentPropertiesHistoryItem(PieceTable pieceTable, T newValue, T oldValue, Action<T> setFieldValue)
            : base(pieceTable, newValue, oldValue, setFieldValue) {
        }
        protected override void RaisePropertyChanged() {
            this.PieceTable.DocumentModel.DocumentProperties.OnChanged();
        }
    }
    #endregion
}
