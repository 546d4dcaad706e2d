/*
 * Hands out one format accumulator per cell, keyed by row and column. It creates the accumulator
 * on the first lookup, so later lookups for the same cell return that instance.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	internal class ConditionalFormattingFormatCollection {
		readonly Dictionary<int, ConditionalFormattingFormatAccumulator> storage;
		public ConditionalFormattingFormatCollection() {
			this.storage = new Dictionary<int, ConditionalFormattingFormatAccumulator>();
		}
		int CalculateHash(ICell cell) {
			// The column fills the 14 bits below the row; a null cell maps to key 0.
			return cell != null ? cell.RowIndex << 14 | (cell.ColumnIndex & 0x3FFF) : 0;
		}
		/// <summary>
		/// Example: row 2 and column 3 give 2 &lt;&lt; 14 = 32768, and ORing in 3 gives key 32771.
		/// </summary>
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
