/*
 * Maps a WholeE2OFormatting PropertyKey from a change notification to the kind of change it means:
 * effect changes to Decoration, outline changes to View, and any other key to None.
 */
#region Using Directives
using System.Collections.Generic;

using CYMENEX.Office;
#endregion

namespace CYMENEX.IxriVik.Model {
	public static class WholeE2OFormattingChangeTypeCalculator {
		static readonly Dictionary<PropertyKey, DrawingObjectChangeType> wholeE2OFormattingChangeTypeTable;
		static WholeE2OFormattingChangeTypeCalculator() {
			wholeE2OFormattingChangeTypeTable = new Dictionary<PropertyKey, DrawingObjectChangeType>();
			wholeE2OFormattingChangeTypeTable.Add(WholeE2OFormatting.EffectPropertiesPropertyKey, DrawingObjectChangeType.Decoration);
			wholeE2OFormattingChangeTypeTable.Add(WholeE2OFormatting.OutlinePropertyKey, DrawingObjectChangeType.View);
		}
		/// <summary>
		/// Looks the key up with TryGetValue in the table built once by the static constructor; for
		/// example, OutlinePropertyKey yields View, and an unknown key yields None.
		/// </summary>
		public static DrawingObjectChangeType Calculate(PropertyKey propertyKey) {
			DrawingObjectChangeType result;
			if (wholeE2OFormattingChangeTypeTable.TryGetValue(propertyKey, out result))
				return result;
			else 
				return DrawingObjectChangeType.None;
		}
	}
}
