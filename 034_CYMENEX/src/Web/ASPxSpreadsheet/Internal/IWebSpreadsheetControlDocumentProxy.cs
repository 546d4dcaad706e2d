/*
 * Contract for an object that owns a web spreadsheet control's document. It exposes the control,
 * the model, the workbook and the active sheet, and it creates, loads, saves, exports and clones
 * the document. It is disposable, so whoever holds it disposes it when finished.
 */
using System;
using System.Drawing.Imaging;
using System.IO.Compression;
using System.Security.Cryptography;
using System.Web;
using CYMENEX.Data.Native;
using CYMENEX.Spreadsheet;
using CYMENEX.Utils;
using CYMENEX.Web.ASPxSpreadsheet.Html;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.Web.ASPxSpreadsheet.Internal.CharsetDetector;
using CYMENEX.Web.ASPxSpreadsheet.Internal.Commands;
using CYMENEX.Web.ASPxSpreadsheet.Internal.Model;
using CYMENEX.Web.ASPxSpreadsheet.Internal.Rendering;
using CYMENEX.Web.ASPxSpreadsheet.Internal.Spreadsheet;
using CYMENEX.Web.ASPxSpreadsheet.Utils.Serialization;
using CYMENEX.Web.Internal;
using CYMENEX.Web.Internal.Compatibility;
using CYMENEX.Web.Office.Internal;
using CYMENEX.Web.Utils;
using CYMENEX.Web.Utils.Storages;
using CYMENEX.XtraCharts;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.SyvoRia.Import.OpenXml;
using CYMENEX.SyvoRia.Internal;
using CYMENEX.SyvoRia.Internal.Handlers;
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.History;
using CompoundFile = CYMENEX.SyvoRia.Import.Xls.CompoundFile;
using CYMENEX.SyvoRia.Model.Printing;
using CYMENEX.Web.Utils.Compatibility;
using CYMENEX.Web.Internal.Native;
using CYMENEX.SyvoRia.Commands.Internal;
using CYMENEX.Spreadsheet.Native;
using CYMENEX.Spreadsheet.Layout.Engine.Native;
using CYMENEX.SyvoRia.DocumentFormats.OpenDocument;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    public interface IWebSpreadsheetControlDocumentProxy : IDisposable {
        WebSpreadsheetControl WebSpreadsheetControl { get; }
        DocumentModel DocumentModel { get; }
        void CreateNewDocument();
        /// <summary>
        /// Loads the document from a content container and reports success as a bool.
        /// </summary>
        bool LoadDocument(DocumentContentContainer documentContentContainer);
        /// <summary>
        /// Loading from a hibernation chamber also takes the document path and its current format.
        /// </summary>
        bool LoadDocument(HibernationChamber hibernationChamber, string documentPath, DocumentFormat currentFormat);
        void Save(DocumentContentContainer documentContentContainer);
        /// <summary>
        /// Returns the document serialized in the requested format.
        /// </summary>
        byte[] ExportToByteArray(DocumentFormat documentFormat);
        /// <summary>
        /// The clone is returned as bytes rather than as a model object.
        /// </summary>
        byte[] CloneDocument();
        IWorkbook Document { get; }
        /// <summary>
        /// Works out the document's format instead of taking one as input.
        /// </summary>
        DocumentFormat CalculateDocumentFormat();
        CYMENEX.SyvoRia.Model.Worksheet ActiveSheet { get; }
    }
}
