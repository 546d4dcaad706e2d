/*
 * Describes one error value by its type, name and description, all read-only.
 */
namespace CYMENEX.Spreadsheet {
	using System;

	public interface ErrorValueInfo {
		ErrorType Type { get; }
		string Name { get; }
		string Description { get; }
	}
}
