/*
 * Keeps an ordered list of one assembly's embedded resources and builds a typed record for each
 * name added. AddResource asks CreateResource to pick the record class and content type from the
 * name's ending, then appends the record, so each record's index equals its position in the list.
 * The assembly's ID, modification date and prefix replacement are read lazily, through the
 * ResourceManager helpers or the assembly's attributes. Each is kept in a field with its own
 * marker for the not-yet-read state.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace CYMENEX.Web.Internal {
    public class AssemblyResourcesStorage {
        private const string TextJavascriptContentType = "application/javascript";
        private const string TextJsonContentType = "application/json";
        private const string TextCssContentType = "text/css";
        private const string TextHtmlContentType = "text/html";
        private const string ImagePngContentType = "image/png";
        private const string ImageGifContentType = "image/gif";
        private const string ImageSvgContentType = "image/svg+xml";
        private const string FontWoff2ContentType = "font/woff2";
        private const string FontWoffContentType = "application/font-woff";
        private const string FontTtfContentType = "application/font-sfnt";
        private const string FontEotContentType = "application/vnd.ms-fontobject";

        public AssemblyResourcesStorage(Assembly assembly) {
            this.assembly = assembly;
        }

        /// <summary>
        /// The index passed in is the list count before appending. The first call gets 0 and the
        /// second gets 1, so this[i] returns the record made by the (i+1)-th call.
        /// </summary>
        public EmbeddedResourceData AddResource(string resourceName) {
            EmbeddedResourceData resourceData = CreateResource(resourceName, EmbeddedResources.Count);
            EmbeddedResources.Add(resourceData);
            return resourceData;
        }

        /// <summary>
        /// The tests run in a fixed order and the first match wins. ".Localization.js" must come
        /// before ".js" because a name such as "Scripts.Localization.js" matches both; moved lower,
        /// such names would become plain script records. EndsWith here is case-sensitive, so
        /// "Logo.PNG", like any unknown ending, reaches the KeyNotFoundException.
        /// </summary>
        protected EmbeddedResourceData CreateResource(string resourceName, int index) {
            if (IsUICultureChangeableResource(resourceName))
                return new UICultureChangeableResourceData(index, Assembly, resourceName, TextJavascriptContentType, true);
            if (IsScriptResource(resourceName))
                return new StringResourceData(index, Assembly, resourceName, TextJavascriptContentType, true);
            if (IsJsonResource(resourceName))
                return new StringResourceData(index, Assembly, resourceName, TextJsonContentType, false);
            if (IsStyleSheetResource(resourceName))
                return new StringResourceData(index, Assembly, resourceName, TextCssContentType, true);
            if (IsHtmlTextResource(resourceName))
                return new StringResourceData(index, Assembly, resourceName, TextHtmlContentType, false);
            if (IsPngImage(resourceName))
                return new BinaryResourceData(index, Assembly, resourceName, ImagePngContentType);
            if (IsGifImage(resourceName))
                return new BinaryResourceData(index, Assembly, resourceName, ImageGifContentType);
            // Unlike PNG and GIF, SVG goes to StringResourceData, with false as its last argument,
            // as JSON and HTML have.
            if (IsSvgImage(resourceName))
                return new StringResourceData(index, Assembly, resourceName, ImageSvgContentType, false);
            if (IsFontEot(resourceName))
                return new BinaryResourceData(index, Assembly, resourceName, FontEotContentType);
            if (IsFontTtf(resourceName))
                return new BinaryResourceData(index, Assembly, resourceName, FontTtfContentType);
            // A ".woff2" name does not end with ".woff", so this test and the next never overlap
            // and their order does not matter.
            if (IsFontWoff(resourceName))
                return new BinaryResourceData(index, Assembly, resourceName, FontWoffContentType);
            if (IsFontWoff2(resourceName))
                return new BinaryResourceData(index, Assembly, resourceName, FontWoff2ContentType);
            throw new KeyNotFoundException("Resource type not found.");
        }

        static bool IsUICultureChangeableResource(string resourceName) {
            return resourceName.EndsWith(".Localization.js");
        }
        static bool IsScriptResource(string resourceName) {
            return resourceName.EndsWith(".js");
        }
        static bool IsJsonResource(string resourceName) {
            return resourceName.EndsWith(".json");
        }
        static bool IsStyleSheetResource(string resourceName) {
            return resourceName.EndsWith(".css");
        }
        static bool IsHtmlTextResource(string resourceName) {
            return resourceName.EndsWith(".htm") || resourceName.EndsWith(".html");
        }
        static bool IsPngImage(string resourceName) {
            return resourceName.EndsWith(".png");
        }
        static bool IsGifImage(string resourceName) {
            return resourceName.EndsWith(".gif");
        }
        static bool IsSvgImage(string resourceName) {
            return resourceName.EndsWith(".svg");
        }
        static bool IsFontEot(string resourceName) {
            return resourceName.EndsWith(".eot");
        }
        static bool IsFontTtf(string resourceName) {
            return resourceName.EndsWith(".ttf");
        }
        static bool IsFontWoff(string resourceName) {
            return resourceName.EndsWith(".woff");
        }
        static bool IsFontWoff2(string resourceName) {
            return resourceName.EndsWith(".woff2");
        }

        /// <summary>
        /// Stays -1 while the assembly's short name is missing from KnownAssembliesIDs, so
        /// AssemblyID repeats the lookup on every read until the name is found.
        /// </summary>
        int assemblyID = -1;
        /// <summary>
        /// DateTime.MinValue marks a date not yet read; if the helper itself returns MinValue, the
        /// date is fetched again on every read.
        /// </summary>
        DateTime assemblyModificationUniversalDate = DateTime.MinValue;
        readonly List<EmbeddedResourceData> embeddedResources = new();
        readonly object lockReplacement = new();
        readonly Assembly assembly;
        /// <summary>
        /// Null until PrefixReplacement is first read. After that it holds either the attribute's
        /// two prefixes or a pair of empty strings.
        /// </summary>
        Tuple<string, string> prefixReplacement;

        /// <summary>
        /// An index outside 0..Count-1 throws ArgumentOutOfRangeException from List&lt;T&gt;.
        /// </summary>
        public EmbeddedResourceData this[int index] => EmbeddedResources[index];
        public Assembly Assembly => assembly;
        public int AssemblyID {
            get {
                if (assemblyID == -1) {
                    string assemblyName = GetAssemblyShortName();
                    if (ResourceManager.KnownAssembliesIDs.ContainsKey(assemblyName))
                        assemblyID = ResourceManager.KnownAssembliesIDs[assemblyName];
                }
                return assemblyID;
            }
        }
        public DateTime AssemblyModificationUniversalDate {
            get {
                if (assemblyModificationUniversalDate == DateTime.MinValue)
                    assemblyModificationUniversalDate = GetAssemblyModificationUniversalDate();
                return assemblyModificationUniversalDate;
            }
        }
        public Tuple<string, string> PrefixReplacement {
            get {
                // The lock lets only one thread run the attribute lookup. Storing empty strings
                // when the attribute is absent caches that absence too, so the lookup is not
                // repeated.
                lock (lockReplacement) {
                    if (prefixReplacement == null) {
                        var customAttributes = ReflectionUtils.GetCustomAttributes<WebResourcePrefixReplacementAttribute>(Assembly);
                        if (customAttributes.Length > 0)
                            prefixReplacement = new Tuple<string, string>(customAttributes[0].OriginPrefix, customAttributes[0].ReplacementPrefix);
                        else
                            prefixReplacement = new Tuple<string, string>(string.Empty, string.Empty);
                    }
                }
                // An empty origin prefix means no replacement, and callers get null.
                if (!string.IsNullOrEmpty(prefixReplacement.Item1))
                    return prefixReplacement;
                return null;
            }
        }
        public int Count => EmbeddedResources.Count;
        protected internal List<EmbeddedResourceData> EmbeddedResources => embeddedResources;
        protected DateTime GetAssemblyModificationUniversalDate()
            => ResourceManager.GetAssemblyModificationUniversalDate(Assembly);
        protected string GetAssemblyShortName()
            => ResourceManager.GetAssemblyShortName(Assembly);
    }
}
