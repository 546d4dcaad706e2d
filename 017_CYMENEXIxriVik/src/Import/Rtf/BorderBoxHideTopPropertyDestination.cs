/*
 * Writes a bool into the border box's HideTop flag when SetValue is called, and CreateClone builds
 * a new instance that shares only the importer.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	#region BorderBoxHideTopPropertyDestination
	public class BorderBoxHideTopPropertyDestination : BorderBoxHidePropertyDestinationBase {
		public BorderBoxHideTopPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new BorderBoxHideTopPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			BorderBox.HideTop = val;
		}
	}
	#endregion
}
