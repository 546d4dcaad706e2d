/*
 * Adds the generic and non-generic collection members on top of the drawing collection base for
 * chart wrappers. Each member runs CheckValid before it touches InnerList, and every read is
 * answered by InnerList itself.
 */
using System.Collections;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Office.Utils;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
    #region NativeChartCollectionBase
    abstract class NativeChartCollectionBase<T, N, M> : NativeDrawingCollectionBase<T, N, M>, ISimpleCollection<T>
        where N : T
        where M : class {
        protected NativeChartCollectionBase(UndoableCollection<M> modelCollection)
            : base(modelCollection) { }

        #region IEnumerable<T> Members

        public IEnumerator<T> GetEnumerator() {
            CheckValid();
            // EnumeratorAdapter turns InnerList's enumerator into an IEnumerator<T>, and the N : T
            // constraint lets each element be handed out as T.
            return new EnumeratorAdapter<T, N>(InnerList.GetEnumerator());
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator() {
            CheckValid();
            // The non-generic path returns InnerList's own enumerator without the adapter, so
            // elements come back untyped.
            return InnerList.GetEnumerator();
        }

        #endregion

        #region ICollection Members

        void ICollection.CopyTo(System.Array array, int index) {
            CheckValid();
            // This copies InnerList.Count items from a ToArray snapshot into array, starting at
            // the array position index.
            System.Array.Copy(InnerList.ToArray(), 0, array, index, InnerList.Count);
        }

        bool ICollection.IsSynchronized {
            get {
                CheckValid();
                return ((ICollection)InnerList).IsSynchronized;
            }
        }

        object ICollection.SyncRoot {
            get {
                CheckValid();
                return ((ICollection)InnerList).SyncRoot;
            }
        }

        #endregion
    }
    #endregion
}
