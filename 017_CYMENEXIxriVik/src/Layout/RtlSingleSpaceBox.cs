/*
 * A single space box marked right-to-left that copies to its own type.
 */
namespace CYMENEX.IxriVik.Layout {
	using CYMENEX.IxriVik.Model;

	public class RtlSingleSpaceBox : SingleSpaceBox {
		public override bool IsRtl { get { return true; } }
		public override Box CreateBox() {
			return new RtlSingleSpaceBox();
		}
	}
}
