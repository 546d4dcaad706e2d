/*
 * Delegate for search-complete events; its argument type comes from the Search namespace.
 */
using CYMENEX.IxriVik.Search;
namespace CYMENEX.IxriVik.Model {
	#region SearchCompleteEventHandler
	public delegate void SearchCompleteEventHandler(object sender, SearchCompleteEventArgs e);
	#endregion
}
