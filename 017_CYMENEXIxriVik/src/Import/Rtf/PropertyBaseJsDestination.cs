/*
 * Sets a structure's base justification from the text of its property group.
 */
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.Rtf {
	public class PropertyBaseJsDestination : PropertiesDestinationBase {
		readonly IBaseJustificationPr justificationObject;
		public PropertyBaseJsDestination(RtfImporter importer, IBaseJustificationPr justificationObject) : base(importer) {
			this.justificationObject = justificationObject;
		}
		protected internal override bool CanAppendText { get { return true; } }
		/// <summary>
		/// Exact comparison without trimming: "bot" gives Bottom, and any other text, such as "
		/// bot", gives Top. Each call overwrites the previous value.
		/// </summary>
		protected override void ProcessTextCore(string text) {
			justificationObject.BaseJs = (text== "bot")? MatrixVerticalJustification.Bottom : MatrixVerticalJustification.Top;
		}
		protected override DestinationBase CreateClone() {
			return new PropertyBaseJsDestination(Importer, justificationObject);
		}
	}
}
