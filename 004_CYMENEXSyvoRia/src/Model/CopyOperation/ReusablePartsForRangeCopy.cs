/*
 * Holds the state a range copy can share: a style translation table, target style names and a cell
 * format index cache, each created empty and replaceable.
 */
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public class ReusablePartsForRangeCopy {
		public ReusablePartsForRangeCopy() {
			this.StyleTranslationTable = new StyleTranslationTable();
			TargetStyleNames = new HashSet<string>();
			FormatIndexCache = new CellFormatIndexCache(); 
		}
		#region Properties
		public StyleTranslationTable StyleTranslationTable { get; set; }
		public HashSet<string> TargetStyleNames { get; set; }
		public CellFormatIndexCache FormatIndexCache { get; set; }
		#endregion
	}
	#region StyleTranslationTable
	/// <summary>
	/// Maps a style name to an int index.
	/// </summary>
	public class StyleTranslationTable : Dictionary<string, int> {
	}
	#endregion
}
