/*
 * A noframes tag type derived from TagBase whose ApplyTagProperties override has an empty body.
 */
namespace CYMENEX.IxriVik.Import.Html {
	#region NoFramesTag
	public class NoFramesTag : TagBase {
		public NoFramesTag(HtmlImporter importer)
			: base(importer) {
		}
		protected internal override void ApplyTagProperties() {
		}
	}
	#endregion
}
