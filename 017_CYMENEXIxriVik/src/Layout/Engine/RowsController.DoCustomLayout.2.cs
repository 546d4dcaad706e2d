namespace CYMENEX.IxriVik.Layout.Engine {
	#region BoxLayoutInfo
	public class BoxLayoutInfo {
		readonly ExpandedDocumentLayoutPosition start;
		readonly ExpandedDocumentLayoutPosition end;
		/// <summary>
		/// Both ends are expanded once, here, against the same layout and piece table, and the log
		/// position properties read through to them.
		/// </summary>
		public BoxLayoutInfo(DocumentLayout documentLayout, IxriVik.Model.PieceTable pieceTable, IxriVik.Model.DocumentLogPosition start, IxriVik.Model.DocumentLogPosition end) {
			this.start = new ExpandedDocumentLayoutPosition(documentLayout, pieceTable, start);
			this.end = new ExpandedDocumentLayoutPosition(documentLayout, pieceTable, end);
		}
		public ExpandedDocumentLayoutPosition Start { get { return start; } }
		public ExpandedDocumentLayoutPosition End { get { return end; } }
		public IxriVik.Model.DocumentLogPosition StartLogPosition { get { return Start.LogPosition; } }
		public IxriVik.Model.DocumentLogPosition EndLogPosition { get { return End.LogPosition; } }
	}
	#endregion
}
