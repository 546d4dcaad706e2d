/*
 * Holds two progress indication limits, 100 and 50, as integer constants.
 */
namespace CYMENEX.SyvoRia.Utils {
	public static class ProgressIndicationDefs {
		public const int ProgressLimit = 100;
		public const int ProgressByTimeLimit = 50;
	}
}
