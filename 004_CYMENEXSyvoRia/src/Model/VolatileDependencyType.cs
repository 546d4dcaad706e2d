/*
 * Volatile dependency kinds: OLAPFormulas 0 and RealTimeData 1.
 */
namespace CYMENEX.SyvoRia.Model {
	#region VolatileDependencyType
	public enum VolatileDependencyType {
		OLAPFormulas = 0,
		RealTimeData = 1
	}
	#endregion
}
