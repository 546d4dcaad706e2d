
/*
 * Defines an auto-fill operation class whose only member is an empty parameterless constructor.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	public class RangeAutoFillOperation {
		#region Constructors
		public RangeAutoFillOperation() {
		}
		#endregion
	}
}
