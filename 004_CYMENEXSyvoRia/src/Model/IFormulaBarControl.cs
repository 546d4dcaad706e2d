/*
 * Declares a formula bar with an in-place editor, an expand state and enabling. An owner interface
 * adds edit mode, a controller, and events for keys, entry, the OK, cancel and insert-function
 * buttons, and rollback.
 */
using System;
using CYMENEX.Portable;
using CYMENEX.Portable.Input;
using CYMENEX.SyvoRia.Internal;
namespace CYMENEX.SyvoRia.Model {
	public interface IFormulaBarControl {
		ICellInplaceEditor InplaceEditor { get; }
		bool Expanded { get; set; }
		void SetEnabled(bool value);
	}
	public interface IFormulaBarControllerOwner : IFormulaBarControl {
		bool EditMode { get; }
		FormulaBarController Controller { get; }
		event PortableKeyEventHandler KeyDown;
		event EventHandler Enter;
		event EventHandler CancelButtonClick;
		event EventHandler OkButtonClick;
		event EventHandler InsertFunctionButtonClick;
		event EventHandler Rollback;
	}
}
