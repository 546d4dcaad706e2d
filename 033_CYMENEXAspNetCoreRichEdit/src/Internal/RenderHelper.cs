/*
 * Turns RichEditSettings into the page markup for one editor. That markup is an empty div that
 * carries the encoded name as its id and class, and an inline script that declares the event
 * handlers and assigns a new editor instance to window under the same name. Handlers are written
 * as named constants and then unquoted in the serialized options, so the options refer to live
 * functions rather than strings.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Text.Encodings.Web;

namespace CYMENEX.AspNetCore.RichEdit.Internal {

    public static class RenderHelper
    {
        public static string GenerateHtmlElement(RichEditSettings settings)
        {
            string cssClass = String.IsNullOrEmpty(settings.CssClassName) ? null : " class=\"" + HtmlEncoder.Default.Encode(settings.CssClassName) + "\"";
            string id = String.IsNullOrEmpty(settings.Name) ? null : " id=\"" + HtmlEncoder.Default.Encode(settings.Name) + "\"";
            // The id comes before the class; with only the name editor set, the result is <div
            // id="editor"></div>.
            return String.Format("<div{0}{1}></div>", id, cssClass);
        }

        public static string GetScriptElement(RichEditSettings settings)
        {
            string nonceAttr = string.Empty;
            if (!String.IsNullOrEmpty(settings.Nonce)) {
                nonceAttr = "nonce=\"" + HtmlEncoder.Default.Encode(settings.Nonce) + "\"";
            }
            // The immediately invoked function keeps the handler constants out of the global
            // scope.
            return "<script type=\"text/javascript\" " + nonceAttr + ">\r\n(function(){ " + CreateJsObject(settings) + " })()\r\n</script>";
        }

        public static string GenerateLicenseTrigger(string href)
        {
            return String.Format("<dx-license-trigger buy-now=\"{0}\" version=\"{1}\"></dx-license-trigger>", href, "24.1.3.0");
        }

        static string CreateJsObject(RichEditSettings settings)
        {
            StringBuilder delegatesStringBuilder = new StringBuilder();
            // A random suffix makes each handler name distinct for each call, so the text
            // replacement below matches only these placeholders.
            string instanceUniqueSuffix = Guid.NewGuid().ToString("N");

            PropertyInfo[] properties = settings.Events.GetType().GetProperties();
            List<string> handlersName = new List<string>();
            foreach (PropertyInfo property in properties)
            {
                string value = property.GetValue(settings.Events)?.ToString();
                if (!String.IsNullOrEmpty(value))
                {
                    string handlerName = "__dxrich" + instanceUniqueSuffix + property.Name;
                    delegatesStringBuilder.AppendLine($"const {handlerName} = {value};");
                    // The event property now holds the constant's name, so serialization writes
                    // that name as a quoted string, and the loop below removes the quotes.
                    property.SetValue(settings.Events, handlerName);

                    handlersName.Add(handlerName);
                }
            }

            var jsonSettings = new JsonSerializerSettings
            {
                ContractResolver = new CamelCasePropertyNamesContractResolver(),
                StringEscapeHandling = StringEscapeHandling.EscapeHtml
            };
            string options = JsonConvert.SerializeObject(settings, jsonSettings);

            foreach (var handlerName in handlersName)
            {
                options = options.Replace("\"" + handlerName + "\"", handlerName);
            }

            // The name is encoded for a JavaScript string literal because it appears inside single
            // quotes twice.
            string jsName = JavaScriptEncoder.Default.Encode(settings.Name ?? string.Empty);
            return $"{delegatesStringBuilder.ToString()} window['{jsName}'] = new CYMENEX.RichEdit.RichEdit(document.getElementById('{jsName}'), {options});";
        }
    }
}
