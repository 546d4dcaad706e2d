/*
 * Splits PDF signing into two steps. The constructor saves the document into memory with a signer
 * that records the digest of the signed bytes instead of signing, and exposes that digest as
 * HashValue. Sign later copies the buffered document to a target and patches an externally
 * produced signature value into it, using the content info the save returned.
 */
using CYMENEX.Pdf.Native.DocumentSigning;
using System;
using System.IO;

namespace CYMENEX.Pdf
{
    public class PdfDeferredSigner
    {
        /// <summary>
        /// Forwards type, filter, subfilter and signature size from the builder's
        /// ExternalSignerInfo. Only the stream-based BuildSignature works; the digest-based
        /// overload throws NotSupportedException.
        /// </summary>
        private class DeferredSignatureHashCalculator : IExternalSigner
        {
            private readonly ExternalSignerInfo info;

            public byte[] HashValue { get; private set; }

            public string Type => info.Type;
            public string Filter => info.Filter;
            public string SubFilter => info.SubFilter;

            public DeferredSignatureHashCalculator(ExternalSignerInfo info) => this.info = info;

            public int GetSignatureSize() => info.SignatureSize;

            public byte[] BuildSignature(Stream stream)
            {
                // Keeps the digest of the stream supplied during saving; HashValue stays null
                // until this runs.
                HashValue = info.DigestCalculator.ComputeDigest(stream);
                return new byte[10];
            }

            public byte[] BuildSignature(byte[] digest, string digestAlgorithmOID) => throw new NotSupportedException();
        }

        private readonly Stream documentStream;
        private readonly PdfSignatureContentInfo contetInfo;

        public byte[] HashValue { get; }

        static void CheckSignatureValue(byte[] signatureValue)
        {
            if (signatureValue == null)
                throw new ArgumentNullException(nameof(signatureValue));
        }

        /// <summary>
        /// The calculator must be installed as builder.Signer before SaveDocument runs, because
        /// HashValue is read from it only after saving has called BuildSignature.
        /// </summary>
        internal PdfDeferredSigner(PdfDeferredSignatureBuilder builder, PdfDocumentSigner signer)
        {
            DeferredSignatureHashCalculator hashCalculator = new(builder.SignerInfo);
            builder.Signer = hashCalculator;

            documentStream = new MemoryStream();
            contetInfo = signer.SaveDocument(documentStream, builder);

            HashValue = hashCalculator.HashValue;
        }

        public void Sign(string filePath, byte[] signatureValue)
        {
            CheckSignatureValue(signatureValue);

            if (filePath == null)
                throw new ArgumentNullException(nameof(filePath));

            using (FileStream fs = File.Create(filePath))
                Sign(fs, signatureValue);
        }

        public void Sign(Stream stream, byte[] signatureValue)
        {
            CheckSignatureValue(signatureValue);

            if (stream == null)
                throw new ArgumentNullException(nameof(stream));

            // Rewinding lets repeated Sign calls each copy the whole buffer; the patch is applied
            // to the target stream, not to the buffer.
            documentStream.Position = 0;
            documentStream.CopyTo(stream);

            PdfSignatureModelObject.PatchStream(stream, signatureValue, contetInfo);
        }
    }
}
