/*
 * Holds one external sheet reference as three read-only integers: a supporting-link index and the
 * first and last sheet of its scope, all set once by the constructor.
 */
namespace CYMENEX.SyvoRia.Import.Xlsb {
    public class ExternalSheets {
        private readonly int linkIndex;
        private readonly int scopeFirstSheet;
        private readonly int scopeLastSheet;
        public ExternalSheets(int linkIndex, int firstSheet, int lastSheet) {
            this.linkIndex = linkIndex;
            this.scopeFirstSheet = firstSheet;
            this.scopeLastSheet = lastSheet;
        }

        public int SupportLinkIndex => linkIndex;

        public int ScopeFirstSheet => scopeFirstSheet;

        public int ScopeLastSheet => scopeLastSheet;
    }
}
