/*
 * Header data for columns or rows: model indices, their sizes and the total size. Copies of this
 * struct share the same arrays.
 */
using CYMENEX.Web.Internal;
using SystemIOInternal = CYMENEX.Web.ASPxSpreadsheet.Internal.SystemIOInternal;
using CYMENEX.Web.Internal.Compatibility;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public struct HeaderIndices
    {
        public int[] modelIndices;
        public int[] sizes;
        public int totalSize;
    }
}
