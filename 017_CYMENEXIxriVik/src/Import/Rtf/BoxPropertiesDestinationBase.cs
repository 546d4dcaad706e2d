/*
 * Base for one-flag box property destinations. The constructor captures MathObject as a BoxObject,
 * and text reaches SetValue as IsOn(text) only when that cast succeeded; otherwise the text is
 * dropped.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Import.Rtf {
	#region BoxPropertiesDestinationBase
	public abstract class BoxPropertiesDestinationBase : PropertiesDestinationBase {
		readonly BoxObject box;
		public BoxPropertiesDestinationBase(RtfImporter importer)
			: base(importer) {
			box = MathObject as BoxObject;
		}
		protected BoxObject Box { get { return box; } }
		protected override void ProcessTextCore(string text) {
			if (this.box != null)
				SetValue(IsOn(text));
		}
		protected abstract void SetValue(bool val);
	}
	#endregion
}
