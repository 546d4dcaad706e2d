/*
 * Data validation editor contract covering bounds, allowed values, focus, activation and the
 * chosen Value.
 */
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Internal {
	public interface IDataValidationInplaceEditor {
		void SetBounds(Rectangle bounds);
		object Value { get; }
		/// <summary>
		/// Passing null for both arguments is ambiguous between the two overloads and does not
		/// compile.
		/// </summary>
		void SetAllowedValues(List<DataValidationInplaceValue> values, DataValidationInplaceValue activeValue);
		void SetAllowedValues(List<string> values, string activeValue);
		void SetFocus();
		void Activate();
		void Deactivate();
	}
}
