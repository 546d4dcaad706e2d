/*
 * Maps the four arrow keys to the selection commands that move to the data edge in the same
 * direction, for use while an end mode is on. The table is built once, on first access, through a
 * lazy dictionary. IsActive is a separate static flag that callers set and read; nothing in this
 * file reads it.
 */
using System.Collections.Generic;

using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Keyboard;
using CYMENEX.Portable.Input;

namespace CYMENEX.SyvoRia.Keyboard {
	#region KeyboardHandlerEndModeHelper
	internal class KeyboardHandlerEndModeHelper {
		#region Fields
		static readonly LazyDictionary<PortableKeys, SpreadsheetCommandId> endModeKeyHandlerIdTable = new LazyDictionary<PortableKeys, SpreadsheetCommandId>(
				() => {
					return new Dictionary<PortableKeys, SpreadsheetCommandId>() {
						{ PortableKeys.Left, SpreadsheetCommandId.SelectionMoveLeftToDataEdge },
						{ PortableKeys.Right, SpreadsheetCommandId.SelectionMoveRightToDataEdge },
						{ PortableKeys.Up, SpreadsheetCommandId.SelectionMoveUpToDataEdge },
						{ PortableKeys.Down, SpreadsheetCommandId.SelectionMoveDownToDataEdge },
					};
				});
		#endregion
		public static bool IsActive { get; set; }
		/// <summary>
		/// Any key other than the four arrows returns SpreadsheetCommandId.None rather than
		/// throwing, so callers can test for None.
		/// </summary>
		public static SpreadsheetCommandId GetCommmandId(PortableKeys keyData) {
			if (endModeKeyHandlerIdTable.Value.ContainsKey(keyData))
				return endModeKeyHandlerIdTable.Value[keyData];
			else
				return SpreadsheetCommandId.None;
		}
	}
	#endregion
}
