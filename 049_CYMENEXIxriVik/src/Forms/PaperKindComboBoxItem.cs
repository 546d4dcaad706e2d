/*
 * Pairs a DXPaperKind with a display name for a combo box item, comparing items by paper kind
 * alone.
 */
namespace CYMENEX.IxriVik.Forms {
    using CYMENEX.IxriVik.Localization;
    using CYMENEX.Drawing.Printing;
    using System.Windows.Forms;
    public class PaperKindComboBoxItem {
        public PaperKindComboBoxItem(DXPaperKind paperKind, string displayName) {
            this.PaperKind = paperKind;
            this.DisplayName = displayName;
        }
        public string DisplayName { get; private set; }
        public DXPaperKind PaperKind { get; private set; }
        public override bool Equals(object obj) {
            PaperKindComboBoxItem item = obj as PaperKindComboBoxItem;
            if(item == null)
                return false;
            // The display name is ignored, so items with the same paper kind but different names
            // are equal.
            return item.PaperKind == PaperKind;
        }
        public override int GetHashCode() {
            // Hashes only the paper kind, so items that are equal always share a hash code.
            return PaperKind.GetHashCode();
        }
        public override string ToString() {
            // Falls back to the paper kind's own text when the display name is null or empty.
            return !string.IsNullOrEmpty(DisplayName) ? DisplayName : PaperKind.ToString();
        }
    }
}
