/*
 * Installs a proxy as the active localizer for extension string ids, so that two caption ids are
 * answered by the given localizer and all other ids go to the extension localizer that was active
 * before. Calling the link method again replaces the proxy but keeps the same fallback.
 */
using System;
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.Localization.Internal;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Localization
{
    internal class RichEditExtensionsLocalizerProxy : RichEditExtensionsLocalizer
    {
        readonly XtraLocalizer<RichEditExtensionsStringId> extensionsLocalizer;
        readonly XtraLocalizer<IxriVikStringId> richEditLocalizer;

        public static void LinkActiveLocalizerWith(XtraLocalizer<IxriVikStringId> localizer)
        {
            // The proxy is built before it is made active because its constructor reads the
            // current active localizer as its fallback.
            RichEditExtensionsLocalizerProxy proxy = new RichEditExtensionsLocalizerProxy(localizer);
            ActiveLocalizerProvider<RichEditExtensionsStringId> db = XtraLocalizer<RichEditExtensionsStringId>.GetActiveLocalizerProvider();
            db.SetActiveLocalizer(proxy);
        }
        private RichEditExtensionsLocalizerProxy(XtraLocalizer<IxriVikStringId> richEditLocalizer)
        {
            if (richEditLocalizer == null)
                Exceptions.ThrowInternalException();
            this.richEditLocalizer = richEditLocalizer;
            // When the active localizer is already a proxy, its inner fallback is reused, so
            // repeated linking never nests proxies.
            RichEditExtensionsLocalizerProxy localizer = XtraLocalizer<RichEditExtensionsStringId>.Active as RichEditExtensionsLocalizerProxy;
            if (localizer != null)
                this.extensionsLocalizer = localizer.extensionsLocalizer;
            else
                this.extensionsLocalizer = XtraLocalizer<RichEditExtensionsStringId>.Active;
        }
        public override string GetLocalizedString(RichEditExtensionsStringId id)
        {
            string result = null;
            if (id == RichEditExtensionsStringId.Caption_ColorAutomatic)
                result = richEditLocalizer.GetLocalizedString(IxriVikStringId.Caption_ColorAutomatic);
            else
            if (id == RichEditExtensionsStringId.Caption_NoColor)
                result = richEditLocalizer.GetLocalizedString(IxriVikStringId.Caption_NoColor);
            // A null or empty caption, or any other id, falls back to the previous extension
            // localizer.
            if (String.IsNullOrEmpty(result))
                result = extensionsLocalizer.GetLocalizedString(id);
            return result;
        }
    }
}
