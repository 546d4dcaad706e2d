/*
 * Keeps the public-API list of form-control wrappers for one worksheet and sends every add and
 * remove through the underlying model worksheet. Each typed Add method casts the result of one of
 * three AddFormControl overloads. Each overload checks its input, runs a CreateFormControlCommand
 * inside a workbook update, hands the result to the model worksheet, and then reads the new
 * wrapper from the end of innerList. Within this class, only the internal Core methods change
 * innerList itself; Remove, RemoveAt and Clear act on the model and flag wrappers invalid. Setting
 * validity on the collection passes the same value to every wrapper it holds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Utils;
using CYMENEX.SyvoRia.Localization;
using ModelWorksheet = CYMENEX.SyvoRia.Model.Worksheet;
using FormControl = CYMENEX.Spreadsheet.FormControl;
using FormControlCollection = CYMENEX.Spreadsheet.FormControlCollection;
using FormControlType = CYMENEX.Spreadsheet.FormControlType;
using ButtonFormControl = CYMENEX.Spreadsheet.ButtonFormControl;
using CheckBoxFormControl = CYMENEX.Spreadsheet.CheckBoxFormControl;
using ComboBoxFormControl = CYMENEX.Spreadsheet.ComboBoxFormControl;
using GroupBoxFormControl = CYMENEX.Spreadsheet.GroupBoxFormControl;
using LabelFormControl = CYMENEX.Spreadsheet.LabelFormControl;
using ListBoxFormControl = CYMENEX.Spreadsheet.ListBoxFormControl;
using RadioButtonFormControl = CYMENEX.Spreadsheet.RadioButtonFormControl;
using ScrollbarFormControl = CYMENEX.Spreadsheet.ScrollbarFormControl;
using SpinnerFormControl = CYMENEX.Spreadsheet.SpinnerFormControl;
using CellRange = CYMENEX.Spreadsheet.CellRange;
using Cell = CYMENEX.Spreadsheet.Cell;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	class NativeFormControlCollection : NativeObjectBase, FormControlCollection {
		/// <summary>
		/// Owning worksheet: the source of the model worksheet, the workbook and the cell grid, and
		/// the reference that any passed cell or range must equal.
		/// </summary>
		readonly NativeWorksheet worksheet;
		/// <summary>
		/// Holds the wrappers in the order the Core methods insert them; the AddFormControl
		/// overloads expect the newest wrapper in the last slot.
		/// </summary>
		readonly List<NativeFormControl> innerList;
		internal NativeFormControlCollection(NativeWorksheet worksheet) {
			this.worksheet = worksheet;
			this.innerList = new List<NativeFormControl>();
		}
		/// <summary>
		/// No IsValid filter is applied here, so an invalidated wrapper still in the list can be
		/// returned; an index out of range throws from the list indexer.
		/// </summary>
		public FormControl this[int index] { get { CheckValid(); return innerList[index]; } }
		/// <summary>
		/// Every typed Add method forwards a type tag to an AddFormControl overload and casts the
		/// result; if the wrapper created for that tag had another type, the cast would throw
		/// InvalidCastException.
		/// </summary>
		public ButtonFormControl AddButton(CellRange targetRange) {
			return (ButtonFormControl)AddFormControl(FormControlType.Button, targetRange);
		}
		public ButtonFormControl AddButton(Cell topLeftCell, float width, float height) {
			return (ButtonFormControl)AddFormControl(FormControlType.Button, topLeftCell, width, height);
		}
		public ButtonFormControl AddButton(float x, float y, float width, float height) {
			return (ButtonFormControl)AddFormControl(FormControlType.Button, x, y, width, height);
		}
		public CheckBoxFormControl AddCheckBox(CellRange targetRange) {
			return (CheckBoxFormControl)AddFormControl(FormControlType.CheckBox, targetRange);
		}
		public CheckBoxFormControl AddCheckBox(Cell topLeftCell, float width, float height) {
			return (CheckBoxFormControl)AddFormControl(FormControlType.CheckBox, topLeftCell, width, height);
		}
		public CheckBoxFormControl AddCheckBox(float x, float y, float width, float height) {
			return (CheckBoxFormControl)AddFormControl(FormControlType.CheckBox, x, y, width, height);
		}
		public ComboBoxFormControl AddComboBox(CellRange targetRange) {
			return (ComboBoxFormControl)AddFormControl(FormControlType.ComboBox, targetRange);
		}
		public ComboBoxFormControl AddComboBox(Cell topLeftCell, float width, float height) {
			return (ComboBoxFormControl)AddFormControl(FormControlType.ComboBox, topLeftCell, width, height);
		}
		public ComboBoxFormControl AddComboBox(float x, float y, float width, float height) {
			return (ComboBoxFormControl)AddFormControl(FormControlType.ComboBox, x, y, width, height);
		}
		public GroupBoxFormControl AddGroupBox(CellRange targetRange) {
			return (GroupBoxFormControl)AddFormControl(FormControlType.GroupBox, targetRange);
		}
		public GroupBoxFormControl AddGroupBox(Cell topLeftCell, float width, float height) {
			return (GroupBoxFormControl)AddFormControl(FormControlType.GroupBox, topLeftCell, width, height);
		}
		public GroupBoxFormControl AddGroupBox(float x, float y, float width, float height) {
			return (GroupBoxFormControl)AddFormControl(FormControlType.GroupBox, x, y, width, height);
		}
		public LabelFormControl AddLabel(CellRange targetRange) {
			return (LabelFormControl)AddFormControl(FormControlType.Label, targetRange);
		}
		public LabelFormControl AddLabel(Cell topLeftCell, float width, float height) {
			return (LabelFormControl)AddFormControl(FormControlType.Label, topLeftCell, width, height);
		}
		public LabelFormControl AddLabel(float x, float y, float width, float height) {
			return (LabelFormControl)AddFormControl(FormControlType.Label, x, y, width, height);
		}
		public ListBoxFormControl AddListBox(CellRange targetRange) {
			return (ListBoxFormControl)AddFormControl(FormControlType.ListBox, targetRange);
		}
		public ListBoxFormControl AddListBox(Cell topLeftCell, float width, float height) {
			return (ListBoxFormControl)AddFormControl(FormControlType.ListBox, topLeftCell, width, height);
		}
		public ListBoxFormControl AddListBox(float x, float y, float width, float height) {
			return (ListBoxFormControl)AddFormControl(FormControlType.ListBox, x, y, width, height);
		}
		public RadioButtonFormControl AddRadioButton(CellRange targetRange) {
			return (RadioButtonFormControl)AddFormControl(FormControlType.RadioButton, targetRange);
		}
		public RadioButtonFormControl AddRadioButton(Cell topLeftCell, float width, float height) {
			return (RadioButtonFormControl)AddFormControl(FormControlType.RadioButton, topLeftCell, width, height);
		}
		public RadioButtonFormControl AddRadioButton(float x, float y, float width, float height) {
			return (RadioButtonFormControl)AddFormControl(FormControlType.RadioButton, x, y, width, height);
		}
		public ScrollbarFormControl AddScrollbar(CellRange targetRange) {
			return (ScrollbarFormControl)AddFormControl(FormControlType.Scrollbar, targetRange);
		}
		public ScrollbarFormControl AddScrollbar(Cell topLeftCell, float width, float height) {
			return (ScrollbarFormControl)AddFormControl(FormControlType.Scrollbar, topLeftCell, width, height);
		}
		public ScrollbarFormControl AddScrollbar(float x, float y, float width, float height) {
			return (ScrollbarFormControl)AddFormControl(FormControlType.Scrollbar, x, y, width, height);
		}
		public SpinnerFormControl AddSpinner(CellRange targetRange) {
			return (SpinnerFormControl)AddFormControl(FormControlType.Spinner, targetRange);
		}
		public SpinnerFormControl AddSpinner(Cell topLeftCell, float width, float height) {
			return (SpinnerFormControl)AddFormControl(FormControlType.Spinner, topLeftCell, width, height);
		}
		public SpinnerFormControl AddSpinner(float x, float y, float width, float height) {
			return (SpinnerFormControl)AddFormControl(FormControlType.Spinner, x, y, width, height);
		}
		FormControl AddFormControl(FormControlType controlType, CellRange targetRange) {
			CheckValid();
			Guard.ArgumentNotNull(targetRange, "targetRange");
			// A range from another worksheet is rejected before any model change, so nothing has
			// to be undone.
			if (!targetRange.Worksheet.Equals(worksheet))
				SpreadsheetExceptions.ThrowInvalidOperationException(SyvoRiaStringId.Msg_ErrorUseRangeFromAnotherWorksheet);
			// BeginUpdate and EndUpdate group the command, the model addition and both anchor
			// assignments into one update; the finally block keeps the pair balanced when any step
			// throws.
			worksheet.ModelWorkbook.BeginUpdate();
			try
			{
				ModelWorksheet modelWorksheet = worksheet.ModelWorksheet;
				// The API enum is cast straight to the model enum, so both enums must use the same
				// numeric value for each control kind.
				CreateFormControlCommand command = new CreateFormControlCommand(modelWorksheet, (CYMENEX.SyvoRia.Model.FormControlType)controlType);
				command.Execute();
				 modelWorksheet.AddFormControl(command.Result);
				// The result is read from the last slot, so this line is correct only when the
				// model addition has already appended the matching wrapper to innerList.
				FormControl formControl = innerList[Count - 1];
				// Anchors are taken from this worksheet's own cell grid at the range corners; a
				// range spanning rows 2 to 5 and columns 1 to 3 gives the cell at (2, 1) as
				// top-left and the cell at (5, 3) as bottom-right.
				formControl.TopLeftCell = ((CellRange)worksheet.Cells)[targetRange.TopRowIndex, targetRange.LeftColumnIndex];
				formControl.BottomRightCell = ((CellRange)worksheet.Cells)[targetRange.BottomRowIndex, targetRange.RightColumnIndex];
				return formControl;
			}
			finally
			{
				worksheet.ModelWorkbook.EndUpdate();
			}
		}
		FormControl AddFormControl(FormControlType controlType, Cell topLeftCell, float width, float height) {
			CheckValid();
			Guard.ArgumentNotNull(topLeftCell, "targetRange");
			if (!topLeftCell.Worksheet.Equals(worksheet))
				SpreadsheetExceptions.ThrowInvalidOperationException(SyvoRiaStringId.Msg_ErrorUseRangeFromAnotherWorksheet);
			worksheet.ModelWorkbook.BeginUpdate();
			try {
				// Width and height arrive in API units and are converted with the workbook's units
				// before the command receives them.
				float modelUnitWidth = UnitsToModelUnitsF(width);
				float modelUnitHeight = UnitsToModelUnitsF(height);
				ModelWorksheet modelWorksheet = worksheet.ModelWorksheet;
				CreateFormControlCommand command = new CreateFormControlCommand(modelWorksheet, (CYMENEX.SyvoRia.Model.FormControlType)controlType, modelUnitWidth, modelUnitHeight);
				command.Execute();
				modelWorksheet.AddFormControl(command.Result);
				FormControl formControl = innerList[Count - 1];
				// Only the top-left anchor is set afterwards; the size has already gone into the
				// command.
				formControl.TopLeftCell = topLeftCell;
				return formControl;
			}
			finally {
				worksheet.ModelWorkbook.EndUpdate();
			}
		}
		FormControl AddFormControl(FormControlType controlType, float x, float y, float width, float height) {
			// There is no worksheet check, because absolute coordinates carry no worksheet of
			// their own.
			CheckValid();
			worksheet.ModelWorkbook.BeginUpdate();
			try {
				// All four values go through the same unit conversion, so position and size stay
				// in one unit system.
				float modelUnitX = UnitsToModelUnitsF(x);
				float modelUnitY = UnitsToModelUnitsF(y);
				float modelUnitWidth = UnitsToModelUnitsF(width);
				float modelUnitHeight = UnitsToModelUnitsF(height);
				ModelWorksheet modelWorksheet = worksheet.ModelWorksheet;
				CreateFormControlCommand command = new CreateFormControlCommand(modelWorksheet, (CYMENEX.SyvoRia.Model.FormControlType)controlType, modelUnitX, modelUnitY, modelUnitWidth, modelUnitHeight);
				command.Execute();
				modelWorksheet.AddFormControl(command.Result);
				return innerList[Count - 1];
			}
			finally {
				worksheet.ModelWorkbook.EndUpdate();
			}
		}
		/// <summary>
		/// Delegates to the owning workbook; every position and size in the Add overloads passes
		/// through this method.
		/// </summary>
		protected float UnitsToModelUnitsF(float value) {
			return worksheet.NativeWorkbook.UnitsToModelUnitsF(value);
		}
		public bool Remove(FormControl formControl) {
			CheckValid();
			// A null control, or one of another implementation type, gets -1 from IndexOf, so the
			// method returns false instead of throwing.
			int index = IndexOf(formControl);
			if (index == -1)
				return false;
			RemoveAt(index);
			return true;
		}
		public void RemoveAt(int index) {
			CheckValid();
			NativeFormControl nativeFormControl = innerList[index];
			// The drawing is removed from the model only while the wrapper is still valid, and the
			// wrapper is then marked invalid, so a repeated call at the same index does nothing.
			if (nativeFormControl.IsValid) {
				worksheet.ModelWorksheet.RemoveDrawing(nativeFormControl.ModelDrawing, true);
				nativeFormControl.IsValid = false;
			}
		}
		public void Clear() {
			CheckValid();
			// One document-model update wraps all removals.
			worksheet.DocumentModel.BeginUpdate();
			try {
				int count = Count;
				// Walking from the end keeps the indices still to be visited valid, even if each
				// removal shrinks innerList.
				for (int i = count - 1; i >= 0; i--)
					RemoveAt(i);
			}
			finally {
				worksheet.DocumentModel.EndUpdate();
			}
		}
		public bool Contains(FormControl formControl) {
			CheckValid();
			return IndexOf(formControl) != -1;
		}
		public int IndexOf(FormControl formControl) {
			CheckValid();
			// The as-cast turns a null or foreign implementation into null, and that case yields
			// -1.
			NativeFormControl nativeFormControl = formControl as NativeFormControl;
			if (nativeFormControl != null)
				return innerList.IndexOf(nativeFormControl);
			else
				return -1;
		}
		public FormControl GetFormControlById(int id) {
			CheckValid();
			// Returns the first valid wrapper with a matching Id, or null; invalidated wrappers
			// still in the list are skipped.
			foreach (NativeFormControl formControl in innerList) {
				if (formControl.Id == id && formControl.IsValid)
					return formControl;
			}
			return null;
		}
		public IList<FormControl> GetFormControlsByName(string formControlName) {
			CheckValid();
			List<FormControl>  result = new List<FormControl>();
			foreach (NativeFormControl nativeFormControl in innerList) {
				// Names match by ordinal, case-sensitive string equality, and only valid wrappers
				// are taken; with no match the result is an empty list, never null.
				if (nativeFormControl.Name == formControlName && nativeFormControl.IsValid)
					result.Add(nativeFormControl);
			}
			return result;
		}
		public IEnumerator<FormControl> GetEnumerator() {
			CheckValid();
			// Wraps the list's own enumerator and returns each NativeFormControl through its
			// FormControl interface.
			return new EnumeratorConverter<NativeFormControl, FormControl>(innerList.GetEnumerator(),
				delegate (NativeFormControl item) { return item; });
		}
		IEnumerator IEnumerable.GetEnumerator() {
			CheckValid();
			return innerList.GetEnumerator();
		}
		public void CopyTo(Array array, int index) {
			CheckValid();
			// Copies a snapshot of all wrappers, valid or not, starting at index in the target;
			// Array.Copy throws if the target is too short or has an incompatible element type.
			Array.Copy(innerList.ToArray(), 0, array, index, innerList.Count);
		}
		public int Count { get { CheckValid(); return innerList.Count; } }
		public bool IsSynchronized { get { CheckValid(); return ((ICollection)innerList).IsSynchronized; } }
		public object SyncRoot { get { CheckValid(); return ((ICollection)innerList).SyncRoot; } }
		#region collection implementation
		/// <summary>
		/// The Core methods change innerList directly, with no CheckValid call and no model call.
		/// </summary>
		internal void AddCore(NativeFormControl item) {
			innerList.Add(item);
		}
		internal void InsertCore(int index, NativeFormControl item) {
			innerList.Insert(index, item);
		}
		internal void RemoveCore(NativeFormControl item) {
			innerList.Remove(item);
		}
		internal void ClearCore() {
			innerList.Clear();
		}
		#endregion
		#region Setting NativeObjectBase members
		/// <summary>
		/// The base state is set first, and then the same flag is passed to every held wrapper.
		/// </summary>
		protected override void SetIsValid(bool value) {
			base.SetIsValid(value);
			foreach (NativeFormControl item in innerList)
				item.IsValid = value;
		}
		#endregion
	}
}
