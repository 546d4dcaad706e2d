/*
 * Holds file-system entries and gives each inserted entry a reference back to the collection. The
 * ShowExtensions flag lets subclasses react through OnShowExtensionsChanged. A comparer orders
 * entries only by their type.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace CYMENEX.Utils.Helpers {
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class FileSystemEntryCollection : Collection<FileSystemEntry> {
        private bool showExtensions;

        public FileSystemEntryCollection() {
            showExtensions = false;
        }
        public bool ShowExtensions {
            get { return showExtensions; }
            set {
                // The change hook runs only when the value really changes, so setting the same
                // value twice raises no notification.
                if(ShowExtensions == value)
                    return;
                showExtensions = value;
                OnShowExtensionsChanged();
            }
        }
        protected virtual void OnShowExtensionsChanged() { }
        protected override void InsertItem(int index, FileSystemEntry item) {
            // Add and Insert both go through InsertItem, so every entry added either way gets this
            // collection as its owner after it is stored.
            base.InsertItem(index, item);
            item.SetOwner(this);
        }
        protected override void ClearItems() {
            base.ClearItems();
        }
        protected override void RemoveItem(int index) {
            base.RemoveItem(index);
        }
        protected override void SetItem(int index, FileSystemEntry item) {
            base.SetItem(index, item);
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public class FileSytemEntryComparer : IComparer<FileSystemEntry> {
        public int Compare(FileSystemEntry x, FileSystemEntry y) {
            // Only the entry types are compared and names are ignored, so entries of the same type
            // compare as equal.
            if(x.GetType() == y.GetType())
                return 0;
            // FileEntry sorts first. For example, Compare(file, directory) gives -1 and
            // Compare(directory, file) gives 1.
            if(x.GetType() == typeof(FileEntry))
                return -1;
            return 1;
        }
    }
}
