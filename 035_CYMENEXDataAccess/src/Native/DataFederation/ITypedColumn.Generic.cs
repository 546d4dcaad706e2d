/*
 * A typed column variant whose GetValue returns a value of type T for an integer row index.
 */
namespace CYMENEX.DataAccess.Native.DataFederation {
	public interface ITypedColumn<T> : ITypedColumn {
		T GetValue(int index);
	}
}
