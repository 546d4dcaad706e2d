/*
 * A frame tag type that derives from IgnoredTag and adds only a constructor passing the importer
 * through.
 */
namespace CYMENEX.IxriVik.Import.Html {
	#region FrameTag
	public class FrameTag : IgnoredTag {
		public FrameTag(HtmlImporter importer)
			: base(importer) {
		}
	}
	#endregion
}
