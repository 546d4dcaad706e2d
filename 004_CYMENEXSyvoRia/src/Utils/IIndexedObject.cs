/*
 * Declares objects that carry either a settable index or a settable row index.
 */
namespace CYMENEX.SyvoRia.Utils {
	public interface IIndexedObject {
		int Index { get; set; }
	}

	public interface IIndexedObjectColumns {
		int RowIndex { get; set; }
	}
}
