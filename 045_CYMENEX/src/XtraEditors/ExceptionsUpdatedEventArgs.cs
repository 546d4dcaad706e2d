/*
 * Read-only event data exposing the HTML and CSS DxHtmlException sequences exactly as passed to
 * the constructor; the EditorBrowsable attribute hides it from IntelliSense.
 */
using System;
using System.Collections.Generic;

using CYMENEX.Utils.Html;
using System.ComponentModel;

namespace CYMENEX.XtraEditors {
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class ExceptionsUpdatedEventArgs: EventArgs {
		public ExceptionsUpdatedEventArgs(IEnumerable<DxHtmlException> htmlExceptions, IEnumerable<DxHtmlException> cssExceptions) {
			HtmlExceptions = htmlExceptions;
			CssExceptions = cssExceptions;
		}
		public IEnumerable<DxHtmlException> HtmlExceptions { get; }
		public IEnumerable<DxHtmlException> CssExceptions { get; }
	}
}
