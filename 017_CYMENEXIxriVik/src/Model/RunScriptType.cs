/*
 * Six letterform families for a run; Roman is 0 and the default.
 */
namespace CYMENEX.IxriVik.Model {
	#region RunScriptType
	public enum RunScriptType {
		Roman,
		DoubleStruck,
		Fraktur,
		Monospace,
		SansSerif, 
		Script
	}
	#endregion
}
