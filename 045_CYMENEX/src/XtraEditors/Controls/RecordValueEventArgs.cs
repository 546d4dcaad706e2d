/*
 * Event argument types for a lookup editor's popup, value and filter handlers.
 * RecordValueEventArgs holds a record index and a protected ValueCore. Each subclass exposes that
 * value under its own name, read-only or writable depending on whether a handler may replace it.
 * The check box selector arguments convert between selection state and stored values through
 * LookUpListDataAdapter. PopupFilterEventArgs joins a search criterion with a filter criterion.
 */
namespace CYMENEX.XtraEditors.Controls {
	using System;
	using ComponentModel = System.ComponentModel;
	using CYMENEX.Data.Filtering;
	using CYMENEX.XtraEditors.ListControls;

	public class RecordValueEventArgs<TValue> : EventArgs {
		private readonly int recordIndex;

		public RecordValueEventArgs(int recordIndex, TValue value) {
			this.recordIndex = recordIndex;
			this.ValueCore = value;
		}

		public int RecordIndex { get { return recordIndex; } }

		/// <summary>
		/// Protected storage shared by all subclasses, which decide whether handlers can write it.
		/// </summary>
		protected TValue ValueCore;
	}

	public class GetNotInListValueEventArgs : RecordValueEventArgs<object> {
		/// <summary>
		/// The value starts as null and is left for a handler to supply.
		/// </summary>
		public GetNotInListValueEventArgs(string fieldName, int recordIndex) : base(recordIndex, null) {
			this.fieldName = fieldName;
		}
		string fieldName;

		public string FieldName { get { return fieldName; } }

		public object Value { get { return ValueCore; } set { ValueCore = value; } }
	}
	public class PopupSelectionChangingEventArgs : RecordValueEventArgs<bool> {
		public PopupSelectionChangingEventArgs(int recordIndex, bool isSelected) : base(recordIndex, isSelected) { }
		public bool IsSelected { get { return ValueCore; } }
		/// <summary>
		/// Starts false, so the selection change goes ahead unless a handler cancels it.
		/// </summary>
		public bool Cancel { get; set; }
	}
	public class PopupSelectionChangedEventArgs : RecordValueEventArgs<bool> {
		public PopupSelectionChangedEventArgs(int recordIndex, bool isSelected) : base(recordIndex, isSelected) { }
		public bool IsSelected { get { return ValueCore; } }
	}
	public class PopupCheckBoxSelectorMemberValueEventArgs : RecordValueEventArgs<object> {
		public PopupCheckBoxSelectorMemberValueEventArgs(int recordIndex, object value, bool isSelected)
			: base(recordIndex, value) {
			// OriginalValue keeps the value as passed, even after ShouldRaiseCustomEvent
			// overwrites ValueCore.
			OriginalValue = value;
			IsSelected = isSelected;
		}
		public bool IsSelected { get; private set; }
		public object OriginalValue { get; private set; }
		/// <summary>
		/// Replaces Value with true when selected, or with the adapter's unselected value derived
		/// from the original value. Returns false when the original is a bool, so the custom event
		/// is raised only for non-bool values. Value holds the converted result only after this
		/// call.
		/// </summary>
		internal bool ShouldRaiseCustomEvent() {
			ValueCore = IsSelected ? (object)true : LookUpListDataAdapter.GetUnselectedValue(OriginalValue);
			return !(OriginalValue is bool);
		}

		public object Value { get { return ValueCore; } set { ValueCore = value; } }
	}
	public class PopupCheckBoxSelectorMemberIsSelectedEventArgs : RecordValueEventArgs<object> {
		public PopupCheckBoxSelectorMemberIsSelectedEventArgs(int recordIndex, object value)
			: base(recordIndex, value) {
		}
		public object Value { get { return ValueCore; } }
		/// <summary>
		/// Null until a handler assigns IsSelected. While null, the getter falls back to the
		/// adapter's default reading of the value; once assigned, the handler's choice wins.
		/// </summary>
		bool? isSelected;
		public bool IsSelected {
			get {
				if(isSelected.HasValue) return isSelected.Value;
				return LookUpListDataAdapter.DefaultGetIsSelected(ValueCore);
			}
			set { isSelected = value; }
		}
	}
	public class AddNewValueEventArgs : ComponentModel.CancelEventArgs {
		private object newValue;

		public AddNewValueEventArgs() {
			this.newValue = null;
			// A new instance has no value and is not cancelled.
			Cancel = false;
		}

		public object NewValue {
			get { return newValue; }
			set { newValue = value; }
		}
	}

	public class ProcessNewValueEventArgs : EventArgs {
		private object displayValue;
		private bool handled;

		public ProcessNewValueEventArgs(object displayValue) {
			this.displayValue = displayValue;
			// Handled starts false, so the new value is left to default processing unless a
			// handler claims it.
			this.handled = false;
		}

		public object DisplayValue {
			get { return displayValue; }
			set { displayValue = value; }
		}


		public bool Handled {
			get { return handled; }
			set { handled = value; }
		}
	}

	public class PopupFilterEventArgs : EventArgs {
		readonly Lazy<string> searchText;

		public PopupFilterEventArgs(
			CriteriaOperator searchCriteria,
			CriteriaOperator criteria) {
			// The search text is extracted only when first read, and then only once.
			this.searchText = new Lazy<string>(() => GetSearchText(searchCriteria));
			SearchCriteria = searchCriteria;
			Criteria = criteria;
		}

		[ComponentModel.Browsable(false), ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Never)]
		public CriteriaOperator SearchCriteria { get; private set; }

		[ComponentModel.Browsable(false), ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Never)]
		public string SearchText { get { return searchText.Value; } }
		private static string GetSearchText(CriteriaOperator searchCriteria) {
			if(searchCriteria == null) return null;
			FunctionOperator fo = searchCriteria as FunctionOperator;
			// Only a function with exactly two operands, the second a constant, yields text. A
			// non-string constant such as 42 gives null, as does any other criterion shape.
			if(fo != null && fo.Operands.Count == 2 && fo.Operands[1] is OperandValue) {
				return ((OperandValue)fo.Operands[1]).Value as string;
			}
			return null;
		}

		[ComponentModel.Browsable(false), ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Never)]
		public bool SuppressSearchCriteria { get; set; }

		[ComponentModel.Browsable(false), ComponentModel.EditorBrowsable(ComponentModel.EditorBrowsableState.Never)]
		public CriteriaOperator Result {
			get {
				// With SuppressSearchCriteria set, only the filter criterion is used; otherwise
				// the search and filter criteria are combined with And.
				if(SuppressSearchCriteria)
					return Criteria;
				return CriteriaOperator.And(SearchCriteria, Criteria);
			}
		}

		public CriteriaOperator Criteria { get; set; }
	}
}
