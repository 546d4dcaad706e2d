/*
 * Image export layouts: a single file, a single file page by page, or separate files.
 */
using System.Drawing;

namespace CYMENEX.IxriVik.Export.Image {
    #region RichEditImageExportMode
    public enum RichEditImageExportMode {
        SingleFile,
        SingleFilePageByPage,
        DifferentFiles
    }
    #endregion
}
