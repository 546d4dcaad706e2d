/*
 * Document kind for autoformat on Doc import: normal, letter or email.
 */
namespace CYMENEX.IxriVik.Import.Doc {
    public enum AutoformatDocumentType {
        Normal,
        Letter,
        Email
    }
}
