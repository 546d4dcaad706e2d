/*
 * A generic contract that copies count items, starting at startIndex, into an array the caller
 * supplies, and reports a buffer size.
 */
namespace CYMENEX.DataAccess.Native.DataFederation {
	public interface ISupportBufferedRead<T> {
		void CopyToBuffer(int startIndex, int count, T[] buffer);
		int GetBufferSize();
	}
}
