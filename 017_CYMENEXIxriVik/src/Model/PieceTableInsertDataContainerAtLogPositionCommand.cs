/*
 * Inserts a single run carrying the given data container at a log position. The paragraph comes
 * from the base command, and the change is reported as inserted text.
 */
#region Using Directives
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Model.Services;
#endregion
namespace CYMENEX.IxriVik.Model {
	public class PieceTableInsertDataContainerAtLogPositionCommand : PieceTableInsertObjectAtLogPositionCommand {
		readonly IDataContainer dataContainer;
		public PieceTableInsertDataContainerAtLogPositionCommand(PieceTable pieceTable, DocumentLogPosition logPosition, IDataContainer dataContainer, bool forceVisible)
			: base(pieceTable, logPosition, forceVisible) {
			// The data container must be non-null, and it is stored as given for ExecuteCore to
			// insert.
			Guard.ArgumentNotNull(dataContainer, "dataContainer");
			this.dataContainer = dataContainer;
		}
		public IDataContainer DataContainer { get { return dataContainer; } }
		protected internal override DocumentModelChangeType ChangeType { get { return DocumentModelChangeType.InsertText; } }
		protected internal override void ExecuteCore() {
			PieceTable.InsertDataContainerRunCore(ParagraphIndex, LogPosition, DataContainer, ForceVisible);
		}
	}
}
