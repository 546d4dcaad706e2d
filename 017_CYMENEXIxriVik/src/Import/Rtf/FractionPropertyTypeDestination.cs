/*
 * Maps the text of a fraction-type group onto the Fraction taken from MathObject. CreateClone
 * passes that same Fraction to the private constructor, so a copy writes to the same object.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Rtf {
	public class FractionPropertyTypeDestination : PropertiesDestinationBase {
		readonly Fraction fraction;
		public FractionPropertyTypeDestination(RtfImporter importer)
			: base(importer) {
			this.fraction = MathObject as Fraction;
		}
		FractionPropertyTypeDestination(RtfImporter importer, Fraction fraction)
			: base(importer) {
			this.fraction = fraction;
		}
		protected override KeywordTranslatorTable KeywordHT { get { return null; } }
		protected override void ProcessTextCore(string val) {
			// Linear is the fallback. For example, "skw" gives Skewed, "bar" gives Stacked, and
			// unmatched text such as "frac" leaves Linear.
			FractionType type = FractionType.Linear;
			switch (val) {
				case "lin": type = FractionType.Linear;
					break;
				case "noBar": type = FractionType.NoBar;
					break;
				case "skw": type = FractionType.Skewed;
					break;
				case "bar": type = FractionType.Stacked; break;
			}
			this.fraction.Type = type;
		}
		protected override DestinationBase CreateClone() {
			return new FractionPropertyTypeDestination(Importer, fraction);
		}
	}
}
