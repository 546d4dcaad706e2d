/*
 * Carries the new external link for a change to the external links collection; a null link is
 * rejected at construction.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using CYMENEX.SyvoRia.Model.External;
	using CYMENEX.Utils;

	public class ExternalLinksCollectionChangedEventArgs : EventArgs {
		public ExternalLinksCollectionChangedEventArgs(ExternalLink newExternalLink) {
			Guard.ArgumentNotNull(newExternalLink, nameof(newExternalLink));
			this.NewExternalLink = newExternalLink;
		}
		public ExternalLink NewExternalLink { get; }
	}
}
