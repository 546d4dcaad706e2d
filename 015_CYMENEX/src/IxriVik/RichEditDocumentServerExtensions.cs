/*
 * Adds asynchronous load, template-load, save and PDF-export extension methods to
 * RichEditDocumentServer, plus synchronous property loading for the server and image export for
 * Document. Each server extension first reads the wrapped InternalRichEditDocumentServer through
 * GetInnerServer on the caller's thread. Load and template-load calls forward to the inner
 * server's own asynchronous methods and supply CancellationToken.None when no token is given. Save
 * and export calls instead wrap the inner server's synchronous methods in RunActionAsync or
 * RunFuncAsync. Those helpers run the call on the thread pool inside a CancellationHelper scope
 * built from the server's document model. Image export obtains its server through GetRichServer
 * and runs on the caller's thread.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using CYMENEX.Office.Utils;
using CYMENEX.XtraPrinting;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Export.Image;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik
{
    public static partial class RichEditDocumentServerExtensions
    {
        #region RichEditDocumentServer load extensions +

        /// <summary>
        /// Overloads without a token forward CancellationToken.None. Every load overload returns
        /// the inner server's Task&lt;bool&gt; directly, with no Task.Run wrapping here, so the
        /// result and any cancellation behaviour come straight from InternalRichEditDocumentServer.
        /// </summary>
        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, Stream stream) =>
            GetInnerServer(self).LoadDocumentAsync(stream, CancellationToken.None);

        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, Stream stream, CancellationToken cancellationToken) =>
            GetInnerServer(self).LoadDocumentAsync(stream, cancellationToken);

        /// <summary>
        /// A DocumentFormat argument is passed through unchanged; overloads without one call the
        /// inner overload that takes no format.
        /// </summary>
        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, Stream stream, DocumentFormat documentFormat) =>
            GetInnerServer(self).LoadDocumentAsync(stream, documentFormat, CancellationToken.None);

        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, Stream stream, DocumentFormat documentFormat, CancellationToken cancellationToken) =>
            GetInnerServer(self).LoadDocumentAsync(stream, documentFormat, cancellationToken);

        /// <summary>
        /// File-name overloads pass the path string exactly as given; this class neither checks nor
        /// opens the file.
        /// </summary>
        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, string fileName) =>
            GetInnerServer(self).LoadDocumentAsync(fileName, CancellationToken.None);

        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, string fileName, CancellationToken cancellationToken) =>
            GetInnerServer(self).LoadDocumentAsync(fileName, cancellationToken);

        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, string fileName, DocumentFormat documentFormat) =>
            GetInnerServer(self).LoadDocumentAsync(fileName, documentFormat, CancellationToken.None);

        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, string fileName, DocumentFormat documentFormat, CancellationToken cancellationToken) =>
            GetInnerServer(self).LoadDocumentAsync(fileName, documentFormat, cancellationToken);

        /// <summary>
        /// The sourceUri overloads add a string that travels with the stream and format; this class
        /// does not read or validate it.
        /// </summary>
        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, Stream stream, DocumentFormat documentFormat, string sourceUri) =>
            GetInnerServer(self).LoadDocumentAsync(stream, documentFormat, sourceUri, CancellationToken.None);

        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, Stream stream, DocumentFormat documentFormat, string sourceUri, CancellationToken cancellationToken) =>
            GetInnerServer(self).LoadDocumentAsync(stream, documentFormat, sourceUri, cancellationToken);

        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, string filename, DocumentFormat documentFormat, string sourceUri) =>
            GetInnerServer(self).LoadDocumentAsync(filename, documentFormat, sourceUri, CancellationToken.None);

        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, string filename, DocumentFormat documentFormat, string sourceUri, CancellationToken cancellationToken) =>
            GetInnerServer(self).LoadDocumentAsync(filename, documentFormat, sourceUri, cancellationToken);

        /// <summary>
        /// Byte-array overloads mirror the stream and file-name groups for an in-memory buffer; the
        /// array reference is passed on and is not copied in this class.
        /// </summary>
        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, byte[] buffer) =>
            GetInnerServer(self).LoadDocumentAsync(buffer, CancellationToken.None);

        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, byte[] buffer, CancellationToken cancellationToken) =>
            GetInnerServer(self).LoadDocumentAsync(buffer, cancellationToken);

        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, byte[] buffer, DocumentFormat documentFormat) =>
            GetInnerServer(self).LoadDocumentAsync(buffer, documentFormat, CancellationToken.None);

        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, byte[] buffer, DocumentFormat documentFormat, CancellationToken cancellationToken) =>
            GetInnerServer(self).LoadDocumentAsync(buffer, documentFormat, cancellationToken);

        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, byte[] buffer, DocumentFormat documentFormat, string sourceUri) =>
            GetInnerServer(self).LoadDocumentAsync(buffer, documentFormat, sourceUri, CancellationToken.None);

        public static Task<bool> LoadDocumentAsync(this RichEditDocumentServer self, byte[] buffer, DocumentFormat documentFormat, string sourceUri, CancellationToken cancellationToken) =>
            GetInnerServer(self).LoadDocumentAsync(buffer, documentFormat, sourceUri, cancellationToken);
        #endregion

        #region RichEditDocumentServer load template extensions +
        /// <summary>
        /// Template loads follow the same forwarding pattern as document loads. They call
        /// LoadDocumentTemplateAsync on the inner server with the same byte-array, file-name and
        /// stream shapes, and supply CancellationToken.None when no token is given.
        /// </summary>
        public static Task<bool> LoadDocumentTemplateAsync(this RichEditDocumentServer self, byte[] buffer) =>
            GetInnerServer(self).LoadDocumentTemplateAsync(buffer, CancellationToken.None);

        public static Task<bool> LoadDocumentTemplateAsync(this RichEditDocumentServer self, byte[] buffer, CancellationToken cancellationToken) =>
            GetInnerServer(self).LoadDocumentTemplateAsync(buffer, cancellationToken);

        public static Task<bool> LoadDocumentTemplateAsync(this RichEditDocumentServer self, byte[] buffer, DocumentFormat documentFormat) =>
            GetInnerServer(self).LoadDocumentTemplateAsync(buffer, documentFormat, CancellationToken.None);

        public static Task<bool> LoadDocumentTemplateAsync(this RichEditDocumentServer self, byte[] buffer, DocumentFormat documentFormat, CancellationToken cancellationToken) =>
            GetInnerServer(self).LoadDocumentTemplateAsync(buffer, documentFormat, cancellationToken);

        public static Task<bool> LoadDocumentTemplateAsync(this RichEditDocumentServer self, string fileName) =>
            GetInnerServer(self).LoadDocumentTemplateAsync(fileName, CancellationToken.None);

        public static Task<bool> LoadDocumentTemplateAsync(this RichEditDocumentServer self, string fileName, CancellationToken cancellationToken) =>
            GetInnerServer(self).LoadDocumentTemplateAsync(fileName, cancellationToken);

        public static Task<bool> LoadDocumentTemplateAsync(this RichEditDocumentServer self, string fileName, DocumentFormat documentFormat) =>
            GetInnerServer(self).LoadDocumentTemplateAsync(fileName, documentFormat, CancellationToken.None);

        public static Task<bool> LoadDocumentTemplateAsync(this RichEditDocumentServer self, string fileName, DocumentFormat documentFormat, CancellationToken cancellationToken) =>
            GetInnerServer(self).LoadDocumentTemplateAsync(fileName, documentFormat, cancellationToken);
        /// <summary>
        /// Stream template overloads pass the caller's stream as is; this class neither rewinds nor
        /// disposes it.
        /// </summary>
        public static Task<bool> LoadDocumentTemplateAsync(this RichEditDocumentServer self, Stream stream) =>
            GetInnerServer(self).LoadDocumentTemplateAsync(stream, CancellationToken.None);

        public static Task<bool> LoadDocumentTemplateAsync(this RichEditDocumentServer self, Stream stream, CancellationToken cancellationToken) =>
            GetInnerServer(self).LoadDocumentTemplateAsync(stream, cancellationToken);


        public static Task<bool> LoadDocumentTemplateAsync(this RichEditDocumentServer self, Stream stream, DocumentFormat documentFormat) =>
            GetInnerServer(self).LoadDocumentTemplateAsync(stream, documentFormat, CancellationToken.None);

        public static Task<bool> LoadDocumentTemplateAsync(this RichEditDocumentServer self, Stream stream, DocumentFormat documentFormat, CancellationToken cancellationToken) =>
            GetInnerServer(self).LoadDocumentTemplateAsync(stream, documentFormat, cancellationToken);

        #endregion

        #region RichEditDocumentServer save extensions +
        /// <summary>
        /// GetInnerServer runs synchronously on the caller's thread, so a null self throws
        /// NullReferenceException before any Task exists. Only the synchronous SaveDocument call
        /// moves to the thread pool through RunActionAsync.
        /// </summary>
        public static Task SaveDocumentAsync(this RichEditDocumentServer self, string fileName, DocumentFormat documentFormat)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunActionAsync(() => server.SaveDocument(fileName, documentFormat), server, CancellationToken.None);
        }

        /// <summary>
        /// The caller's token goes only to RunActionAsync, which binds it to the CancellationHelper
        /// around the save.
        /// </summary>
        public static Task SaveDocumentAsync(this RichEditDocumentServer self, string fileName, DocumentFormat documentFormat, CancellationToken cancellationToken)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunActionAsync(() => server.SaveDocument(fileName, documentFormat), server, cancellationToken);
        }

        /// <summary>
        /// The save writes to the caller's stream from a pool thread after this method has
        /// returned; nothing here rewinds or disposes the stream.
        /// </summary>
        public static Task SaveDocumentAsync(this RichEditDocumentServer self, Stream stream, DocumentFormat documentFormat)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunActionAsync(() => server.SaveDocument(stream, documentFormat), server, CancellationToken.None);
        }

        public static Task SaveDocumentAsync(this RichEditDocumentServer self, Stream stream, DocumentFormat documentFormat, CancellationToken cancellationToken)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunActionAsync(() => server.SaveDocument(stream, documentFormat), server, cancellationToken);
        }

        /// <summary>
        /// The lambda captures the stream, format and EncryptionSettings, and reads them only when
        /// the pool thread runs SaveDocument.
        /// </summary>
        public static Task SaveDocumentAsync(this RichEditDocumentServer self, Stream stream, DocumentFormat documentFormat, EncryptionSettings encryptionSettings)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunActionAsync(() => server.SaveDocument(stream, documentFormat,encryptionSettings), server, CancellationToken.None);
        }

        public static Task SaveDocumentAsync(this RichEditDocumentServer self, Stream stream, DocumentFormat documentFormat, EncryptionSettings encryptionSettings, CancellationToken cancellationToken)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunActionAsync(() => server.SaveDocument(stream, documentFormat, encryptionSettings), server, cancellationToken);
        }

        public static Task SaveDocumentAsync(this RichEditDocumentServer self, string fileName, DocumentFormat documentFormat, EncryptionSettings encryptionSettings)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunActionAsync(() => server.SaveDocument(fileName, documentFormat, encryptionSettings), server, CancellationToken.None);
        }

        public static Task SaveDocumentAsync(this RichEditDocumentServer self, string fileName, DocumentFormat documentFormat, EncryptionSettings encryptionSettings, CancellationToken cancellationToken)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunActionAsync(() => server.SaveDocument(fileName, documentFormat, encryptionSettings), server, cancellationToken);
        }

        /// <summary>
        /// Without a target, SaveDocument returns the document as bytes. RunFuncAsync is used
        /// instead of RunActionAsync, so that byte array becomes the Task result.
        /// </summary>
        public static Task<byte[]> SaveDocumentAsync(this RichEditDocumentServer self, DocumentFormat documentFormat)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunFuncAsync(() => server.SaveDocument(documentFormat), server, CancellationToken.None);
        }

        public static Task<byte[]> SaveDocumentAsync(this RichEditDocumentServer self, DocumentFormat documentFormat, CancellationToken cancellationToken)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunFuncAsync(() => server.SaveDocument(documentFormat), server, cancellationToken);
        }

        /// <summary>
        /// This is the same byte-returning path, with EncryptionSettings captured and handed to
        /// SaveDocument on the pool thread.
        /// </summary>
        public static Task<byte[]> SaveDocumentAsync(this RichEditDocumentServer self, DocumentFormat documentFormat, EncryptionSettings encryptionSettings)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunFuncAsync(() => server.SaveDocument(documentFormat, encryptionSettings), server, CancellationToken.None);
        }

        public static Task<byte[]> SaveDocumentAsync(this RichEditDocumentServer self, DocumentFormat documentFormat, EncryptionSettings encryptionSettings, CancellationToken cancellationToken)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunFuncAsync(() => server.SaveDocument(documentFormat, encryptionSettings), server, cancellationToken);
        }
        #endregion

        #region RichEditDocumentServer export pdf
        /// <summary>
        /// PDF export reuses the save path: the synchronous ExportToPdf call runs on the thread
        /// pool through RunActionAsync, inside the same cancellation scope.
        /// </summary>
        public static Task ExportToPdfAsync(this RichEditDocumentServer self, Stream stream)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunActionAsync(() => server.ExportToPdf(stream), server, CancellationToken.None);
        }

        public static Task ExportToPdfAsync(this RichEditDocumentServer self, Stream stream, CancellationToken cancellationToken)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunActionAsync(() => server.ExportToPdf(stream), server, cancellationToken);
        }

        /// <summary>
        /// PdfExportOptions is captured by the lambda and read only when the pool thread calls
        /// ExportToPdf.
        /// </summary>
        public static Task ExportToPdfAsync(this RichEditDocumentServer self, Stream stream, PdfExportOptions pdfExportOptions)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunActionAsync(() => server.ExportToPdf(stream, pdfExportOptions), server, CancellationToken.None);
        }

        public static Task ExportToPdfAsync(this RichEditDocumentServer self, Stream stream, PdfExportOptions pdfExportOptions, CancellationToken cancellationToken)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunActionAsync(() => server.ExportToPdf(stream, pdfExportOptions), server, cancellationToken);
        }

        /// <summary>
        /// The path reaches ExportToPdf only on the pool thread, so any exception it raises for
        /// that path faults the returned task instead of throwing to the caller.
        /// </summary>
        public static Task ExportToPdfAsync(this RichEditDocumentServer self, string fileName)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunActionAsync(() => server.ExportToPdf(fileName), server, CancellationToken.None);
        }

        public static Task ExportToPdfAsync(this RichEditDocumentServer self, string fileName, CancellationToken cancellationToken)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunActionAsync(() => server.ExportToPdf(fileName), server, cancellationToken);
        }

        public static Task ExportToPdfAsync(this RichEditDocumentServer self, string fileName, PdfExportOptions pdfExportOptions)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunActionAsync(() => server.ExportToPdf(fileName, pdfExportOptions), server, CancellationToken.None);
        }

        public static Task ExportToPdfAsync(this RichEditDocumentServer self, string fileName, PdfExportOptions pdfExportOptions, CancellationToken cancellationToken)
        {
            InternalRichEditDocumentServer server = GetInnerServer(self);
            return RunActionAsync(() => server.ExportToPdf(fileName, pdfExportOptions), server, cancellationToken);
        }
        #endregion  
        /// <summary>
        /// Adapts a void action to RunFuncAsync by returning a constant true, so saves and exports
        /// share one threading and cancellation path. The Task&lt;bool&gt; is returned as a plain
        /// Task, so the true value is not exposed through the return type.
        /// </summary>
        private static Task RunActionAsync(Action action, InternalRichEditDocumentServer server, CancellationToken cancellationToken) => RunFuncAsync(() => {
            action();
            return true;
        }, server, cancellationToken);

        /// <summary>
        /// Runs action on the thread pool via Task.Run. The token is not passed to Task.Run, so the
        /// delegate is queued even when the token is already canceled, and any reaction to
        /// cancellation rests with the CancellationHelper. Exceptions thrown inside, including from
        /// the helper, fault the returned task.
        /// </summary>
        private static Task<T> RunFuncAsync<T>(Func<T> action, InternalRichEditDocumentServer server, CancellationToken cancellationToken) =>
            Task.Run(() => {
                // The helper is created from the server's DocumentModel and the token before
                // action runs. The using statement disposes it once action returns or throws, so
                // its scope covers exactly one operation.
                using(new CancellationHelper(server.DocumentModel, cancellationToken))
                    return action();
            });

        /// <summary>
        /// Every RichEditDocumentServer extension here goes through this accessor. It reads
        /// InnerServer with no null check, so a null self surfaces as a NullReferenceException at
        /// this point.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        private static InternalRichEditDocumentServer GetInnerServer(RichEditDocumentServer self) =>
            self.InnerServer;

        #region document properties +
        /// <summary>
        /// Property loads are synchronous and run on the caller's thread with no cancellation
        /// scope; they return whatever the inner server produces.
        /// </summary>
        public static ReadOnlyDocumentProperties LoadDocumentProperties(this RichEditDocumentServer self, string fileName) => GetInnerServer(self).LoadDocumentProperties(fileName);
        public static ReadOnlyDocumentProperties LoadDocumentProperties(this RichEditDocumentServer self, string fileName, DocumentFormat documentFormat) => GetInnerServer(self).LoadDocumentProperties(fileName,documentFormat);
        public static ReadOnlyDocumentProperties LoadDocumentProperties(this RichEditDocumentServer self, Stream stream) => GetInnerServer(self).LoadDocumentProperties(stream);
        public static ReadOnlyDocumentProperties LoadDocumentProperties(this RichEditDocumentServer self, Stream stream, DocumentFormat documentFormat) => GetInnerServer(self).LoadDocumentProperties(stream, documentFormat);

        #endregion  

        #region image export +
        /// <summary>
        /// Image export extends Document rather than the server and obtains an
        /// InnerRichEditDocumentServer through GetRichServer. It runs synchronously, and overloads
        /// without options pass a newly constructed RichEditImageExportOptions.
        /// </summary>
        public static void ExportToImage(this Document document, string path)
        {
            InnerRichEditDocumentServer innerServer = GetRichServer(document);
            innerServer.ExportToImageCore(path, new RichEditImageExportOptions());
        }

        public static void ExportToImage(this Document document, string path, RichEditImageExportOptions options)
        {
            InnerRichEditDocumentServer innerServer = GetRichServer(document);
            innerServer.ExportToImageCore(path, options);
        }

        /// <summary>
        /// The overloads without a path return the export as a read-only list of streams; nothing
        /// in these methods disposes those streams.
        /// </summary>
        public static IReadOnlyList<Stream> ExportToImage(this Document document) {
            InnerRichEditDocumentServer innerServer = GetRichServer(document);
            return innerServer.ExportToImageCore(new RichEditImageExportOptions());
        }

        /// <summary>
        /// The options object is passed to ExportToImageCore as given, with no null check in this
        /// method.
        /// </summary>
        public static IReadOnlyList<Stream> ExportToImage(this Document document, RichEditImageExportOptions options)
        {
            InnerRichEditDocumentServer innerServer = GetRichServer(document);
            return innerServer.ExportToImageCore(options);
        }
        #endregion
    }
}
