/*
 * Maps XLSB cell format and cell style format ordinals to positions in the tables kept by the base
 * XLS style sheet. Each register call uses its own running counter as the key, so the n-th record
 * read gets key n.
 */
using CYMENEX.Office;
using CYMENEX.SyvoRia.Internal;

#region XlsbImportStyleSheet

namespace CYMENEX.SyvoRia.Import.Xlsb {

    public class XlsbImportStyleSheet : XlsImportStyleSheet {
        int cellStyleFormatCount;
        int cellFormatCount;

        public XlsbImportStyleSheet(DocumentModelImporter importer)
            : base(importer) {
        }

        #region RegisterCellFormatCore
        /// <summary>
        /// Uses the last position of CellFormatTable, so the format must already be appended to
        /// that table before this call.
        /// </summary>
        protected override void RegisterCellFormatCore(int index) {
            XFCellFormatTable.Add(cellFormatCount, index);
            XFCellFormatIndexTable.Add(cellFormatCount, CellFormatTable.Count - 1);
            cellFormatCount++;
        }
        #endregion

        #region RegisterCellStyleFormatCore
        protected override void RegisterCellStyleFormatCore() {
            XFCellStyleFormatIndexTable.Add(cellStyleFormatCount, CellStyleFormatTable.Count - 1);
            cellStyleFormatCount++;
        }
        #endregion
    }
}
#endregion
