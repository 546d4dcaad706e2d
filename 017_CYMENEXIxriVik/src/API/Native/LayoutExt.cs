/*
 * Converts a layout box's start and end positions, each a run index plus an offset, into a
 * document range by adding each offset to its run's log position.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Layout.Engine;
using CYMENEX.IxriVik.Fields;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;

namespace CYMENEX.IxriVik.API.Native {
	#region LayoutExtension
	internal static class LayoutExt {
		public static FixedRange GetFixedRange(this PieceTable pieceTable, Box box) {
			DocumentModelPosition boxStartPosition = DocumentModelPosition.FromRunStart(pieceTable, box.StartPos.RunIndex);
			DocumentModelPosition boxEndPosition = DocumentModelPosition.FromRunStart(pieceTable, box.EndPos.RunIndex);
			int start = ((IConvertToInt<DocumentLogPosition>)boxStartPosition.LogPosition).ToInt() + box.StartPos.Offset;
			int end = ((IConvertToInt<DocumentLogPosition>)boxEndPosition.LogPosition).ToInt() + box.EndPos.Offset;
			// The end is inclusive: a start of 10 and an end of 14 give a length of 5.
			return new FixedRange(start, end - start + 1);
		}
	}
	#endregion
}
