/*
 * A contract that returns an IRemoteTypedList for a given options string.
 */
namespace CYMENEX.DataAccess.Native {
	public interface IRemoteTypedListProvider {
		IRemoteTypedList GetResult(string options);
	}
}
