/*
 * Three retrieval modes numbered from 1, so the enum's default of 0 has no name.
 */
namespace CYMENEX.SyvoRia.Model {
	#region RetrievingExternalInfoType
	public enum RetrievingExternalInfoType {
		RetrieveAsRequired = 1,
		RetrieveOnRefresh = 2,
		NeverRetrieve = 3
	}
	#endregion
}
