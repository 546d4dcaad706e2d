/*
 * Whether page borders are layered at the back or the front; Back is the default.
 */
namespace CYMENEX.IxriVik.Model {
	#region PageBordersZOrder
	public enum PageBordersZOrder {
		Back,
		Front
	}
	#endregion
}
