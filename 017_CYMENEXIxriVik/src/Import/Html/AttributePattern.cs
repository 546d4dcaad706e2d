/*
 * Holds one shared regular expression that splits an attribute condition into the named groups
 * attrName, attrEq and attrValue.
 */
namespace CYMENEX.IxriVik.Import.Html {
    using System.Text.RegularExpressions;
    using System;

    #region AttributePattern
    public static class AttributePattern {
        const string attrNamePattern = @"(?<attrName>\w*)";
        const string valuePattern = "\"?'?(?<attrValue>[^\"']*)\"?'?";
        const string eqPattern = @"(?<attrEq>=|\^=|\$=|~=|\*=|\|=)";
        const string spacePattern = @"\s*";
        /// <summary>
        /// The operator and value form one optional group, so a bare name still matches and the
        /// attrEq and attrValue groups stay unmatched.
        /// </summary>
        static readonly string pattern = String.Format("{0}{1}{0}({2}{0}{3}{0})?", spacePattern, attrNamePattern, eqPattern, valuePattern);
        public static Regex regex = new Regex(pattern);
    }
    #endregion
}
