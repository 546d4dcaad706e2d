/*
 * Writes a bool into EquationArray.MaxDist. The base turns the group's text into that bool with
 * IsOn, and calls SetValue only when the current math tag holds an EquationArray.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	#region EquationArrayMaxDistPropertyDestination
	public class EquationArrayMaxDistPropertyDestination : EquationArrayPropertiesDestinationBase {
		public EquationArrayMaxDistPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new EquationArrayMaxDistPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			EquationArray.MaxDist = val;
		}
	}
	#endregion
}
