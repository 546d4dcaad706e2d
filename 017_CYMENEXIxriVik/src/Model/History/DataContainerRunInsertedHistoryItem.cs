/*
 * Records the insertion of a run that carries a data container. The container is attached to the
 * run when it is inserted, and the container is disposed together with this history item.
 */
using System;
using System.Diagnostics.CodeAnalysis;
namespace CYMENEX.IxriVik.Model.History {
	#region DataContainerRunInsertedHistoryItem
	public class DataContainerRunInsertedHistoryItem : RunInsertedHistoryItem<DataContainerRun> {
		public DataContainerRunInsertedHistoryItem(PieceTable pieceTable) : base(pieceTable) {
		}
		public IDataContainer DataContainer { get; set; }
		protected override void InsertRun() {
			// Set before the base insertion so the run is complete by the time it is placed.
			Run.DataContainer = DataContainer;
			base.InsertRun();
		}
		protected override DataContainerRun CreateRun(Paragraph paragraph) {
			return new DataContainerRun(paragraph);
		}
		protected override void Dispose(bool disposing) {
			try {
				#region SuppressJustification
#pragma warning disable 168
				System.IDisposable disposableObject;
				// Only on explicit disposal is the container disposed, if it implements
				// IDisposable, and then cleared. The base disposal runs in the finally block even
				// if this throws.
				if (disposing) {
					disposableObject = DataContainer as System.IDisposable;
					if (disposableObject != null)
						disposableObject.Dispose();
					DataContainer = null;
				}
#pragma warning restore 168
				#endregion
			}
			finally {
				base.Dispose(disposing);
			}
		}
	}
	#endregion
}
