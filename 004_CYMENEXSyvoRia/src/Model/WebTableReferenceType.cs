/*
 * Web table reference kinds numbered from 1, so the default of 0 has no name.
 */
namespace CYMENEX.SyvoRia.Model {
	#region WebTableReferenceType
	public enum WebTableReferenceType {
		Index = 1,
		ID = 2,
		Missing = 3
	}
	#endregion
}
