/*
 * Defines editor commands that delete a table or its columns, insert four kinds of section break,
 * and route table cell insert or delete requests. Each section break command differs only in the
 * core command it returns from CreateInsertObjectCommand to the shared
 * TransactedInsertObjectCommand base. The table deletion commands set their enabled and visible
 * state from the current selection. DeleteTableCommand also records which table to delete before
 * the base class modifies the model. The dispatcher base takes its parameters from the UI state
 * passed to ForceExecute, then ExecuteCore calls one of four abstract operations based on the
 * requested cell operation.
 */
using System;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Office.Internal;
using CYMENEX.IxriVik.Bookmarks;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.IxriVik.Fields;
using API = CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.Data.Utils;
using CYMENEX.IxriVik.Utils.Categories;
using System.Drawing.Printing;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Printing;
using CYMENEX.IxriVik.Utils.Categories.Internal;
using CYMENEX.IxriVik.Tables.Native;
using CYMENEX.IxriVik.AutoCorrect;
using CYMENEX.IxriVik.Unsorted;
using CYMENEX.IxriVik.Localization;
using CYMENEX.Pdf;
using CYMENEX.IxriVik.Settings;
using CYMENEX.IxriVik.API.Native;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography.Xml;
using CYMENEX.IxriVik.Layout.Engine;
using System.Drawing.Design;
using CYMENEX.IxriVik.Runner;
using CYMENEX.IxriVik.Bookmarks.Internal;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Model.Implementation;
using CYMENEX.IxriVik.Tables;
using System.ComponentModel;
namespace CYMENEX.IxriVik.Commands {
	#region DeleteTableColumnsMenuCommand

	/// <summary>
	/// Menu-item form of column deletion, which hides itself instead of showing as disabled when it
	/// cannot apply.
	/// </summary>
	public class DeleteTableColumnsMenuCommand : DeleteTableColumnsCommand {
		public DeleteTableColumnsMenuCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties

		[Description("Gets the ID of the DeleteTableColumnsMenuCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.DeleteTableColumnsMenuItem; } }
		/// <summary>
		/// No resource image is named, so the menu item has no picture.
		/// </summary>
		[Description("Gets the name of the resource image corresponding to DeleteTableColumnsMenuCommand.")]
		public override string ImageName { get { return String.Empty; } }
		#endregion
		/// <summary>
		/// A state the base disables is also hidden. Otherwise it stays enabled only if the
		/// selected cells cover entire table columns, and visibility follows that result. For
		/// example, selecting two cells of a three-row column leaves the column partial, so the
		/// item is hidden.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			if (!state.Enabled)
				state.Visible = false;
			else {
				SelectedCellsCollection selectedCells = DocumentModel.Selection.SelectedCells;
				state.Enabled = state.Enabled && selectedCells.IsSelectedEntireTableColumns();
				state.Visible = state.Enabled;
			}
		}
	}
	#endregion
	#region DeleteTableCommand

