/*
 * Editable parameter record that is also a filter parameter and raises property change
 * notifications. It exposes an Expression and can take its values from another parameter.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using CYMENEX.Data;
using CYMENEX.Data.Controls.ExpressionEditor;
using CYMENEX.XtraEditors.Filtering;
using CYMENEX.DataAccess.Native.Json;
using CYMENEX.DataAccess.Native.ParametersGrid;
using CYMENEX.DataAccess.Wizard;

namespace CYMENEX.DataAccess.UI {
	public interface IParameterViewModel : IParameter, IFilterParameter, INotifyPropertyChanged {
		/// <summary>
		/// The new modifier hides the inherited members of the same name, so callers typed to this
		/// interface also get a setter.
		/// </summary>
		new string QueryName { get; set; }
		new bool IsExpression { get; set; }
		Expression Expression { get; }
		void ApplyParameter(IParameter parameter, bool applyType);
	}
}
