/*
 * A span tag type that derives from SupportRtlTagBase and adds only a constructor passing the
 * importer through.
 */
namespace CYMENEX.IxriVik.Import.Html {
	#region SpanTag
	public class SpanTag : SupportRtlTagBase {
		public SpanTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
}
