/*
 * A list base that answers range queries. Get creates an empty collection of the concrete type,
 * adds each item that Contains accepts in list order, and returns the result as the API interface.
 */
using System.Collections.Generic;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeReadOnlyCollection
	public abstract class NativeReadOnlyCollection<TItem, TNativeCollection, TAPICollection> : List<TItem>
		where TNativeCollection : List<TItem>, TAPICollection {
		protected abstract bool Contains(DocumentRange range, TItem item);
		protected abstract TNativeCollection CreateCollection();
		public TAPICollection Get(DocumentRange range) {
			TNativeCollection result = CreateCollection();
			for (int i = 0; i < Count; i++)
				if (Contains(range, this[i]))
					result.Add(this[i]);
			// The cast goes through object because a type parameter cannot be converted directly
			// to TAPICollection; the constraint makes it succeed.
			return (TAPICollection)(object)result;
		}
	}
	#endregion
} // namespace CYMENEX.IxriVik.API.Native.Implementation
