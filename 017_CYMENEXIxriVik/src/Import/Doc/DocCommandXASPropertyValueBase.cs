/*
 * Clamps Value before writing a 16-bit value.
 */
namespace CYMENEX.IxriVik.Import.Doc {
	public abstract class DocCommandXASPropertyValueBase : DocCommandShortPropertyValueBase {
		public override void Write(System.IO.BinaryWriter writer) {
			// Values above 31680 are stored as 31680, so 40000 becomes 31680. Smaller and negative
			// values pass through unchanged.
			Value = System.Math.Min(Value, 31680);
			base.Write(writer);
		}
	}
}
