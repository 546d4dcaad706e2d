/*
 * Declares how RLE collection values of type T are written to and read from history.
 */
namespace CYMENEX.SyvoRia.Utils {
	using CYMENEX.Office.History;

	public interface IRleCollectionValueSerializer<T> {
		void SerializeItem(IHistoryWriter writer, T value);
		T DeserializeItem(IHistoryReader reader);
	}
}
