/*
 * Ends in-place editing by committing the editor's content. The base class passes two flags to
 * CommitBase and stores whether the commit succeeded. The three subclasses differ only in those
 * flags. The plain end-edit command sets neither. The multiple-cells command fills the selection
 * without an array formula. The array-formula command sets both. Callers read CommitSuccessfull
 * after execution to learn whether the editor accepted the value.
 */
using System.ComponentModel;
using CYMENEX.Utils.Commands;
using CYMENEX.SyvoRia.Localization;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Commands {
	#region InplaceEndEditCommandBase (abstract class)
	public abstract class InplaceEndEditCommandBase : InplaceEditorSimpleCommand {
		protected InplaceEndEditCommandBase(ISpreadsheetControl control) : base(control) { }
		/// <summary>
		/// False until ExecuteCore runs, then holds CommitBase's result from the latest run.
		/// </summary>
		public bool CommitSuccessfull { get; protected set; }
		#region Properties
		/// <summary>
		/// Passed as the first CommitBase argument; true means the value goes to the selection
		/// rather than one cell.
		/// </summary>
		protected abstract bool FillSelection { get; }
		protected abstract bool EnterArrayFormula { get; }
		#endregion
		protected internal override void ExecuteCore() {
			CheckExecutedAtUIThread();
			// The flag values come from the subclass, so this one line serves all three end-edit
			// commands.
			CommitSuccessfull = InplaceEditor.CommitBase(FillSelection, EnterArrayFormula);
		}
	}
	#endregion
	#region InplaceEndEditCommand
	public class InplaceEndEditCommand : InplaceEndEditCommandBase {
		public InplaceEndEditCommand(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.InplaceEndEdit; } }
		/// <summary>
		/// Commits to the edited cell alone, with no array formula.
		/// </summary>
		protected override bool FillSelection { get { return false; } }
		protected override bool EnterArrayFormula { get { return false; } }
		#endregion
	}
	#endregion
	#region InplaceEndEditEnterToMultipleCellsCommand
	public class InplaceEndEditEnterToMultipleCellsCommand : InplaceEndEditCommandBase {
		public InplaceEndEditEnterToMultipleCellsCommand(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.InplaceEndEditEnterToMultipleCells; } }
		/// <summary>
		/// Fills the selection with the entry but does not enter it as an array formula.
		/// </summary>
		protected override bool FillSelection { get { return true; } }
		protected override bool EnterArrayFormula { get { return false; } }
		#endregion
	}
	#endregion
	#region InplaceEndEditEnterArrayFormulaCommand
	public class InplaceEndEditEnterArrayFormulaCommand : InplaceEndEditCommandBase {
		public InplaceEndEditEnterArrayFormulaCommand(ISpreadsheetControl control)
			: base(control) {
		}
		#region Properties
		[Description("")]
		public override SpreadsheetCommandId Id { get { return SpreadsheetCommandId.InplaceEndEditEnterArrayFormula; } }
		/// <summary>
		/// Both flags set, so the entry is committed over the selection as an array formula.
		/// </summary>
		protected override bool FillSelection { get { return true; } }
		protected override bool EnterArrayFormula { get { return true; } }
		#endregion
	}
	#endregion
}
