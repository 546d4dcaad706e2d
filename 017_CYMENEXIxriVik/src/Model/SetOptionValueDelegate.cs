/*
 * Generic setter callback that applies one boolean value to an options object of type T.
 */
namespace CYMENEX.IxriVik.Model {
	#region SetOptionValueDelegate
	public delegate void SetOptionValueDelegate<T>(T options, bool value);
	#endregion
}
