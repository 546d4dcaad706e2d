/*
 * Holds a pending border target; FinishBorder copies the importer's current border formatting into
 * it and then clears the target, doing nothing when no target is set.
 */
using CYMENEX.IxriVik.Import.Rtf;
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region ReadOutBorder
	public class ReadOutBorder {
		#region Fields
		BorderBase border;
		#endregion
		#region Properties
		public BorderBase Border { get { return border; } set { border = value; } }
		#endregion
		#region Methods
		public void Reset() {
			this.border = null;
		}
		public void FinishBorder(RtfImporter importer) {
			if (Border == null)
				return;
			RtfBorderFormattingInfo info = importer.Position.BorderFormattingInfo;
			Border.CopyFrom(info.Border);
			// Reinitialized only after the copy, so the next border starts from fresh values.
			info.InitializeBorderInfo(importer.DocumentModel);
			Reset();
		}
		#endregion
	}
	#endregion
}
