/*
 * Reuses the frame position anchor handling for a floating table under its own opcode. The extra
 * constructor copies both anchors from a floating position info, ready for Write.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Doc {
	#region DocCommandTablePosition
	public class DocCommandTablePosition : DocCommandFramePosition {
		#region Fields
		const short opcode = unchecked((short)0x360D);
		#endregion
		#region C-tors
		public DocCommandTablePosition() {
		}
		public DocCommandTablePosition(TableFloatingPositionInfo info) {
			HorizontalAnchor = info.HorizontalAnchor;
			VerticalAnchor = info.VerticalAnchor;
		}
		#endregion
		#region DocCommandFramePosition Members
		public override short Opcode { get { return opcode; } }
		#endregion
	}
	#endregion
}
