/*
 * Holds process-wide static settings for tile size and window padding, each starting at 16, along
 * with a request processing mode that callers may set.
 */
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
	public static class SpreadsheetTileHelper {
		const int DefaultTileColCount = 16, DefaultTileRowCount = 16;
		static int tileRowCount = DefaultTileRowCount;
		static int tileColCount = DefaultTileColCount;
		static int windowHorizontalPadding = DefaultTileColCount;
		static int windowVerticalPadding = DefaultTileRowCount;
		public static int TileColumnCount {
			get { return tileColCount; }
			// Values below 2 are ignored without error. For example, assigning 1 leaves the
			// previous value, such as the default 16, in place. The three setters below follow the
			// same rule.
			set { if (value >= 2) tileColCount = value; }
		}
		public static int TileRowCount {
			get { return tileRowCount; }
			set { if (value >= 2) tileRowCount = value; }
		}
		public static int WindowHorizontalPadding {
			get { return windowHorizontalPadding; }
			set { if (value >= 2) windowHorizontalPadding = value; }
		}
		public static int WindowVerticalPadding {
			get { return windowVerticalPadding; }
			set { if (value >= 2) windowVerticalPadding = value; }
		}
		public static RequestProcessingMode RequestProcessing { get; set; }
		/// <summary>
		/// Returns true regardless of what RequestProcessing is set to.
		/// </summary>
		public static bool IsMergeRequestProcessingModeOn { get { return true; } }
	}
}
