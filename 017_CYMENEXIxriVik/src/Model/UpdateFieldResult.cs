/*
 * Outcome of a field update: not updated, updated, or updated with its code deleted.
 */
namespace CYMENEX.IxriVik.Model {
	#region UpdateFieldResult
	public enum UpdateFieldResult {
		FieldNotUpdated,
		FieldUpdated,
		FieldUpdatedAndCodeDeleted
	}
	#endregion
}
