/*
 * Turns hyperlink info into a link string: the target with an optional "#anchor" goes through the
 * URL converter, a bare anchor becomes "#anchor", and anything else gives an empty string.
 */
using System;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Services.Implementation {
	public class HyperlinkUriProviderService : IHyperlinkUriProviderService {
		public virtual string GetUri(HyperlinkInfo hyperlinkInfo) {
			if (hyperlinkInfo != null) {
				if (!String.IsNullOrEmpty(hyperlinkInfo.NavigateUri)) {
					if(String.IsNullOrEmpty(hyperlinkInfo.Anchor))
						return HyperlinkUriHelper.ConvertToUrl(hyperlinkInfo.NavigateUri);
					return HyperlinkUriHelper.ConvertToUrl(hyperlinkInfo.NavigateUri + "#" + hyperlinkInfo.Anchor);
				}
				// A link with only an anchor stays local and skips the converter, so an anchor
				// "top" gives "#top".
				if (!String.IsNullOrEmpty(hyperlinkInfo.Anchor))
					return "#" + hyperlinkInfo.Anchor;
			}
			return String.Empty;
		}
	}
}
