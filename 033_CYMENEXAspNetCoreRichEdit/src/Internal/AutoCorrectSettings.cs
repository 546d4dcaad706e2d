/*
 * Plain settings holders for auto-correction: flags for numbering, capitalization, URL detection
 * and text replacement, plus a list of replace/with string pairs.
 */
using System.Collections.ObjectModel;

namespace CYMENEX.AspNetCore.RichEdit.Internal
{
    public class AutoCorrectSettings
    {
        public bool EnableAutomaticNumbering { get; set; }
        public bool CorrectTwoInitialCapitals { get; set; }
        public bool DetectUrls { get; set; }

        public bool ReplaceTextAsYouType { get; set; }
        public bool CaseSensitiveReplacement { get; set; }
        public Collection<AutoCorrectReplaceInfo> ReplaceInfoCollection { get; set; }
        
        /// <summary>
        /// By default automatic numbering and URL detection are on, the other three flags are off,
        /// and the replacement list is empty rather than null.
        /// </summary>
        public AutoCorrectSettings()
        {
            EnableAutomaticNumbering = true;
            CorrectTwoInitialCapitals = false;
            DetectUrls = true;
            ReplaceTextAsYouType = false;
            CaseSensitiveReplacement = false;
            ReplaceInfoCollection = new Collection<AutoCorrectReplaceInfo>();
        }
    }

    public class AutoCorrectReplaceInfo
    {
        public string Replace { get; set; }
        public string With { get; set; }

        /// <summary>
        /// Leaves Replace and With null; the two-argument form sets both.
        /// </summary>
        public AutoCorrectReplaceInfo(){}

        public AutoCorrectReplaceInfo(string replace, string with) : this()
        {
            Replace = replace;
            With = with;
        }
    }
}
