/*
 * Value kinds used in comparisons, all even codes from 0x00 to 0x0E, skipping 0x0A.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum ComparisonType {
		Undefined = 0x00,
		RkNumber = 0x02,
		Xnum = 0x04,
		String = 0x06,
		BooleanOrError = 0x08,
		BlanksMatched = 0x0C,
		NonBlanksMatched = 0x0E
	}
}
