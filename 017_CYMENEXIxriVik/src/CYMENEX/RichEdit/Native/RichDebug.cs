/*
 * Sends category-tagged messages to the debug output when the category overlaps the enabled set;
 * calls compile only where DEBUGTEST is defined.
 */
#define DEBUG
using System.Diagnostics;

namespace CYMENEX.RichEdit.Native {
	internal static class RichDebug {
		static RichDebugCategory EnabledCategory { get; }
			= RichDebugCategory.Current;

		[Conditional("DEBUGTEST")]
		public static void WriteLine(string message, RichDebugCategory category) {
			if((category & EnabledCategory) != 0) {
				Debug.WriteLine(message, category.ToString());
			}
		}
	}
}
