/*
 * Stores custom document properties as CellValues keyed by name; LinkToContent gives a property a
 * link target, and IsLinked and GetLinkTarget query a property's link.
 */
namespace CYMENEX.Spreadsheet {
	using System.Collections.Generic;

	public interface DocumentCustomProperties {
		int Count { get; }
		CellValue this[string name] { get; set; }
		IEnumerable<string> Names { get; }
		void Clear();
		bool IsLinked(string name);
		string GetLinkTarget(string name);
		void LinkToContent(string name, string linkTarget);
	}
}
