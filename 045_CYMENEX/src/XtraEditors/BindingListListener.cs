/*
 * Turns ListChanged events from whichever IBindingList was last given to SourceChanged into calls
 * of the parameterless callback passed to the constructor. SourceChanged moves the handler from
 * the old list to the new one, so only one list is watched at a time.
 */
using System.ComponentModel;

namespace CYMENEX.XtraEditors {
    class BindingListListener {
        public delegate void VoidDel();
        private VoidDel onBindingListChanged;
        private IBindingList bindableEditValue;

        public BindingListListener(VoidDel onBindingListChanged) {
            this.onBindingListChanged = onBindingListChanged;
        }
        void SubscribeBindingListChanged(IBindingList bindableEditValue) {
            if(bindableEditValue != null) {
                bindableEditValue.ListChanged += bindableEditValue_ListChanged;
            }
        }
        void UnsubscribeBindingListChanged(IBindingList bindableEditValue) {
            if(bindableEditValue != null) {
                bindableEditValue.ListChanged -= bindableEditValue_ListChanged;
            }
        }
        /// <summary>
        /// Event details are dropped: every kind of list change gives the same callback, and
        /// nothing happens if the callback is null.
        /// </summary>
        void bindableEditValue_ListChanged(object sender, ListChangedEventArgs e) {
            if(onBindingListChanged != null) {
                onBindingListChanged();
            }
        }
        public void SourceChanged(object list) {
            // Detaching first stops the previous list from still firing the callback. A value that
            // is null or not an IBindingList leaves nothing subscribed.
            UnsubscribeBindingListChanged(bindableEditValue);
            bindableEditValue = list as IBindingList;
            SubscribeBindingListChanged(bindableEditValue);
        }
    }
}
