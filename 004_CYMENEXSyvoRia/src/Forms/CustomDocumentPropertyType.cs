/*
 * Lists the four value types a custom document property can hold.
 */
using System;

namespace CYMENEX.SyvoRia.Forms {
    #region CustomDocumentPropertyType
    public enum CustomDocumentPropertyType {
        Text,
        Number,
        DateTime,
        Boolean
    }
    #endregion
}
