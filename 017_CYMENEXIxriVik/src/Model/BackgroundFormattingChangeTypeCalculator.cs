/*
 * Maps a BackgroundFormatting PropertyKey from a change notification to the kind of change it
 * means: effect changes to Decoration, fill changes to View, and any other key to None.
 */
#region Using Directives
using System.Collections.Generic;

using CYMENEX.Office;
#endregion

namespace CYMENEX.IxriVik.Model {
	public static class BackgroundFormattingChangeTypeCalculator {
		static readonly Dictionary<PropertyKey, DrawingObjectChangeType> backgroundFormattingChangeTypeTable;
		static BackgroundFormattingChangeTypeCalculator() {
			backgroundFormattingChangeTypeTable = new Dictionary<PropertyKey, DrawingObjectChangeType>();
			backgroundFormattingChangeTypeTable.Add(BackgroundFormatting.EffectPropertiesPropertyKey, DrawingObjectChangeType.Decoration);
			backgroundFormattingChangeTypeTable.Add(BackgroundFormatting.FillPropertyKey, DrawingObjectChangeType.View);
		}
		/// <summary>
		/// Looks the key up with TryGetValue in the table built once by the static constructor; for
		/// example, FillPropertyKey yields View, and an unknown key yields None.
		/// </summary>
		public static DrawingObjectChangeType Calculate(PropertyKey propertyKey) {
			DrawingObjectChangeType result;
			if (backgroundFormattingChangeTypeTable.TryGetValue(propertyKey, out result))
				return result;
			else 
				return DrawingObjectChangeType.None;
		}
	}
}
