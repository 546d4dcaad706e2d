using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.Rtf {
	/// <summary>
	/// Supplies the aspect-lock default chosen by the caller and always turns on export of the
	/// common locks.
	/// </summary>
	internal class RtfGraphicalObjectFrameLockingHelper : RtfCommonDrawingLocksHelper<GraphicalObjectFrameLocking> {
		readonly bool noChangeAspectDefaultValue;
		public RtfGraphicalObjectFrameLockingHelper(IxriVik.Model.PieceTable pieceTable, RtfBuilder rtfBuilder, bool noChangeAspectDefaultValue) : base(pieceTable, rtfBuilder, true) {
			this.noChangeAspectDefaultValue = noChangeAspectDefaultValue;
		}
		public override bool NoChangeAspectDefaultValue { get { return noChangeAspectDefaultValue; } }
	}
}
