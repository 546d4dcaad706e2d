/*
 * Base class for builders that gather options in a string-keyed dictionary and attach them to a
 * parent dictionary under the name taken from their context.
 */
using CYMENEX.AspNetCore.RichEdit.Internal;
using System.Collections.Generic;

namespace CYMENEX.AspNetCore.RichEdit
{
    public abstract class SettingsOwnerBuilder
    {
        internal IDictionary<string, object> Settings { get; } = new Dictionary<string, object>();
        private SettingsOwnerContext context;

        public SettingsOwnerBuilder(SettingsOwnerContext context)
        {
            this.context = context;
        }

        protected string JsName { get { return context.JsName; } }
        
        protected virtual bool IsMergable { get { return false; } }

        /// <summary>
        /// A mergable builder copies each of its keys into a nested dictionary under JsName,
        /// creating that dictionary if it is missing and overwriting duplicate keys; an entry
        /// already there must be a dictionary, or the cast throws. Any other builder attaches its
        /// own dictionary instance, and only when it has entries, so an empty builder leaves the
        /// parent untouched.
        /// </summary>
        protected internal virtual void AttachNestedSettingsToParent(IDictionary<string, object> parentSettings)
        {
            if (IsMergable)
            {
                if (!parentSettings.ContainsKey(JsName))
                {
                    parentSettings[JsName] = new Dictionary<string, object>();
                }
                IDictionary<string, object> nestedParentSettings = (IDictionary<string, object>)parentSettings[JsName];
                foreach (string key in Settings.Keys)
                {
                    nestedParentSettings[key] = Settings[key];
                }
            }
            else if (Settings.Count > 0)
            {
                parentSettings[JsName] = Settings;
            }
        }
    }
}
