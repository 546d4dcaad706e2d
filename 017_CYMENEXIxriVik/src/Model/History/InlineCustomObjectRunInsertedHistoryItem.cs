/*
 * Records the insertion of a run that shows an inline custom object. The object is given to the
 * run when the run is created, and its size is set on the run just before insertion. The object is
 * disposed with this history item.
 */
using CYMENEX.Office.History;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
namespace CYMENEX.IxriVik.Model.History {
	#region InlineCustomObjectRunInsertedHistoryItem
	public class InlineCustomObjectRunInsertedHistoryItem : RunInsertedHistoryItem<InlineCustomObjectRun> {
		IInlineCustomObject customObject;
		public InlineCustomObjectRunInsertedHistoryItem(PieceTable pieceTable) : base(pieceTable) {
		}
		public IInlineCustomObject CustomObject { get { return customObject; } set { customObject = value; } }
		public Size ActualSize { get; set; }
		protected override void Dispose(bool disposing) {
			try {
				#region SuppressJustification
#pragma warning disable 168
				// Only on explicit disposal is the object disposed, if it implements IDisposable,
				// and the field is cleared. The base disposal always follows in the finally block.
				System.IDisposable disposableObject;
				if (disposing) {
					disposableObject = customObject as System.IDisposable;
					if (disposableObject != null)
						disposableObject.Dispose();
					customObject = null;
				}
#pragma warning restore 168
				#endregion
			}
			finally {
				base.Dispose(disposing);
			}
		}
		protected override void InsertRun() {
			// Copied before the base insertion so the run enters the paragraph with its stored
			// size.
			Run.ActualSize = ActualSize;
			base.InsertRun();
		}
		protected override InlineCustomObjectRun CreateRun(Paragraph paragraph) {
			// Passes the object at creation, so CustomObject must be set before the run is
			// created.
			return new InlineCustomObjectRun(paragraph, customObject);
		}
	}
	#endregion
}
