/*
 * Keeps parsed template node trees by integer template key, evicting the oldest-added first.
 */
using CYMENEX.Utils.Html.Dom;
using CYMENEX.Utils.Html.Internal;

namespace CYMENEX.Utils.Html {
	public class DxHtmlRootElementCache : LimitedDictionary<int, DxHtmlDocumentRootNode> {
		public DxHtmlRootElementCache() : base() { }
		public DxHtmlRootElementCache(int maxCount) : base(maxCount) { }
	}
}
