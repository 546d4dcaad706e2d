/*
 * Volatile reference states numbered 0 to 2, with Unknown last.
 */
namespace CYMENEX.SyvoRia.Model {
	#region VolatileReferenceStatus
	public enum VolatileReferenceStatus {
		NoVolatileReferences = 0,
		HasVolatileReference = 1,
		Unknown = 2
	}
	#endregion
}
