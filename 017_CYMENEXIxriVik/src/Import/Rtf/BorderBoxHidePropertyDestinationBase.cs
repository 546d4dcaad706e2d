// RTF destinations that set one hide flag of a border box from the text of a math property group.
// The base class takes the importer's current math tag object as a BorderBox when it is
// constructed. Each subclass only chooses which flag receives IsOn(text). If there is no current
// tag, or its object is not a BorderBox, the text is ignored.
using var = CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region BorderBoxHidePropertyDestinationBase
	public abstract class BorderBoxHidePropertyDestinationBase : PropertiesDestinationBase {
		readonly var.BorderBox borderBox;
		public BorderBoxHidePropertyDestinationBase(RtfImporter importer)
			: base(importer) {
			this.borderBox = Importer.CurrentMathTag?.MathObject as var.BorderBox;
		}
		protected var.BorderBox BorderBox { get { return this.borderBox; } }
		protected override void ProcessTextCore(string text) {
			if (this.borderBox != null)
				SetValue(IsOn(text));
		}
		protected abstract void SetValue(bool val);
	}
	#endregion
	#region BorderBoxHideBottomPropertyDestination
	public class BorderBoxHideBottomPropertyDestination : BorderBoxHidePropertyDestinationBase {
		public BorderBoxHideBottomPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// The clone is built fresh from the importer, so it reads the current math object again
		/// instead of sharing this one's.
		/// </summary>
		protected override DestinationBase CreateClone() {
			return new BorderBoxHideBottomPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			BorderBox.HideBottom = val;
		}
	}
	#endregion
	#region BorderBoxHideLeftPropertyDestination
	public class BorderBoxHideLeftPropertyDestination : BorderBoxHidePropertyDestinationBase {
		public BorderBoxHideLeftPropertyDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override DestinationBase CreateClone() {
			return new BorderBoxHideLeftPropertyDestination(Importer);
		}
		protected override void SetValue(bool val) {
			BorderBox.HideLeft = val;
		}
	}
	#endregion
}
