/*
 * Pairs an external link with an integer index; both can still be set after construction.
 */
namespace CYMENEX.SyvoRia.Model.External {
	#region ExternalLinkInfo
	public class ExternalLinkInfo {
		public ExternalLink ExternalLink { get; set; }
		public int Index { get; set; }

		public ExternalLinkInfo(ExternalLink externalLink, int index) {
			this.ExternalLink = externalLink;
			this.Index = index;
		}
	}
	#endregion
}
