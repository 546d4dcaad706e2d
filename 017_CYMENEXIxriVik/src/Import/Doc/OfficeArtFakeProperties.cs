/*
 * Builds a fixed property set with one protection entry that locks position and rotation, and adds
 * it to the inherited Properties list when CreateProperties runs.
 */
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Import.Doc {
	public class OfficeArtFakeProperties : OfficeArtProperties {
		public override void CreateProperties() {
			DrawingBooleanProtectionProperties boolProps = new DrawingBooleanProtectionProperties();
			boolProps.LockPosition = true;
			boolProps.UseLockPosition = true;
			boolProps.LockRotation = true;
			boolProps.UseLockPosition = true;
			Properties.Add(boolProps);
		}
	}
}