	public class DeleteTableCommand : DeleteTableCoreCommand {
		public DeleteTableCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the DeleteTableCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.DeleteTable; } }
		#endregion
		/// <summary>
		/// Enabled only when the whole selection lies in a single table. That result is passed as
		/// the default to the tables capability check, and the document protection check for the
		/// selected table runs last.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
			base.UpdateUIStateCore(state);
			Selection selection = DocumentModel.Selection;
			state.Enabled = selection.IsWholeSelectionInOneTable();
			ApplyCommandRestrictionOnEditableControl(state, Options.DocumentCapabilities.Tables, state.Enabled);
			ApplyDocumentProtectionToSelectedTable(state);
		}
		/// <summary>
		/// DeletedTable is assigned before calling the base, so the base operation sees which table
		/// to remove. The UI state requires the selection to lie in one table, so the first
		/// selected cell gives that table.
		/// </summary>
		protected internal override void PerformModifyModel() {
			SelectedCellsCollection selectedCells = DocumentModel.Selection.SelectedCells;
			this.DeletedTable = selectedCells.FirstSelectedCell.Table;
			base.PerformModifyModel();
		}
	}
	#endregion
	#region InsertSectionBreakContinuousCommand

	public class InsertSectionBreakContinuousCommand : TransactedInsertObjectCommand {
		public InsertSectionBreakContinuousCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the InsertSectionBreakContinuousCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertSectionBreakContinuous; } }
		#endregion
		/// <summary>
		/// Only this factory distinguishes the section break commands: it returns the
		/// continuous-break core command bound to the same control.
		/// </summary>
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertSectionBreakContinuousCoreCommand(Control);
		}
	}
	#endregion
	#region InsertSectionBreakEvenPageCommand

	public class InsertSectionBreakEvenPageCommand : TransactedInsertObjectCommand {
		public InsertSectionBreakEvenPageCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the InsertSectionBreakEvenPageCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertSectionBreakEvenPage; } }
		#endregion
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertSectionBreakEvenPageCoreCommand(Control);
		}
	}
	#endregion
	#region InsertSectionBreakNextPageCommand

	public class InsertSectionBreakNextPageCommand : TransactedInsertObjectCommand {
		public InsertSectionBreakNextPageCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the InsertSectionBreakNextPageCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertSectionBreakNextPage; } }
		#endregion
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertSectionBreakNextPageCoreCommand(Control);
		}
	}
	#endregion
	#region InsertSectionBreakOddPageCommand

	public class InsertSectionBreakOddPageCommand : TransactedInsertObjectCommand {
		public InsertSectionBreakOddPageCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the InsertSectionBreakOddPageCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertSectionBreakOddPage; } }
		#endregion
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new InsertSectionBreakOddPageCoreCommand(Control);
		}
	}
	#endregion
	#region InsertDeleteTableCellsDispatcherCommandBase
	/// <summary>
	/// Subclasses implement the four abstract operations, and this base chooses one per execution
	/// from CellsParameters.
	/// </summary>
	public abstract class InsertDeleteTableCellsDispatcherCommandBase : RichEditMenuItemSimpleCommand {
		/// <summary>
		/// Stays null until ForceExecute receives a usable state, and is overwritten on each such
		/// call.
		/// </summary>
		TableCellsParameters cellsParameters;
		protected internal abstract void TableCellsOperationWithShiftToTheHorizontally();
		protected internal abstract void TableCellsOperationWithShiftToTheVertically();
		protected internal abstract void TableCellsOperationWithRow();
		protected internal abstract void TableCellsOperationWithColumn();
		protected InsertDeleteTableCellsDispatcherCommandBase(IRichEditControl control)
			: base(control) {
		}
		public TableCellsParameters CellsParameters { get { return cellsParameters; } }
		/// <summary>
		/// ExecuteCore reads CellsParameters without a null check, so execution must go through
		/// this method. If the state is not a
		/// DefaultValueBasedCommandUIState&lt;TableCellsParameters&gt;, or its Value is null, the
		/// call returns without executing anything.
		/// </summary>
		public override void ForceExecute(ICommandUIState state) {
			DefaultValueBasedCommandUIState<TableCellsParameters> value = state as DefaultValueBasedCommandUIState<TableCellsParameters>;
			if (value == null || value.Value == null)
				return;
			this.cellsParameters = value.Value;
			base.ForceExecute(state);
		}
		protected internal override void ExecuteCore() {
			// Dispatches on the requested operation. Row and column operations act on whole rows
			// or columns, while the two shift cases move neighbouring cells.
			switch (CellsParameters.CellOperation) {
				// The default label shares the horizontal-shift case, so any operation value not
				// listed below runs TableCellsOperationWithShiftToTheHorizontally.
				default:
				case TableCellOperation.ShiftToTheHorizontally:
					TableCellsOperationWithShiftToTheHorizontally();
					break;
				case TableCellOperation.ShiftToTheVertically:
					TableCellsOperationWithShiftToTheVertically();
					break;
				case TableCellOperation.RowOperation:
					TableCellsOperationWithRow();
					break;
				case TableCellOperation.ColumnOperation:
					TableCellsOperationWithColumn();
					break;
			}
		}
		/// <summary>
		/// Empty override: neither the base implementation nor any selection check runs, so the
		/// state is left as the caller provided it.
		/// </summary>
		protected override void UpdateUIStateCore(ICommandUIState state) {
		}
	}
	#endregion
}
