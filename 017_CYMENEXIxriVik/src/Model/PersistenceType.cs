/*
 * Four persistence kinds, numbered 0 to 3 in declared order.
 */
namespace CYMENEX.IxriVik.Model {
	#region PersistenceType
	public enum PersistenceType {
		PersistPropertyBag,
		PersistStorage,
		PersistStream,
		PersistStreamInit
	}
	#endregion
}
