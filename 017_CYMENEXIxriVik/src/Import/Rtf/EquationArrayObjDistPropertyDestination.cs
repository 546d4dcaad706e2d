/*
 * Writes a bool into EquationArray.ObjDist. The base turns the group's text into that bool with
 * IsOn, and calls SetValue only when the current math tag holds an EquationArray.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	#region EquationArrayObjDistPropertyDestination
	public class EquationArrayObjDistPropertyDestination : EquationArrayPropertiesDestinationBase {
		public EquationArrayObjDistPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new EquationArrayObjDistPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			EquationArray.ObjDist = val;
		}
	}
	#endregion
}
