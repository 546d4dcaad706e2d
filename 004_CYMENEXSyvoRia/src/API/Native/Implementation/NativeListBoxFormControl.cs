/*
 * Wraps a model list box for the public API, translating between the API's zero-based item indices
 * and the model's one-based SelectedItem and SelectedItems values. In single-selection mode the
 * choice is kept in SelectedItem; in other modes it is kept in the SelectedItems list, so every
 * selection member first checks SelectionMode to pick the store. Source and linked ranges are
 * converted to and from model expressions by base-class helpers.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using CYMENEX.Spreadsheet;

namespace CYMENEX.SyvoRia.API.Native.Implementation {
	#region NativeListBoxFormControl
	class NativeListBoxFormControl : NativeFormControl, ListBoxFormControl {
		internal NativeListBoxFormControl(CYMENEX.SyvoRia.Model.ListBoxFormControl modelFormControl, NativeWorksheet worksheet)
			: base(modelFormControl, worksheet) {
		}
		internal new CYMENEX.SyvoRia.Model.ListBoxFormControl ModelFormControl { get { return (CYMENEX.SyvoRia.Model.ListBoxFormControl)base.ModelFormControl; } }
		public override FormControlType FormControlType { get { return FormControlType.ListBox; } }

		#region ListBoxFormControl members

		public FormControlSelectionMode SelectionMode {
			get {
				CheckValid();
				return (FormControlSelectionMode)ModelFormControl.SelectionType;
			}
			set {
				CheckValid();
				if(value == SelectionMode)
					return;
				// Switching to Single collapses a multi-selection to its smallest item: model
				// items {5, 2, 7} become SelectedItem 2, which SelectedIndex reports as 1.
				if(value == FormControlSelectionMode.Single) {
					List<int> selectedItems = ModelFormControl.SelectedItems;
					if(selectedItems.Count > 0) {
						int index = selectedItems.Min();
						selectedItems.Clear();
						ModelFormControl.SelectedItem = index;
					} 
				}
				// The cast assumes the API and model selection enums share numeric values.
				ModelFormControl.SelectionType = (CYMENEX.SyvoRia.Model.SelectionType)value;
			}
		}
		public int[] SelectedIndices {
			get {
				CheckValid();
				// Converts to zero-based and sorts: model items {5, 2, 7} come back as [1, 4, 6].
				int[] result = ModelFormControl.SelectedItems.Select(n => n - 1).ToArray();
				Array.Sort(result);
				return result;
			}
		}
		public void SetSelected(int index, bool value) {
			int modelIndex = index + 1;
			if (SelectionMode == FormControlSelectionMode.Single) {
				ModelFormControl.SelectedItems.Clear();
				// Deselecting in single mode stores model 0 whatever index is passed, and
				// SelectedIndex then reads 0 - 1 = -1.
				ModelFormControl.SelectedItem = value ? modelIndex : 0;
			} else {
				List<int> selectedItems = ModelFormControl.SelectedItems;
				if (value) {
					// The Contains check keeps each index in the list at most once.
					if (!selectedItems.Contains(modelIndex))
						selectedItems.Add(modelIndex);
				} else
					selectedItems.Remove(modelIndex);
			}
		}
		public CYMENEX.Spreadsheet.CellRange SourceRange {
			get {
				CheckValid();
				return ExpressionToRange(ModelFormControl.InputRange);
			}
			set {
				CheckValid();
				ModelFormControl.InputRange = RangeToExpression(value);
			}
		}
		public int SelectedIndex {
			get {
				CheckValid();
				if (SelectionMode == FormControlSelectionMode.Single)
					return ModelFormControl.SelectedItem - 1;
				else
					return ModelFormControl.SelectedItems.DefaultIfEmpty().Min() - 1;
			}
			set {
				CheckValid();
				if (SelectionMode == FormControlSelectionMode.Single)
					ModelFormControl.SelectedItem = value + 1;
				else {
					List<int> selectedItems = ModelFormControl.SelectedItems;
					// In multi mode, setting this property replaces the whole selection with that
					// one item.
					selectedItems.Clear();
					selectedItems.Add(value + 1);
				}
			}
		}
		public CYMENEX.Spreadsheet.CellRange LinkedCell {
			get {
				CheckValid();
				return ExpressionToRange(ModelFormControl.CellLink);
			}
			set {
				CheckValid();
				ModelFormControl.CellLink = RangeToExpression(value);
			}
		}
		public bool Shading3D {
			get { 
				CheckValid();
				return ModelFormControl.Use3DShading; 
			} 
			set {
				CheckValid();
				ModelFormControl.Use3DShading = value; 
			}
		}
		#endregion
	}
	#endregion
}
