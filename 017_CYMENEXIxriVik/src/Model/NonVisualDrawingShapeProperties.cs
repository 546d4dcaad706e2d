/*
 * Defines two small types used by shapes. NonVisualDrawingShapeProperties pairs a ShapeLocks built
 * over CommonDrawingLocks for a piece table with a text-box flag set through HistoryHelper.
 * ShapeTextBox wraps a ShapeTextBoxContentType and forwards its container accessor and
 * ContentChanged event. It clones itself into another document model in two steps: it copies its
 * whole content into a temporary intermediate model, then inserts that model at the start of a new
 * text box in the target.
 */
using System;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Painters;
using CYMENEX.IxriVik.Utils;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model.History;
namespace CYMENEX.IxriVik.Model {
	#region NonVisualDrawingShapeProperties
	public class NonVisualDrawingShapeProperties : ISupportsCopyFrom<NonVisualDrawingShapeProperties>, ICloneable<NonVisualDrawingShapeProperties> {
		readonly ShapeLocks locks;
		readonly PieceTable pieceTable;
		bool textBox;
		public NonVisualDrawingShapeProperties(PieceTable pieceTable) {
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.pieceTable = pieceTable;
			this.locks = new ShapeLocks(new CommonDrawingLocks(pieceTable));
		}
		public ShapeLocks Locks { get { return locks; } }
		public bool TextBox {
			get { return textBox; }
			set {
				HistoryHelper.SetProperty<bool>(pieceTable, v => textBox = v, TextBox, value);
			}
		}
		#region ICloneable<NonVisualDrawingShapeProperties> Members
		public NonVisualDrawingShapeProperties Clone() {
			NonVisualDrawingShapeProperties result = new NonVisualDrawingShapeProperties(pieceTable);
			result.CopyFrom(this);
			return result;
		}
		#endregion
		#region ISupportsCopyFrom<NonVisualDrawingShapeProperties> Members
		/// <summary>
		/// The lock values are copied into this instance's own ShapeLocks object, which is never
		/// replaced.
		/// </summary>
		public void CopyFrom(NonVisualDrawingShapeProperties value) {
			Locks.CopyFrom(value.Locks);
			TextBox = value.TextBox;
		}
		#endregion
	}
	#endregion
	#region ShapeTextBox
	public class ShapeTextBox {
		readonly ShapeTextBoxContentType content;
		public ShapeTextBox(DocumentModel documentModel, int? innerPieceTableId = null) {
			Guard.ArgumentNotNull(documentModel, "documentModel");
			this.content = new ShapeTextBoxContentType(documentModel, innerPieceTableId);
		}
		public ShapeTextBox(PieceTable pieceTable) {
			Guard.ArgumentNotNull(pieceTable, "pieceTable");
			this.content = new ShapeTextBoxContentType(pieceTable);
		}
		protected ShapeTextBox() {
		}
		internal IPieceTableObjectAccessor PieceTableObjectAccessor { get { return Content.PieceTableObjectAccessor; } set { Content.PieceTableObjectAccessor = value; } }
		public ShapeTextBoxContentType Content { get { return content; } }
		DocumentModel DocumentModel { get { return Content.DocumentModel; } }
		internal ImageBasedViewInfo ViewInfo { get; set; }
		internal DrawingObjectBox DrawingObjectBox { get; set; }
		public event EventHandler ContentChanged {
			add { Content.ContentChanged += value; }
			remove { Content.ContentChanged -= value; }
		}
		/// <summary>
		/// First, the source content from its start through its end log position is copied into a
		/// temporary intermediate model created from the target; the length is end − start + 1.
		/// Then that model is inserted at position zero of the new text box's piece table. Example:
		/// start 0 and end 24 give a copy of 25 positions.
		/// </summary>
		public ShapeTextBox Clone(DocumentModelCopyManager copyManager) {
			DocumentModel targetDocumentModel = copyManager.TargetModel;
			ShapeTextBox result = new ShapeTextBox(targetDocumentModel);
			// The using block disposes the temporary model once its content has been inserted into
			// the result.
			using (DocumentModel internalTemp = targetDocumentModel.CreateNew()) {
				internalTemp.BeginUpdate();
				try {
					internalTemp.IntermediateModel = true;
					internalTemp.FieldOptions.CopyFrom(targetDocumentModel.FieldOptions);
					PieceTable sourcePieceTable = Content.PieceTable;
					DocumentModelCopyOptions copyOptions = new DocumentModelCopyOptions(sourcePieceTable.DocumentStartLogPosition, sourcePieceTable.DocumentEndLogPosition - sourcePieceTable.DocumentStartLogPosition + 1);
					// Shape ids are kept only when the target is a model for export. That same
					// condition makes the temporary model inherit services from the source and
					// makes field updates use CreateModelForExport.
					copyOptions.ShouldCopyShapeId = targetDocumentModel.ModelForExport;
					copyOptions.DefaultPropertiesCopyOptions = DefaultPropertiesCopyOptions.Always;
					if (targetDocumentModel.ModelForExport)
						internalTemp.InheritServicesForExport(DocumentModel);
					DocumentModelCopyCommand copyCommand = new DocumentModelCopyCommand(sourcePieceTable, internalTemp, copyOptions);
					if (targetDocumentModel.ModelForExport)
						copyCommand.UpdateFieldOperationType = UpdateFieldOperationType.CreateModelForExport;
					copyCommand.SuppressFieldsUpdate = true;
					copyCommand.Execute();
				} finally {
					internalTemp.EndUpdate();
				}
				InsertOptions insertOptions = GetInsertOptions(copyManager.FormattingCopyOptions);
				PieceTableInsertContentConvertedToDocumentModelCommand cmd = new PieceTableInsertContentConvertedToDocumentModelCommand(result.Content.PieceTable, internalTemp, DocumentLogPosition.Zero, insertOptions, false);
				cmd.SuppressFormFieldInsertionCheck = true;
				// Track changes are suppressed during insertion, and the previous flag is restored
				// in the finally even if Execute throws.
				bool originalSuppressTrackChanges = targetDocumentModel.SuppressTrackChanges;
				targetDocumentModel.SuppressTrackChanges = true;
				// During insertion, the target's CalculateDocumentVariable event is routed through
				// a router built over the source model, and the handler is removed again in the
				// finally.
				CalculateDocumentVariableEventRouter calculateDocumentVariableRouter = new CalculateDocumentVariableEventRouter(copyManager.SourceModel);
				targetDocumentModel.CalculateDocumentVariable += calculateDocumentVariableRouter.OnCalculateDocumentVariable;
				try {
					cmd.Execute();
				} finally {
					targetDocumentModel.CalculateDocumentVariable -= calculateDocumentVariableRouter.OnCalculateDocumentVariable;
					targetDocumentModel.SuppressTrackChanges = originalSuppressTrackChanges;
				}
				result.Content.PieceTable.FixLastParagraph();
			}
			return result;
		}
		/// <summary>
		/// Delegates to the copy manager's static mapping from formatting copy options to insert
		/// options.
		/// </summary>
		internal InsertOptions GetInsertOptions(FormattingCopyOptions formattingCopyOptions) {
			return DocumentModelCopyManager.GetInsertOptions(formattingCopyOptions);
		}
	}
	#endregion
}
