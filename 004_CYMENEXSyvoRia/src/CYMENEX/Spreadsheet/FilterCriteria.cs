/*
 * Filter criteria made of date groupings, filter values and a flag for blanks, all read-only.
 */
namespace CYMENEX.Spreadsheet {
	using System.Collections.Generic;
	using CYMENEX.Spreadsheet.Services.Serialization;

	public interface FilterCriteria {
		IList<DateGrouping> DateGroupings { get; }
		FilterValue Filters { get; }
		bool FilterByBlanks { get; }
	}
}
