/*
 * Carries the workbook protection record: three 16-bit fields read and written in the same order
 * (book password verifier, revision password verifier, flags). Execute wraps the two verifiers in
 * protection objects and registers them on the credentials of the document model's workbook
 * protection options. It then sets the structure, windows and revisions locks from the low three
 * flag bits.
 */
using CYMENEX.Office.Utils;
using CYMENEX.SyvoRia.Import.Xlsb;
using CYMENEX.SyvoRia.Model;
using System;

namespace CYMENEX.SyvoRia.DocumentFormats.Xlsb {
    public class XlsbBookProtectionCommand : XlsbCommandBase {
        ushort bookPasswordVerifier;
        ushort revisionPasswordVerifier;
        /// <summary>
        /// Read as a signed 16-bit value. Execute examines only bits 0x1, 0x2 and 0x4, so other
        /// bits are written back but have no effect on the model.
        /// </summary>
        short bookProtectionFlags;

        public override IXlsbCommand GetInstance()
        {
            return this;
        }
        [CLSCompliant(false)]
        public ushort BookPasswordVerifier {
            get { return bookPasswordVerifier; }
            set { bookPasswordVerifier = value; }
        }
        [CLSCompliant(false)]
        public ushort RevisionPasswordVerifier {
            get { return revisionPasswordVerifier; }
            set { revisionPasswordVerifier = value; }
        }
        public short BookProtectionFlags {
            get { return bookProtectionFlags; }
            set { bookProtectionFlags = value; }
        }
        protected override void ReadCore(XlReader reader, XlsbContentBuilder contentBuilder) {
            bookPasswordVerifier = reader.ReadUInt16();
            revisionPasswordVerifier = reader.ReadUInt16();
            bookProtectionFlags = reader.ReadInt16();
        }
        protected override void WriteCore(System.IO.BinaryWriter writer) {
            writer.Write(bookPasswordVerifier);
            writer.Write(revisionPasswordVerifier);
            writer.Write(bookProtectionFlags);
        }
        public override XlsbCommandReturnCode Execute(XlsbContentBuilder contentBuilder) {
            ProtectionByPasswordVerifier passwordVerifier = new ProtectionByPasswordVerifier(
                bookPasswordVerifier);
            ProtectionByWorkbookRevisions revisionsProtection = 
                new ProtectionByWorkbookRevisions(
                    revisionPasswordVerifier);
            WorkbookProtectionOptions protection = 
                contentBuilder.DocumentModel.Properties.Protection;
            ProtectionCredentials credentials = protection.Credentials;
            // The password verifier is registered before the revisions protection, both on the
            // same credentials object taken from the model.
            credentials.RegisterPasswordVerifier(passwordVerifier);
            credentials.RegisterWorkbookRevisionsProtection(revisionsProtection);
            
            // Each lock is tested on its own bit. For example, flags 0x0005 lock structure and
            // revisions but leave windows unlocked. The > 0 test works here because masking with a
            // small positive constant never gives a negative result.
            protection.LockStructure = (bookProtectionFlags & 0x0001) > 0;
            protection.LockWindows = (bookProtectionFlags & 0x0002) > 0;
            protection.LockRevisions = (bookProtectionFlags & 0x0004) > 0;
            return XlsbCommandReturnCode.None;
        }
        protected override int GetSize() {
            // Six bytes: the two ushort verifiers and the short flags, in the order ReadCore and
            // WriteCore use.
            return 3 * sizeof(short);
        }
    }
}
