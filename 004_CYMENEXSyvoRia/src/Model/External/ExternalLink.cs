/*
 * Wraps the workbook behind one external reference and reports whether it is a DDE data source or
 * an ordinary external workbook. The kind is decided only by the workbook's runtime type, so the
 * two flags are always opposite.
 */
using System;

namespace CYMENEX.SyvoRia.Model.External
{
    #region ExternalLink
    /// <summary>
    /// Provides access and editing capabilities for the external link. 
    /// </summary>
    public class ExternalLink {
        #region Fields
        ExternalWorkbook workbook;
        #endregion

        #region System
        /// <summary>
        /// Starts with a new, non-DDE workbook attached to the given host document.
        /// </summary>
        public ExternalLink(DocumentModel hostWorkbook) {
            workbook = new ExternalWorkbook(hostWorkbook);
        }
        public ExternalLink(ExternalWorkbook workbook) {
            this.workbook = workbook;
        }
        #endregion

        #region Properties
        public ExternalWorkbook Workbook {
            get { return workbook; }
            internal set {
                workbook = value;
            } 
        }

        /// <summary>
        /// Gets whether the external link is workbook.
        /// </summary>
        public bool IsExternalWorkbook { get { return !IsDataSource; } }
        /// <summary>
        /// Gets whether the external link is data source.
        /// </summary>
        public bool IsDataSource { get { return workbook is DdeExternalWorkbook; } }
        #endregion

        /// <summary>
        /// Copies into the workbook this link already holds instead of replacing it, so Workbook
        /// still refers to the same object afterwards.
        /// </summary>
        public void CopyFrom(ExternalLink source)
        {
            ExternalWorkbook otherWorkbook = source.Workbook;

            ExternalWorkbook wb = Workbook;
            wb.CopyFrom(otherWorkbook);
        }

        #region ToString override
        /// <summary>
        /// DDE links show their service and topic, other links show the stored path; both add the
        /// sheet count.
        /// </summary>
        public override string ToString() {
            if (IsDataSource)
                return String.Format("External DDE link, service|topic: {0}|{1}, sheets count: {2}", ((DdeExternalWorkbook)workbook).DdeServiceName, ((DdeExternalWorkbook)workbook).DdeServerTopic, workbook.SheetCount);
            else
                return String.Format("Ext. link, path: {0}, sheets count: {1}", workbook.Path, workbook.SheetCount);
        }
        #endregion
    }
    #endregion
}
