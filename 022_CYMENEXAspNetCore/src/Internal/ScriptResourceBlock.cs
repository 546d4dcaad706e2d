/*
 * Renders the script output for the current request as HTML content. WriteTo registers five
 * embedded core script resources, then lets each configured IScriptRegistrator register its own.
 * It then renders the collected script resources, the script blocks and the startup script, in
 * that order. The resource manager and the script blocks manager are each created lazily on first
 * use. Both are built from one HttpUtils made over the HttpContext, so the managers and the
 * registrators work against the same request.
 */
using System.IO;
using System.Text.Encodings.Web;
using Microsoft.AspNetCore.Html;
using Microsoft.AspNetCore.Http;
using CYMENEX.Web.Internal;

namespace CYMENEX.AspNetCore.Internal {
    public class ScriptResourceBlock : IHtmlContent {
        ResourceManager resourceManager;
        ScriptBlocksManager scriptBlocksManager;
        ScriptSettings ScriptSettings { get; }
        internal ScriptResourceBlock(HttpContext httpContext, ScriptSettings scriptSettings) {
            HttpUtils = new HttpUtils(httpContext);
            ScriptSettings = scriptSettings;
        }
        protected HttpUtils HttpUtils { get; private set; }
        protected ResourceManager ResourceManager {
            get {
                if(resourceManager == null)
                    resourceManager = new ResourceManager(HttpUtils);
                return resourceManager;
            }
        }
        /// <summary>
        /// Public and created on first access, so the same instance can take blocks before WriteTo
        /// renders them.
        /// </summary>
        public ScriptBlocksManager ScriptBlocksManager {
            get {
                if(scriptBlocksManager == null)
                    scriptBlocksManager = new ScriptBlocksManager(HttpUtils);
                return scriptBlocksManager;
            }
        }
        public void WriteTo(TextWriter writer, HtmlEncoder encoder) {
            using(var htmlTextWriter = new Compatibility.System.Web.HtmlTextWriter(writer)) {
                ResourceManager.RegisterScriptResource(null, typeof(CYMENEX.Web.ASPxWebControl), "CYMENEX.AspNetCore.Core.Scripts.Utils.js");
                ResourceManager.RegisterScriptResource(null, typeof(CYMENEX.Web.ASPxWebControl), "CYMENEX.AspNetCore.Core.Scripts.Classes.js");
                ResourceManager.RegisterScriptResource(null, typeof(CYMENEX.Web.ASPxWebControl), "CYMENEX.AspNetCore.Core.Scripts.Controls.js");
                ResourceManager.RegisterScriptResource(null, typeof(CYMENEX.Web.ASPxWebControl), "CYMENEX.AspNetCore.Core.Scripts.Mobile.js");
                // Reads the field directly, which is already set because the ResourceManager
                // getter ran on the lines above.
                resourceManager.RegisterScriptResource(null, typeof(CYMENEX.Web.ASPxWebControl), "CYMENEX.AspNetCore.Core.Scripts.AspNetCoreUtils.js");
                foreach(IScriptRegistrator registrator in ScriptSettings.ResourceRegistrators) {
                    registrator.RegisterScripts(HttpUtils);
                }
                // Rendering starts only after every registrator has run, so its registrations come
                // before output is written.
                ResourceManager.RenderScriptResources(null, htmlTextWriter);
                ScriptBlocksManager.RenderScriptBlocks(null, htmlTextWriter, "");
                ScriptBlocksManager.RenderStartupScript(htmlTextWriter);
            }
        }
    }
}
