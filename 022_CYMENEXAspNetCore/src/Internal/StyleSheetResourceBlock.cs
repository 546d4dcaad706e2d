/*
 * Renders stylesheet links for the current request as HTML content. WriteTo first lets each
 * configured ICssRegistrator register CSS through a shared HttpUtils. It then has a lazily created
 * ResourceManager render the CSS resources into an HtmlTextWriter wrapping the output.
 */
using System.IO;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using CYMENEX.Web.Internal;

namespace CYMENEX.AspNetCore.Internal {
    public class StyleSheetResourceBlock : IHtmlContent {
        ResourceManager resourceManager;
        StyleSheetSettings StyleSheetSettings { get; }
        internal StyleSheetResourceBlock(HttpContext httpContext, StyleSheetSettings styleSheetSettings) {
            HttpUtils = new HttpUtils(httpContext);
            StyleSheetSettings = styleSheetSettings;
        }
        protected HttpUtils HttpUtils { get; }
        /// <summary>
        /// Built on first access over the same HttpUtils the registrators receive.
        /// </summary>
        protected ResourceManager ResourceManager {
            get {
                if(resourceManager == null)
                    resourceManager = new ResourceManager(HttpUtils);
                return resourceManager;
            }
        }
        public void WriteTo(TextWriter writer, HtmlEncoder encoder) {
            // Registrators run before the writer is created and anything is rendered.
            foreach(ICssRegistrator registrator in StyleSheetSettings.ResourceRegistrators) {
                registrator.RegisterCss(HttpUtils);
            }           
            using(var htmlTextWriter = new Compatibility.System.Web.HtmlTextWriter(writer)) {
                ResourceManager.RenderCssResources(null, htmlTextWriter);
            }
        }
    }
}
