/*
 * Lists worksheet name check results; None comes first, so it is the default value.
 */
namespace CYMENEX.SyvoRia.Services {
	public enum WorksheetNameError {
		None,

		Blank,

		Duplicate, 

		ContainsProhibitedCharacters,

		StartOrEndWithSingleQuote, 

		ExceedAllowedLength
	}
}
