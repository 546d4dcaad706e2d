using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	/// <summary>
	/// Hands out one accumulator per cell key and creates it on first access.
	/// </summary>
	internal class ConditionalFormattingFormatCollection {
		readonly Dictionary<int, ConditionalFormattingFormatAccumulator> storage;
		public ConditionalFormattingFormatCollection() {
			this.storage = new Dictionary<int, ConditionalFormattingFormatAccumulator>();
		}
		int CalculateHash(ICell cell) {
			// Only the low 8 bits of the column are kept, so columns 256 apart in the same row
			// share a key; a null cell maps to key 0.
			return cell != null ? cell.RowIndex << 14 | (cell.ColumnIndex & 0xFF) : 0;
		}
		public ConditionalFormattingFormatAccumulator this[ICell cell] {
			get {
				ConditionalFormattingFormatAccumulator result;
				int key = CalculateHash(cell);
				if (!storage.TryGetValue(key, out result)) {
					result = new ConditionalFormattingFormatAccumulator();
					storage.Add(key, result);
				}
				return result;
			}
		}
	}
}
