/*
 * Signs PDF documents and inspects the signatures in them, working from a source stream that stays
 * fixed for the signer's lifetime. A parsed document object is built from that stream and rebuilt
 * after every save, so each save starts again from the source content. Several signatures passed
 * to one save are applied in turn through in-memory copies, each pass parsing the output of the
 * one before. Field-based operations first check that an interactive form exists. Static helpers
 * draw a signature builder's appearance by placing it on a throwaway one-page document and
 * rendering that page.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Office;
using CYMENEX.Office.Crypto;
using CYMENEX.Office.DigitalSignatures;
using CYMENEX.Pdf.Drawing;
using CYMENEX.Pdf.Native;
using CYMENEX.Pdf.Native.DocumentSigning;
using CYMENEX.Pdf.Localization;

namespace CYMENEX.Pdf {
    public class PdfDocumentSigner : IDisposable {
        public static Bitmap CreateBitmap(PdfSignatureBuilder builder, Size size) {
            return (Bitmap)SystemDrawingConverter.UnwrapImage(CreateBitmapCore(builder, size, true), true);
        }
        public static DXBitmap CreateDXBitmap(PdfSignatureBuilder builder, Size size) {
            return CreateBitmapCore(builder, size, false);
        }

        /// <summary>
        /// Builds a one-page document the size of the bitmap, adds a signature field named "sign"
        /// covering the page, and sets the builder's appearance form as that field's normal
        /// appearance. It then renders page 1 with the longer side as the size limit, so 200x100
        /// gives a page rectangle of 0,0,200,100 and a limit of 200.
        /// </summary>
        static DXBitmap CreateBitmapCore(PdfSignatureBuilder builder, Size size, bool isGdiMethod) {
            using(PdfProcessingBackend backend = new PdfProcessingBackend(null)) {
                PdfDocument doc = new PdfDocument();
                backend.SetDocument(doc);
                PdfRectangle rect = new PdfRectangle(0, 0, size.Width, size.Height);
                PdfPage page = doc.AddPage(rect);
                backend.DocumentState.AddFormFields(new PdfAcroFormField[] { new PdfAcroFormSignatureField("sign", 1, rect) });
                var catalog = doc.DocumentCatalog;
                PdfForm form = new PdfForm(catalog, rect);
                builder.Description.CreateAppearance(form);
                doc.AcroForm.Fields.First().Widget.Appearance.Normal.SetForm(null, form);
                backend.CheckPlatformOperation(isGdiMethod, "CreateDXBitmap");
                return backend.CreateBitmap(1, Math.Max(size.Width, size.Height));
            }
        }

        readonly Stream documentStream;
        readonly bool leaveOpen;
        /// <summary>
        /// Keeps the password so the document can be re-parsed after saves; disposed together with
        /// the signer.
        /// </summary>
        readonly EncryptionPassword password = new EncryptionPassword();

        /// <summary>
        /// Replaced after each save, so it always holds the parsed source document again once a
        /// save returns.
        /// </summary>
        PdfDocumentObject document;

        public bool FailOnInvalidDocument { get; set; }

        public int PageCount { get { return document.Catalog.Pages.Count; } }


        public PdfDocumentSigner(string filePath)
            : this(filePath, null) {
        }
        public PdfDocumentSigner(string filePath, string password) {
            if(filePath == null)
                throw new ArgumentNullException("filePath");
            // The signer opens this stream itself, so leaveOpen is false and Dispose closes it.
            documentStream = File.OpenRead(filePath);
            leaveOpen = false;
            this.password.Password = password;
            document = new PdfDocumentObject(documentStream, password);
        }
        public PdfDocumentSigner(Stream stream)
            : this(stream, null, false) {
        }
        public PdfDocumentSigner(Stream stream, string password)
            : this(stream, password, false) {
        }
        public PdfDocumentSigner(Stream stream, string password, bool leaveOpen) {
            if(stream == null)
                throw new ArgumentNullException("stream");
            this.documentStream = stream;
            this.leaveOpen = leaveOpen;
            this.password.Password = password;
            document = new PdfDocumentObject(documentStream, password);
        }

        public PdfDeferredSigner SignDeferred(PdfDeferredSignatureBuilder builder) {
            if(builder == null)
                throw new ArgumentNullException("builder");
            return new PdfDeferredSigner(builder, this);
        }

        public IList<string> GetSignatureFieldNames(bool emptyFieldsOnly) {
            // Returns an empty array, not null, when the document has no interactive form.
            return document.Catalog.AcroForm?.GetSignatureFieldNames(emptyFieldsOnly) ?? EmptyArray<string>.Instance;
        }
        public void AddToDss(string signatureFieldName, IList<byte[]> certificates, IList<byte[]> crls, IList<byte[]> ocsp) {
            ValidateFormFieldName(signatureFieldName);
            document.Catalog.AddToDss(signatureFieldName, certificates, crls, ocsp);
        }
        public void AddToDss(string signatureFieldName, ICrlClient crl, IOcspClient ocsp, ICertificateStoreProvider provider) {
            ValidateFormFieldName(signatureFieldName);
            document.Catalog.AddToDss(signatureFieldName, crl, ocsp, provider);
        }
        public IList<PdfSignatureInfo> GetSignatureInfo() {
            return document.Catalog.AcroForm?.GetSignatureInfo() ?? EmptyArray<PdfSignatureInfo>.Instance;
        }
        public void ClearSignatureField(string formFieldName) {
            ValidateFormFieldName(formFieldName);
            document.Catalog.AcroForm.RemoveSignature(formFieldName);
        }
        public void ClearSignatureFields() {
            // Passes false, so filled and empty signature fields are all cleared.
            foreach(string fieldName in GetSignatureFieldNames(false))
                ClearSignatureField(fieldName);
        }
        public PdfPkcs7Signature GetPdfPkcs7Signature(string signatureFieldName) {
            ValidateFormFieldName(signatureFieldName);
            // Finds the field among the existing signature entries; a name that has no signature
            // entry causes the ArgumentException below.
            var info = document.Catalog.AcroForm?.GetSignatureInfo()?.FirstOrDefault(x => x.FieldName == signatureFieldName);
            if (info == null) throw new ArgumentException("The " + signatureFieldName + " form field is not a signature form field", "signatureFieldName");
            // The signature object is handed the source stream, not a saved copy.
            var signature = new PdfPkcs7Signature(info, documentStream);
            return signature;
        }

        public void SaveDocument(string filePath, params PdfSignatureBuilder[] signatures) {
            if(filePath == null)
                throw new ArgumentNullException("filePath");
            using(FileStream stream = File.Create(filePath)) {
                SaveDocument(stream, signatures);
            }
        }
        public void SaveDocument(Stream stream, params PdfSignatureBuilder[] signatures) {
            if(stream == null)
                throw new ArgumentNullException("stream");
            // An empty array is allowed, and the document is then saved with a null builder; a
            // null element is rejected.
            if(signatures == null || signatures.Any(s => s == null))
                throw new ArgumentNullException("signatures");
            // With 3 builders, the first two are each saved to memory and re-parsed, so the second
            // signs the output of the first, and only the third writes to the target stream.
            if(signatures.Length > 1) {
                for(int i = 0; i < signatures.Length - 1; i++) {
                    MemoryStream memoryStream = new MemoryStream();
                    document.SaveDocument(memoryStream, FailOnInvalidDocument, signatures[i]);
                    memoryStream.Position = 0;
                    document = new PdfDocumentObject(memoryStream, password.Password);
                }
                document.SaveDocument(stream, FailOnInvalidDocument, signatures.Last());
            } else {
                document.SaveDocument(stream, FailOnInvalidDocument, signatures.Length > 0 ? signatures[0] : null);
            }
            // Re-parses the source stream, so the signatures just written do not remain in this
            // signer's document.
            document = new PdfDocumentObject(documentStream, password.Password);
        }
        public void Dispose() {
            if(!leaveOpen)
                documentStream.Dispose();
            password.Dispose();
        }

        /// <summary>
        /// Returns the content information from the save, then reloads the source document like the
        /// public save does.
        /// </summary>
        internal PdfSignatureContentInfo SaveDocument(Stream stream, PdfSignatureBuilder signature) {
            var info = document.SaveDocument(stream, FailOnInvalidDocument, signature);
            document = new PdfDocumentObject(documentStream, password.Password);
            return info;
        }
        /// <summary>
        /// Checks only that the name is non-null and that the document has an interactive form; it
        /// does not check that a field with this name exists.
        /// </summary>
        void ValidateFormFieldName(string formFieldName) {
            if(formFieldName == null)
                throw new ArgumentNullException("formFieldName");
            PdfInteractiveFormObject form = document.Catalog.AcroForm;
            if(form == null)
                PdfInteractiveFormObject.ThrowFormFieldNotFoundException(formFieldName);
        }
    }
}
