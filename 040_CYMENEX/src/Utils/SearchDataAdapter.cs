/*
 * Generic form of SearchDataAdapter whose only difference is the helper it creates: a
 * SearchDataAdapterHelper<T> bound to this adapter.
 */
using System.ComponentModel;
using CYMENEX.Data.Filtering;
using CYMENEX.Data.Filtering.Helpers;
using CYMENEX.Data.Helpers;
using CYMENEX.Data.Utils;

namespace CYMENEX.Utils {
	[DXBrowsable(false), EditorBrowsable(EditorBrowsableState.Never)]
	public class SearchDataAdapter<T> : SearchDataAdapter where T : class {
		protected override BaseDataControllerHelper CreateHelper() {
			return new SearchDataAdapterHelper<T>(this);
		}
	}
}
