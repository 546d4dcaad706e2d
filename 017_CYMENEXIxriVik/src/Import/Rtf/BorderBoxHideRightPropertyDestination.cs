/*
 * Writes a bool into the border box's HideRight flag when SetValue is called, and CreateClone
 * builds a new instance that shares only the importer.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	#region BorderBoxHideRightPropertyDestination
	public class BorderBoxHideRightPropertyDestination : BorderBoxHidePropertyDestinationBase {
		public BorderBoxHideRightPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new BorderBoxHideRightPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			BorderBox.HideRight = val;
		}
	}
	#endregion
}
