/*
 * Holds an external workbook together with its external link index. Both are fixed at
 * construction, and neither the workbook nor the index is checked here.
 */
namespace CYMENEX.SyvoRia.Import.Xls {
    using CYMENEX.SyvoRia.Model.External;

    internal class ExternalWorkbookInfo {
        internal ExternalWorkbookInfo(ExternalWorkbook externalWorkbook, int externalLinkIndex) {
            ExternalWorkbook = externalWorkbook;
            ExternalLinkIndex = externalLinkIndex;
        }

        #region Internal Properties
        internal ExternalWorkbook ExternalWorkbook { get; }
        internal int ExternalLinkIndex { get; }
        #endregion
    }
}
