/*
 * Builds the ordered start and end boundaries of visible document intervals for HTML export,
 * adjusting each position as it goes. Positions past the document end are clamped. A previous end
 * that lies after the next start is pulled back. An end before its start collapses onto the start.
 * Boundaries inside hyperlink fields are pushed out of the field: a start goes to the field's end
 * and an end goes to its start. A proxy wraps each boundary so its log position can change while
 * order, export and box creation still use the wrapped boundary.
 */
#region Using Directives

using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Utils;
using System.Collections.Generic;

#endregion

namespace CYMENEX.IxriVik.Export.Html {
	#region HtmlVisitableDocumentIntervalBasedObjectBoundaryIterator
	class HtmlVisitableDocumentIntervalBasedObjectBoundaryIterator : VisitableDocumentIntervalBasedObjectBoundaryIterator {
		public HtmlVisitableDocumentIntervalBasedObjectBoundaryIterator(PieceTable pieceTable)
			: base(pieceTable) {
		}
		protected internal override void PopulateBoundariesCore<T>(List<T> intervals) {
			VisitableDocumentIntervalStartBoundaryFactory startBoundaryFactory = CreateVisitableDocumentIntervalStartBoundaryFactory();
			VisitableDocumentIntervalEndBoundaryFactory endBoundaryFactory = CreateVisitableDocumentIntervalEndBoundaryFactory();
			int count = intervals.Count;
			// Despite its name, this holds the end boundary of the previous visible interval; it
			// is assigned at the bottom of the loop.
			VisitableDocumentIntervalBoundaryProxy prevStartBoundary = null;
			for (int i = 0; i < count; i++) {
				VisitableDocumentInterval interval = intervals[i];
				// Hidden intervals add no boundaries, but IntervalIndex still records the original
				// list index i.
				if (!this.IsVisibleInterval(interval))
					continue;
				interval.Visit(startBoundaryFactory);
				VisitableDocumentIntervalBoundaryProxy startBoundary = new VisitableDocumentIntervalBoundaryProxy(startBoundaryFactory.Boundary);
				startBoundary.IntervalIndex = i;
				if (startBoundary.LogPosition > PieceTable.DocumentEndLogPosition)
					startBoundary.ChangePosition(PieceTable.DocumentEndLogPosition);
				// This keeps positions non-decreasing. With a previous end at 40 and this start at
				// 30, the previous end is moved back to 30.
				if (prevStartBoundary != null && startBoundary.Position < prevStartBoundary.Position)
					prevStartBoundary.ChangePosition(startBoundary.Position.LogPosition);

				// A start inside a hyperlink field moves to the end of the field's last run, so
				// the interval opens after the link.
				Field hyperlinkField = PieceTable.GetHyperlinkField(startBoundary.Position.RunIndex);
				if (hyperlinkField != null)
					startBoundary.ChangePosition(DocumentModelPosition.FromRunEnd(PieceTable, hyperlinkField.LastRunIndex).LogPosition);

				this.Boundaries.Add(startBoundary);
				interval.Visit(endBoundaryFactory);
				VisitableDocumentIntervalBoundaryProxy endBoundary = new VisitableDocumentIntervalBoundaryProxy(endBoundaryFactory.Boundary);
				if (endBoundary.LogPosition > PieceTable.DocumentEndLogPosition)
					endBoundary.ChangePosition(PieceTable.DocumentEndLogPosition);
				endBoundary.IntervalIndex = i;
				// An end before its start collapses onto the start. Only an end strictly after the
				// start is checked for a hyperlink, and it moves to the start of the field's first
				// run.
				if (endBoundary.Position < startBoundary.Position)
					endBoundary.ChangePosition(startBoundary.Position.LogPosition);
				else if (endBoundary.Position > startBoundary.Position) {
					hyperlinkField = PieceTable.GetHyperlinkField(endBoundary.Position.RunIndex);
					if (hyperlinkField != null)
						endBoundary.ChangePosition(DocumentModelPosition.FromRunStart(PieceTable, hyperlinkField.FirstRunIndex).LogPosition);
				}

				this.Boundaries.Add(endBoundary);
				prevStartBoundary = endBoundary;
			}
		}
		/// <summary>
		/// Stores its own log position, copied at construction. Position converts that stored value
		/// on every read, while Order, Export and CreateBox go to the wrapped boundary.
		/// </summary>
		class VisitableDocumentIntervalBoundaryProxy : VisitableDocumentIntervalBoundary {
			readonly VisitableDocumentIntervalBoundary boundary;
			DocumentLogPosition position;
			public VisitableDocumentIntervalBoundaryProxy(VisitableDocumentIntervalBoundary boundary)
				: base(boundary.VisitableInterval) {
				this.boundary = boundary;
				this.position = boundary.Position.LogPosition;
			}
			public override DocumentModelPosition Position { get { return PositionConverter.ToDocumentModelPosition(boundary.VisitableInterval.PieceTable, position); } }
			public DocumentLogPosition LogPosition { get { return position; } }
			public override BookmarkBoundaryOrder Order { get { return boundary.Order; } }
			public override void Export(DocumentModelExporter exporter) {
				boundary.Export(exporter);
			}
			protected internal override VisitableDocumentIntervalBox CreateBox() {
				return boundary.CreateBox();
			}
			/// <summary>
			/// Changes only the proxy's position; the wrapped boundary keeps its own.
			/// </summary>
			public void ChangePosition(DocumentLogPosition value) {
				this.position = value;
			}
		}
	}
	#endregion
}
