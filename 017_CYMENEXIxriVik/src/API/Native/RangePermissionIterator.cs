/*
 * Exposes the piece table's range permissions to the ranged document walk through
 * RangeBasedElementIterator. It emits start and end elements that carry each permission's group
 * and user name.
 */
using CYMENEX.Office.Internal;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native {
	class RangePermissionIterator : RangeBasedElementIterator {
		public RangePermissionIterator(PieceTable pieceTable, DocumentLogPosition start, DocumentLogPosition end) : base(pieceTable, start, end)
		{
		}
		protected override string GetInfo(int index)
		{
			RangePermission rangePermission = PieceTable.RangePermissions[index];
			// Concatenation turns Start and End into strings, so the identity changes whenever a
			// permission moves, and the base then skips it until the next Reset.
			return rangePermission.UserName + rangePermission.Group + rangePermission.Start + rangePermission.End;
		}

		protected override int GetAllElementsCount()
		{
			return PieceTable.RangePermissions.Count;
		}

		protected override DocumentLogPosition ElementStartPosition(int index)
		{
			return PieceTable.RangePermissions[index].NormalizedStart;
		}

		protected override DocumentLogPosition ElementEndPosition(int index)
		{
			return PieceTable.RangePermissions[index].NormalizedEnd;
		}

		protected override IDocumentElement GetElementStartPart(int index)
		{
			RangePermission rangePermission = PieceTable.RangePermissions[index];
			// Matching uses the normalized start, but the emitted element reports the raw Start
			// position.
			return new DocumentRangePermissionStart(rangePermission.Start.ToInt(), rangePermission.Group, rangePermission.UserName);
		}

		protected override IDocumentElement GetElementEndPart(int index)
		{
			RangePermission rangePermission = PieceTable.RangePermissions[index];
			return new DocumentRangePermissionEnd(rangePermission.End.ToInt(), rangePermission.Group, rangePermission.UserName);
		}

		protected override bool IsAppropriateStartType(DocumentElementType elementType)
		{
			return (elementType & DocumentElementType.RangePermissionStart) != 0;
		}

		protected override bool IsAppropriateEndType(DocumentElementType elementType)
		{
			return (elementType & DocumentElementType.RangePermissionEnd) != 0;
		}

		protected override bool IsFartherElement(int elementIndex, DocumentLogPosition position)
		{
			// Stops the base scans at the first permission starting past the position, which
			// relies on the list being in start order.
			return PieceTable.RangePermissions[elementIndex].NormalizedStart > position;
		}
	}
}
