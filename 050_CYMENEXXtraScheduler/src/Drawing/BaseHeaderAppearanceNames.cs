/*
 * Holds string keys for header appearances; each constant's value is exactly its own name.
 */
namespace CYMENEX.XtraScheduler.Drawing {
    public static class BaseHeaderAppearanceNames {
        public const string HeaderCaption = "HeaderCaption";
        public const string AdditionalHeaderCaption = "AdditionalHeaderCaption";
        public const string HeaderCaptionLine = "HeaderCaptionLine";
        /// <summary>
        /// The three Alternate keys repeat the first three with an Alternate prefix, and the last
        /// two selection keys follow the same plain-then-alternate split.
        /// </summary>
        public const string AlternateHeaderCaption = "AlternateHeaderCaption";
        public const string AlternateAdditionalHeaderCaption = "AlternateAdditionalHeaderCaption";
        public const string AlternateHeaderCaptionLine = "AlternateHeaderCaptionLine";
        public const string Selection = "Selection";
        public const string HeaderSelection = "HeaderSelection";
        public const string HeaderAlternateSelection = "HeaderAlternateSelection";
    }

}
