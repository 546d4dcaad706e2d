/*
 * Collection of data mappings that re-raises any property change of a contained mapping as a
 * Change collection event carrying that mapping. A handler is attached when an item is inserted
 * and detached when it is removed or the collection is cleared.
 */
namespace CYMENEX.XtraTreeMap.Native {
    using System.ComponentModel;
    using CYMENEX.Utils;

    public abstract class DataMappingCollection<T> : NotificationCollection<T> where T : HierarchicalDataMapping {
        protected override void OnInsertComplete(int index, T value) {
            ((INotifyPropertyChanged)value).PropertyChanged += ValuePropertyChanged;
            base.OnInsertComplete(index, value);
        }
        void ValuePropertyChanged(object sender, PropertyChangedEventArgs e) {
            RaiseCollectionChanged(new CollectionChangedEventArgs<T>(CollectionChangedAction.Change, (T)sender));
        }
        protected override void OnRemoveComplete(int index, T value) {
            ((INotifyPropertyChanged)value).PropertyChanged -= ValuePropertyChanged;
            base.OnRemoveComplete(index, value);
        }
        protected override bool OnClear() {
            // Handlers are detached before the base clear, while the items can still be
            // enumerated.
            foreach(T item in this) {
                ((INotifyPropertyChanged)item).PropertyChanged -= ValuePropertyChanged;
            }
            return base.OnClear();
        }
    } 

    /// <summary>
    /// Tree-map specialization with no added members.
    /// </summary>
    public class TreeMapDataMappingCollection : DataMappingCollection<TreeMapHierarchicalDataMapping> {
    }
}
