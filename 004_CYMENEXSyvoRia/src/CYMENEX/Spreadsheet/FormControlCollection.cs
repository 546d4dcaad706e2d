/*
 * Collection of a sheet's form controls, with creation methods for nine control kinds, each in
 * three placement forms, plus removal, membership tests, index lookup and search by id or name.
 * Each Add method returns the specific control interface for its kind instead of the base
 * FormControl.
 */
namespace CYMENEX.Spreadsheet {
	using System.Collections.Generic;
	using CYMENEX.Office.Shapes;
	using CYMENEX.Printing.Core;

	public interface FormControlCollection : CYMENEX.Office.ISimpleCollection<FormControl> {
		/// <summary>
		/// This first placement form takes a target cell range, the second takes a top-left cell
		/// with an explicit width and height, and the third takes absolute x, y, width and height.
		/// The same three forms repeat, in this order, for every control kind below.
		/// </summary>
		ButtonFormControl AddButton(Spreadsheet.CellRange targetRange);
		ButtonFormControl AddButton(Cell topLeftCell, float width, float height);
		ButtonFormControl AddButton(float x, float y, float width, float height);
		CheckBoxFormControl AddCheckBox(Spreadsheet.CellRange targetRange);
		CheckBoxFormControl AddCheckBox(Cell topLeftCell, float width, float height);
		CheckBoxFormControl AddCheckBox(float x, float y, float width, float height);
		ComboBoxFormControl AddComboBox(Spreadsheet.CellRange targetRange);
		ComboBoxFormControl AddComboBox(Cell topLeftCell, float width, float height);
		ComboBoxFormControl AddComboBox(float x, float y, float width, float height);
		GroupBoxFormControl AddGroupBox(Spreadsheet.CellRange targetRange);
		GroupBoxFormControl AddGroupBox(Cell topLeftCell, float width, float height);
		GroupBoxFormControl AddGroupBox(float x, float y, float width, float height);
		LabelFormControl AddLabel(Spreadsheet.CellRange targetRange);
		LabelFormControl AddLabel(Cell topLeftCell, float width, float height);
		LabelFormControl AddLabel(float x, float y, float width, float height);
		ListBoxFormControl AddListBox(Spreadsheet.CellRange targetRange);
		ListBoxFormControl AddListBox(Cell topLeftCell, float width, float height);
		ListBoxFormControl AddListBox(float x, float y, float width, float height);
		RadioButtonFormControl AddRadioButton(Spreadsheet.CellRange targetRange);
		RadioButtonFormControl AddRadioButton(Cell topLeftCell, float width, float height);
		RadioButtonFormControl AddRadioButton(float x, float y, float width, float height);
		ScrollbarFormControl AddScrollbar(Spreadsheet.CellRange targetRange);
		ScrollbarFormControl AddScrollbar(Cell topLeftCell, float width, float height);
		ScrollbarFormControl AddScrollbar(float x, float y, float width, float height);
		SpinnerFormControl AddSpinner(Spreadsheet.CellRange targetRange);
		SpinnerFormControl AddSpinner(Cell topLeftCell, float width, float height);
		SpinnerFormControl AddSpinner(float x, float y, float width, float height);
		bool Remove(FormControl formControl);
		void RemoveAt(int index);
		void Clear();
		bool Contains(FormControl formControl);
		int IndexOf(FormControl formControl);
		/// <summary>
		/// GetFormControlById yields a single control, whereas GetFormControlsByName yields an
		/// IList, so a search by name can return several matches.
		/// </summary>
		FormControl GetFormControlById(int id);
		IList<FormControl> GetFormControlsByName(string formControlName);
	}
}
