/*
 * An assembly-level attribute that pairs an origin prefix with a replacement prefix; its
 * constructor stores both as read-only properties.
 */
using System;

namespace CYMENEX.Web.Internal
{
	[AttributeUsage(AttributeTargets.Assembly)]
    public class WebResourcePrefixReplacementAttribute : Attribute
    {
        public WebResourcePrefixReplacementAttribute(string originPrefix, string replacementPrefix) {
            OriginPrefix = originPrefix;
            ReplacementPrefix = replacementPrefix;
        }
        public string OriginPrefix { get; }
        public string ReplacementPrefix { get; }
    }
}
