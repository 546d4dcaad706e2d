/*
 * A reader over typed fields: Read moves forward, Seek jumps to an index, and GetValue<T> reads
 * field i.
 */
namespace CYMENEX.DataAccess.Native.DataFederation {
	public interface ITypedColumnarDataReader {
		int FieldCount { get; }
		string GetFieldName(int i);
		System.Type GetFieldType(int i);
		T GetValue<T>(int i);
		bool Read();
		bool Seek(int index);
	}
}
