/*
 * A table description with a settable name and an array of IValidationColumn entries.
 */
namespace CYMENEX.DataAccess.Native.DataFederation {
	public interface IValidationTable {
		string Name { get; set; }
		IValidationColumn[] Columns { get; }
	}
}
