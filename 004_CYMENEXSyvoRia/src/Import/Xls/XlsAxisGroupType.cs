/*
 * Axis groups: Primary at 0, the default, and Secondary at 1.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
	public enum XlsAxisGroupType {
		Primary = 0,
		Secondary = 1,
	}
}
