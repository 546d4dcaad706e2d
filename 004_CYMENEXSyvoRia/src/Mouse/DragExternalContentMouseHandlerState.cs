/*
 * Handles content dragged onto the sheet from outside the control. On each drag move it hit-tests
 * the point to a cell and wraps the dragged data object in paste sources. It then builds a
 * PasteExternalContentCommand and reports Copy if that command can execute there, or None if it
 * cannot. On drop it repeats the same steps and executes the command. Leaving the control returns
 * the handler to its default state. SpreadsheetDataObjectPasteSource adapts the portable paste
 * source to the spreadsheet paste interface by forwarding each call.
 */
using System.Drawing;
using CYMENEX.Portable.Input;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.Office.Commands.Internal;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Mouse {
	#region DragExternalContentMouseHandlerState
	public class DragExternalContentMouseHandlerState : DragContentStandardMouseHandlerStateBase {
		public DragExternalContentMouseHandlerState(SpreadsheetMouseHandler mouseHandler)
			: base(mouseHandler) {
		}
		/// <summary>
		/// No layout detail is requested for this state; ContinueDrag and CommitDrag run their own
		/// page hit test and check it at cell level.
		/// </summary>
		protected internal override DocumentLayoutDetailsLevel HitTestDetailsLevel { get { return DocumentLayoutDetailsLevel.None; } }
		public override void OnDragLeave() {
			// Dragging out of the control ends this state, so a later drag-enter starts again from
			// the default state.
			MouseHandler.SwitchToDefaultState();
		}
		/// <summary>
		/// Copy is the only effect this state reports, so external content is copied into the sheet
		/// and never moved.
		/// </summary>
		protected internal override PortableDragDropEffects CalculateDragDropEffects() {
			return PortableDragDropEffects.Copy;
		}
		protected internal override IPortableDataObject GetDataObject(PortableDragEventArgs e) {
			return e.Data;
		}
		/// <summary>
		/// No data object is built here; the dragged data comes from the event, as GetDataObject
		/// returns e.Data.
		/// </summary>
		protected internal override PortableDataObject CreateDataObject() {
			return null;
		}
		protected internal override PortableDragDropEffects ContinueDrag(Point point, PortableDragDropEffects allowedEffects, IPortableDataObject dataObject) {
			// If the hit test fails or does not reach a cell, position stays InvalidValue and is
			// still passed to the command, whose CanExecute then decides the effect.
			CellPosition position = CellPosition.InvalidValue;
			PortableDragDropEffects result = PortableDragDropEffects.None;
			SpreadsheetHitTestResult hitInfo = Control.InnerControl.ActiveView.CalculatePageHitTest(point);
			if (hitInfo != null && hitInfo.IsValid(DocumentLayoutDetailsLevel.Cell))
				position = hitInfo.CellPosition;
			ISpreadsheetPasteSource pasteSource = new SpreadsheetDataObjectPasteSource(new PortableDataObjectPasteSource(dataObject));
			PasteExternalContentCommand command = new PasteExternalContentCommand(Control, pasteSource, position);
			// The effect is Copy only when the command reports it can paste at this position;
			// otherwise None is returned.
			if (command.CanExecute())
				result = CalculateDragDropEffects();
			return result;
		}
		protected internal override bool CommitDrag(Point point, IPortableDataObject dataObject) {
			CellPosition position = CellPosition.InvalidValue;
			// Repeats the cell hit test from ContinueDrag at the drop point. The paste then runs
			// without a CanExecute check, and true is returned whatever the command did.
			SpreadsheetHitTestResult hitInfo = Control.InnerControl.ActiveView.CalculatePageHitTest(point);
			if (hitInfo != null && hitInfo.IsValid(DocumentLayoutDetailsLevel.Cell))
				position = hitInfo.CellPosition;
			ISpreadsheetPasteSource pasteSource = new SpreadsheetDataObjectPasteSource(new PortableDataObjectPasteSource(dataObject));
			PasteExternalContentCommand command = new PasteExternalContentCommand(Control, pasteSource, position);
			command.Execute();
			return true;
		}
	}
	#endregion
	#region SpreadsheetDataObjectPasteSource
	/// <summary>
	/// Every member forwards to the wrapped PortableDataObjectPasteSource. The constructor guard
	/// rejects null, so inner is always set.
	/// </summary>
	public class SpreadsheetDataObjectPasteSource : ISpreadsheetPasteSource {
		readonly PortableDataObjectPasteSource inner;
		public SpreadsheetDataObjectPasteSource(PortableDataObjectPasteSource inner) {
			Guard.ArgumentNotNull(inner, "inner");
			this.inner = inner;
		}
		public bool ContainsData(string format, bool autoConvert) {
			return inner.ContainsData(format, autoConvert);
		}
		public bool ContainsData(string format) {
			return inner.ContainsData(format);
		}
		public object GetData(string format, bool autoConvert) {
			return inner.GetData(format, autoConvert);
		}
	}
	#endregion
}
