/*
 * Kinds of filter, with None, value 0, as the default.
 */
namespace CYMENEX.Spreadsheet {
	public enum FilterType {
		None,
		IconFilter,
		Top10Filter,
		CustomFilter,
		FilterCriteria,
		DynamicFilter,
		ColorFilter,
	}
}
