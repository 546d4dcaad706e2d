/*
 * Carries the data for a cancelable event raised while an operand is being initialized. It holds
 * the operand's name, an untyped context object and the formula provider. All three are set once
 * in the constructor and exposed read-only, and the Cancel flag comes from CancelEventArgs.
 */
using Infragistics.Win.CalcEngine;

namespace Infragistics.Win.UltraWinCalcManager.FormulaBuilder
{
	#region OperandInitializingEventArgs
	public class OperandInitializingEventArgs : System.ComponentModel.CancelEventArgs
	{
		#region Member Variables 
		private string operandName;
		/// <summary>
		/// Typed as object, so handlers must cast it; this class puts no constraint on its runtime
		/// type.
		/// </summary>
		private object operandContext;
		private IFormulaProvider formulaProvider;
		#endregion // Member Variables 

		#region Constructor
		/// <summary>
		/// Constructor.
		/// </summary>
		public OperandInitializingEventArgs( string operandName, object operandContext, IFormulaProvider formulaProvider )
		{
			this.operandName = operandName;
			this.operandContext = operandContext;
			this.formulaProvider = formulaProvider;
		}
		#endregion // Constructor

		#region Properties
		/// <summary>
		/// Operand name.
		/// </summary>
		public string OperandName
		{
			get { return this.operandName; }
		}
		/// <summary>
		/// Operand context.
		/// </summary>
		public object OperandContext
		{
			get { return this.operandContext; }
		}
		/// <summary>
		/// Returns the provider exactly as passed to the constructor, which accepts null.
		/// </summary>
		public IFormulaProvider FormulaProvider
		{
			get { return this.formulaProvider; }
		}
		#endregion // Properties
	}
	#endregion // OperandInitializingEventArgs
}
