/*
 * Turns a public Paragraph into its start offset and length by casting it to NativeParagraph and
 * reading the inner model paragraph. A Paragraph of any other runtime type makes the cast throw.
 */
using CYMENEX.IxriVik.API.Native.Implementation;

namespace CYMENEX.IxriVik.API.Native {
    public static class DocumentHelper {
        public static int GetParagraphStart(Paragraph paragraph) {
            // The log position minus DocumentLogPosition.Zero gives the offset as an int.
            return ((NativeParagraph)paragraph).InnerParagraph.LogPosition - Model.DocumentLogPosition.Zero;
        }
        public static int GetParagraphLength(Paragraph paragraph) {
            return ((NativeParagraph)paragraph).InnerParagraph.Length;
        }
    }
}
