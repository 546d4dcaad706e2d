/*
 * Builds HTML strings for stylesheet links, inline script blocks and external script includes, and
 * reports through the injected HttpUtils whether the request is an AJAX callback. Because the
 * HTML5 check returns true, none of these tags gets a type attribute. Inline scripts and included
 * scripts get ids made from a fixed prefix plus the absolute hash code of the script text or URL,
 * so the same text gives the same id within a process.
 */
using CYMENEX.Compatibility.System.Web;
using System;
using System.Web;

namespace CYMENEX.Web.Internal
{
	public class RenderUtils
	{
		protected internal const string FrameworksScriptsResourcePath = "CYMENEX.AspNetCore.Core.Scripts.Frameworks.";
		public const string IncludedScriptIDPrefix = "dxis_";
		public const string StartupScriptIDPrefix = "dxss_";

		protected internal const string JQueryScriptResourceName = "CYMENEX.AspNetCore.Core.Scripts.Frameworks.jquery-3.5.1.min.js";
		protected internal const string KnockoutScriptResourceName = "CYMENEX.AspNetCore.Core.Scripts.Frameworks.knockout.js";
        protected internal const string JsZipScriptResourceName = "CYMENEX.AspNetCore.Core.Scripts.Frameworks.jszip.min.js";

        
        public RenderUtils(HttpUtils httpUtils)
		{
			HttpUtils = httpUtils;
		}

        protected HttpUtils HttpUtils { get; }

        /// <summary>
        /// The page argument is not used; the answer comes only from whether HttpUtils sees an AJAX
        /// request.
        /// </summary>
        public bool IsAnyCallback(CYMENEX.Compatibility.System.Web.Page page)
		{
			return HttpUtils.IsAjaxRequest();
		}

        private static bool IsHtml5ModeCore()
        {
            return true;
        }






        public static string GetLinkHtml(string href)
		{
			string type = IsHtml5ModeCore() ? string.Empty : " type=\"text/css\"";
			return string.Format("<link rel=\"stylesheet\"{1} href=\"{0}\" />", href, type);
		}

		public static string GetScriptHtml(string script, string nonce = "") {
			return GetScriptHtml(script, true, nonce);
		}
		public static string GetScriptHtml(string script, bool isAsyncLoadingSupported, string nonce = "")
		{
			// A null or empty script yields an empty string, so an empty batch of scripts renders
			// as nothing.
			if(string.IsNullOrEmpty(script))
				return "";
			string scriptId = StartupScriptIDPrefix + Math.Abs(script.GetHashCode()).ToString();
			string nonceAttribute = string.IsNullOrEmpty(nonce) ? "" : "nonce=\"" + nonce + "\" ";
			string type = IsHtml5ModeCore() ? string.Empty : " type=\"text/javascript\"";
			// The script sits inside HTML comment markers, and the closing marker starts with //
			// so JavaScript reads that line as a comment.
			return $"<script {nonceAttribute}id=\"{scriptId}\"{type}>\n<!--\n{script}\n//-->\n</script>";
		}

		/// <summary>
		///  Gets the <script/>  html code based on the specified SRC. 
		/// </summary>
		public static string GetIncludeScriptHtml(string url, bool noAsync) {
			return GetIncludeScriptHtml(url, IncludedScriptIDPrefix + Math.Abs(url.GetHashCode()).ToString(), noAsync);
		}
		public static string GetIncludeScriptHtml(string url, string id, bool noAsync)
		{
			return GetIncludeScriptHtml(url, id, noAsync, "defer");
		}
		public static string GetIncludeScriptHtml(string url, string id, bool noAsync, string attribute)
		{
			string type = IsHtml5ModeCore() ? string.Empty : " type=\"text/javascript\"";
			attribute = string.Empty;
			// Only the URL is HTML-encoded; the id is inserted as given.
			return string.Format("<script id=\"{0}\" src=\"{1}\"{2}{3}></script>", id, HttpUtility.HtmlEncode(url), type, attribute);
        }
	}
}
