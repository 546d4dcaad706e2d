/*
 * Volatile dependency value kinds numbered 0 to 3.
 */
namespace CYMENEX.SyvoRia.Model {
	#region VolatileDependencyValueType
	public enum VolatileDependencyValueType {
		Boolean,
		Error,
		RealNumber,
		String
	}
	#endregion
}
