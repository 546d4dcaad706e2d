/*
 * Callback that receives a VariantValue and returns nothing.
 */
namespace CYMENEX.SyvoRia.Model {
	#region SetValueDelegate
	public delegate void SetValueDelegate(VariantValue value);
	#endregion
}
