/*
 * Declares RLE collections that serialize to and deserialize from history, taking a value
 * serializer for their items.
 */
using CYMENEX.Office.History;

namespace CYMENEX.SyvoRia.Utils {
	public interface ISerializableRleCollection<T> {
		void Serialize(IHistoryWriter writer, IRleCollectionValueSerializer<T> serializer);
		void Deserialize(IHistoryReader reader, IRleCollectionValueSerializer<T> serializer);
	}
}
