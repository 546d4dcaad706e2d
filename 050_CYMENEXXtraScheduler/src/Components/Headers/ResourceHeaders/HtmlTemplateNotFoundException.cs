/*
 * Exception thrown when resource headers need an HTML template but none is set; it always carries
 * the same fixed message.
 */
using System;

namespace CYMENEX.XtraScheduler.Components.Headers.ResourceHeaders {
	public class HtmlTemplateNotFoundException : System.Exception {
		public HtmlTemplateNotFoundException()
			: base("HtmlClient is null. OptionsView.ResourceHeaders.ResourceHeaderHtmlTemplate.Template is not specified.") {
		}
	}
}
