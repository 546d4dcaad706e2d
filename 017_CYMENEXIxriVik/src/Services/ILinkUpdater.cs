/*
 * Rewrites link targets, to a page anchor or a plain URI, and resolves bookmark titles.
 */
namespace CYMENEX.IxriVik.Services {
	#region ILinkUpdater
	public interface ILinkUpdater {
		string UpdateLinkToPage(string uri, string anchor);
		string UpdateLinkToUri(string uri);
		string ResolveBookmarkTitle(string bookmarkName, string currentTitle);
	}
	#endregion
}
