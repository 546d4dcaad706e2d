/*
 * Custom in-place editor kinds, which CreateCustomCellInplaceEditor takes, and an owner interface
 * that raises cell value changes and shows a data validation dialog returning a
 * PortableDialogResult.
 */
using System;
using CYMENEX.Portable;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Internal {
	public enum CustomCellInplaceEditorExpressionType {
		Value,
		Formula,
		Array
	}
	public enum CustomCellInplaceEditorType {
		ComboBox,
		LookUp,
		DateEdit,
		CheckBox,
		Custom
	}
	public interface ICellInplaceEditorCommitControllerOwner {
		void RaiseCellValueChanged(SpreadsheetCellEventArgs args);
		PortableDialogResult ShowDataValidationDialog(string text, string message, string title, DataValidationErrorStyle errorStyle);
	}

}
