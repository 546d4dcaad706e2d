/*
 * Produces the URI string for a given HyperlinkInfo.
 */
using CYMENEX.IxriVik.Model;
namespace CYMENEX.IxriVik.Services {
	#region IHyperlinkUriProviderService
	public interface IHyperlinkUriProviderService {
		string GetUri(HyperlinkInfo hyperlinkInfo);
	}
	#endregion
}
