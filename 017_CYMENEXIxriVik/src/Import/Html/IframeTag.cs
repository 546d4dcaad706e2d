/*
 * An iframe tag type that derives from IgnoredTag and adds only a constructor passing the importer
 * through.
 */
namespace CYMENEX.IxriVik.Import.Html {
	#region IframeTag
	public class IframeTag : IgnoredTag {
		public IframeTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
}
