/*
 * Produces script and stylesheet tag blocks for one view's request. Each call builds a fresh
 * settings object, lets the optional callback fill it, and wraps it with the current HttpContext.
 * When integrated client-side resources are off, empty HTML is returned and the callback is never
 * invoked.
 */
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Mvc.Rendering;
using CYMENEX.AspNetCore.Internal;
using CYMENEX.Web.Internal;
using System;

namespace CYMENEX.AspNetCore {
    /// <summary>
    /// Entry point returned by the CYMENEX() view helper; it wraps one view's HTML helper and emits
    /// resource tags for that view's request.
    /// </summary>
    public class BuilderFactory {
        public BuilderFactory(IHtmlHelper htmlHelper) {
            HtmlHelper = htmlHelper;
        }

        internal IHtmlHelper HtmlHelper { get; }
        /// <summary>
        /// Read through HtmlHelper on each access, so it reflects the helper's current ViewContext.
        /// </summary>
        internal ViewContext ViewContext { get { return HtmlHelper.ViewContext; } }

        public IHtmlContent Scripts() {
            return Scripts(null);
        }
        /// <summary>
        /// A null config is allowed; the settings then keep their empty registrator list.
        /// </summary>
        public IHtmlContent Scripts(Action<ScriptSettings> config) {
            if(ConfigurationSettings.UseIntegratedClientSideResources) {
                var settings = new ScriptSettings();
                config?.Invoke(settings);
                return new ScriptResourceBlock(ViewContext.HttpContext, settings);
            }
            return HtmlString.Empty;
        }
        public IHtmlContent StyleSheets() {
            return StyleSheets(null);
        }
        public IHtmlContent StyleSheets(Action<StyleSheetSettings> config) {
            if(ConfigurationSettings.UseIntegratedClientSideResources) {
                var settings = new StyleSheetSettings();
                config?.Invoke(settings);

                var resources = new StyleSheetResourceBlock(ViewContext.HttpContext, settings);
                return resources;
            }
            return HtmlString.Empty;
        }
    }
}
