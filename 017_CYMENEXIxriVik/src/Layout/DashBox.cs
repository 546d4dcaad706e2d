/*
 * A text box that reports itself as a dash box and is never merged with neighbouring boxes.
 */
namespace CYMENEX.IxriVik.Layout {
	using CYMENEX.IxriVik.Internal;
	using CYMENEX.IxriVik.Model;

	public class DashBox : TextBox {
		#region Properties
		public override bool IsDashBox { get { return true; } }
		#endregion
		#region CanBeMerged
		public override bool CanBeMerged { get { return false; } }
		#endregion
		public override Box CreateBox() {
			// Returns a new DashBox so that a copy keeps the dash behaviour.
			return new DashBox();
		}
	}
}
