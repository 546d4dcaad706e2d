/*
 * A frameset tag type that derives from IgnoredTag and adds only a constructor passing the
 * importer through.
 */
namespace CYMENEX.IxriVik.Import.Html {
	#region FrameSetTag
	public class FrameSetTag : IgnoredTag {
		public FrameSetTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
}
