/*
 * Supports RTF style import: looks up a style's index by name, rejecting known default names that
 * belong to a different style type, and swaps a primary style name for a unique one inside a
 * name-with-aliases string.
 */
using CYMENEX.IxriVik.Import.Rtf;
using CYMENEX.IxriVik.Model;
using System;

namespace CYMENEX.IxriVik.Import.Rtf {
    public static class RTFImportStylesHelper {
        public static int GetStyleIndexByNameCore<TStyle>(StyleCollectionBase<TStyle> styleCollection, StyleType styleType, string styleName, out bool isDefaultStyleName) where TStyle : StyleBase<TStyle> {
            KnownStyleNameValue defaultStyleNameInfo;
            isDefaultStyleName = KnownStyleNames.DefaultStyleNames.TryGetValue(styleName, out defaultStyleNameInfo);
            // A known default name of another style type yields Int32.MinValue without searching
            // the collection.
            if (isDefaultStyleName && defaultStyleNameInfo.Type != styleType)
                return Int32.MinValue;
            var styleIndex = styleCollection.GetStyleIndexByName(styleName);
            return styleIndex;
        }
        public static string RenamePrimaryStyleName(DocumentModel documentModel, string primaryStyleName, string styleNameWithAliases) {
            string uniqueStyleName = documentModel.CreateUniqueStyleName(primaryStyleName);
            // With an empty primary name, the unique name is prefixed. Otherwise, String.Replace
            // swaps every occurrence of the primary name.
            if (String.IsNullOrEmpty(primaryStyleName))
                styleNameWithAliases = uniqueStyleName + styleNameWithAliases;
            else
                styleNameWithAliases = styleNameWithAliases.Replace(primaryStyleName, uniqueStyleName);
            return styleNameWithAliases;
        }
    }
}
