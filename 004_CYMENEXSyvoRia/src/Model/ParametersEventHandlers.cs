/*
 * Parameter collection payloads: the base class holds the affected SpreadsheetParameter, and the
 * insert variant adds its position. The base constructor checks the parameter before the derived
 * constructor checks the index.
 */
using System;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	public class ParametersCollectionChangedEventArgs : EventArgs {
		public ParametersCollectionChangedEventArgs(SpreadsheetParameter parameter) {
			Guard.ArgumentNotNull(parameter, "parameter");
			this.Parameter = parameter;
		}
		#region Properties
		public SpreadsheetParameter Parameter { get; }
		#endregion
	}
	public class ParameterInsertedEventArgs : ParametersCollectionChangedEventArgs {
		public ParameterInsertedEventArgs(int index, SpreadsheetParameter parameter) : base(parameter) {
			Guard.ArgumentNonNegative(index, "index");
			this.Index = index;
		}
		#region Properties
		public int Index { get; }
		#endregion
	}
}
