/*
 * Holds the worksheets of a DDE external workbook in order and finds them by name. Name lookups
 * scan from the first sheet and take the first one whose case-insensitive comparison reports 0.
 * When nothing matches, the string indexer returns null and the index lookup returns -1. CopyFrom
 * appends one new sheet per source sheet. GetRange with two names returns the contiguous block of
 * sheets between them.
 */
using System;
using System.Collections.Generic;
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model.External {
    #region DdeExternalWorksheetCollection
    public class DdeExternalWorksheetCollection : SimpleCollection<ExternalWorksheet>, IExternalWorksheetCollection, ISupportsCopyFrom<IExternalWorksheetCollection> {
        #region Fields
        readonly DdeExternalWorkbook workbook;
        #endregion

        public DdeExternalWorksheetCollection(DdeExternalWorkbook workbook)
            : base() {
            this.workbook = workbook;
        }

        public ExternalWorksheet this[string name] { get {
                int index = GetSheetIndexByName(name);
                if (index >= 0)
                    return this[index];
                else return null;
            } 
        } 

        #region Properties
        public DdeExternalWorkbook Workbook { get { return workbook; } }
        #endregion

        #region IExternalWorksheetCollection Members

        void IExternalWorksheetCollection.ForEach(Action<ExternalWorksheet> action) {
            base.ForEach(action);
        }
 

        #region ISupportCopyForm<IWorksheetCollection> Members

        /// <summary>
        /// Sheets already in this collection are kept. Each new sheet gets the source sheet's name
        /// and is added to this collection, and only then copies the source sheet's contents.
        /// </summary>
        public void CopyFrom(IExternalWorksheetCollection source) {
            List<ExternalWorksheet> range = source.GetRange();

            foreach (ExternalWorksheet sourceSheet in range) {
                ExternalWorksheet newSheet = new ExternalWorksheet(this.Workbook, sourceSheet.Name);
                this.Add(newSheet);
                newSheet.CopyFrom(sourceSheet);
            }
        }
        #endregion
        #endregion

        #region IExternalWorksheetCollection Members
        public List<ExternalWorksheet> GetRange() {
            return InnerList;
        }
        #endregion

        #region IExternalWorksheetCollection Members
        public List<ExternalWorksheet> GetRange(string startSheetName, string endSheetName) {
            int startIndex = GetSheetIndexByName(startSheetName);
            // If either name is not found the result is null, not an empty list.
            if (startIndex < 0)
                return null;
            int endIndex = GetSheetIndexByName(endSheetName);
            if (endIndex < 0)
                return null;
            // The two names may come in either order: a start at index 3 and an end at index 1
            // give Min 1 and count |1-3|+1 = 3, so sheets 1 to 3.
            return InnerList.GetRange(Math.Min(startIndex, endIndex), Math.Abs(endIndex - startIndex) + 1);
        }
        #endregion

        #region IExternalWorksheetCollection Members

        public int GetSheetIndexByName(string sheetName) {
            int count = this.Count;
            for (int i = 0; i < count; i++)
                if (sheetName.CompareInvariantCultureIgnoreCase(this[i].Name) == 0)
                    return i;
            return -1;
        }

        #endregion
    }
    #endregion
}
