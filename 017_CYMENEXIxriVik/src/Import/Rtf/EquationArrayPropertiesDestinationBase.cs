/*
 * Base for one-flag equation-array destinations. The constructor takes the EquationArray from
 * Importer.CurrentMathTag and guards against a missing tag. Text reaches SetValue as IsOn(text)
 * only when that lookup produced an EquationArray.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region EquationArrayPropertiesDestinationBase
	public abstract class EquationArrayPropertiesDestinationBase : PropertiesDestinationBase {
		readonly EquationArray equationArray;
		public EquationArrayPropertiesDestinationBase(RtfImporter importer)
			: base(importer) {
			this.equationArray = Importer.CurrentMathTag != null ? Importer.CurrentMathTag.MathObject as EquationArray : null;
		}
		protected EquationArray EquationArray { get { return equationArray; } }
		protected override void ProcessTextCore(string text) {
			if (this.equationArray != null)
				SetValue(IsOn(text));
		}
		protected abstract void SetValue(bool val);
	}
	#endregion
}
