/*
 * Carries the data for a cancelable event raised while a calc function is being initialized. The
 * function and its formula provider are fixed in the constructor and exposed through read-only
 * properties. The Cancel flag is inherited from CancelEventArgs.
 */
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinCalcManager.FormulaBuilder
{
	#region FunctionInitializingEventArgs
	public class FunctionInitializingEventArgs : System.ComponentModel.CancelEventArgs
	{
		#region Member Variables 
		private UltraCalcFunction function;
		private IFormulaProvider formulaProvider;
		#endregion // Member Variables 

		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public FunctionInitializingEventArgs( UltraCalcFunction function, IFormulaProvider formulaProvider )
		{
			this.function = function;
			this.formulaProvider = formulaProvider;
		}
		#endregion // Constructor

		#region Properties
		/// <summary>
		/// Function that is being initialized.
		/// </summary>
		public UltraCalcFunction Function
		{
			get { return this.function; }
		}
		/// <summary>
		/// Formula provider passed to the constructor, returned as given; the constructor does no
		/// null check, so this can be null.
		/// </summary>
		public IFormulaProvider FormulaProvider
		{
			get { return this.formulaProvider; }
		}
		#endregion // Properties
	}
	#endregion // FunctionInitializingEventArgs
}
