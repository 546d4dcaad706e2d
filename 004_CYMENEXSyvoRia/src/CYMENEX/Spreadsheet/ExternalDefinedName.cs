/*
 * A read-only pair of name and reference text, which DefinedName extends with setters.
 */
namespace CYMENEX.Spreadsheet {
	public interface ExternalDefinedName {
		string Name { get; }
		string RefersTo { get; }
	}
}
