/*
 * Supplies the server-side pieces that route spreadsheet copy and paste through
 * ClipboardStorageWrapper instead of a system clipboard. Unless ClipboardSettings.Mode is Native,
 * the copy service writes copied ranges, in the configured format, into the buffer whose id was
 * set on it. The paste source reads that same buffer by id. The mock platform clipboard only fills
 * the base paste source's constructor argument.
 */
using System;
using System.IO;
using CYMENEX.Portable;
using CYMENEX.Portable.Input;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Model;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Serializing.Biff8;
using CYMENEX.Office.Utils;
using CYMENEX.Web.Fonts.Internal;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    // <summary>
    // A helper class used internally by web spreadsheet processing algorithms.
    // Represents a mock of an actual clipboard service.
    // because of its inability to actually be used with server-based platform.
    // </summary>

    class WebSpreadsheetClipboardProviderMock : IPlatformClipboardService {
        public WebSpreadsheetClipboardProviderMock() { }

        public void Clear() {
            // Every member throws InvalidOperationException, so any call that reaches this
            // clipboard fails at once.
            throw new InvalidOperationException();
        }

        public bool ContainsData(string format) {
            throw new InvalidOperationException();
        }
        public bool ContainsData(string format, bool autoConvert) {
            throw new InvalidOperationException();
        }

        public object GetData(string format) {
            throw new InvalidOperationException();
        }

        public IPortableDataObject GetDataObject() {
            throw new InvalidOperationException();
        }

        public void SetData(string format, object data) {
            throw new InvalidOperationException();
        }

        public void SetDataObject(IPortableDataObject data) {
            throw new InvalidOperationException();
        }

        public void SetDataObject(IPortableDataObject data, bool copy) {
            throw new InvalidOperationException();
        }
    }

    // <summary>
    // A helper class used internally by web spreadsheet processing algorithms
    // for setting up an actual clipboard service.
    // </summary>

    class WebSpreadSheetCopyClipboardService : SpreadsheetClipboard, IClipboard {
        /// <summary>
        /// Empty until SetBufferId is called; while it stays empty, SetData stores nothing because
        /// ClipboardStorageWrapper.Set ignores Guid.Empty.
        /// </summary>
        Guid currentBufferId = Guid.Empty;
        string Format => ClipboardSettings.Format;
        bool NativeBehaviour { get { return ClipboardSettings.Mode == ClipboardMode.Native; } }
        public WebSpreadSheetCopyClipboardService(IServiceProvider serviceProvider) : base(serviceProvider)  {}

        /// <summary>
        /// These members use new rather than override, so they hide the base members; a call made
        /// through a SpreadsheetClipboard reference still runs the base version.
        /// </summary>
        public new void Clear() {
            // Outside Native mode, clearing does nothing and stored buffers are left to expire in
            // ClipboardStorage.
            if (NativeBehaviour)
                base.Clear();
        }

        public new void LeaveCopiedDataInClipboard() {
            if (NativeBehaviour)
                base.LeaveCopiedDataInClipboard();
        }

        public new void SetData(ICopiedRangeDataForClipboard dataProvider, CopiedRangeProvider copiedRangeProvider) {
            if (NativeBehaviour) {
                base.SetData(dataProvider, copiedRangeProvider);
                return;
            }

            // Asks the data provider for the range in ClipboardSettings.Format, which defaults to
            // Biff8; the result is handed to ClipboardStorageWrapper as a Stream.
            object value = dataProvider.GetData(Format, copiedRangeProvider);

            ClipboardStorageWrapper.Set(currentBufferId, value as Stream);
        }

        public void SetBufferId(Guid bufferId) {
            currentBufferId = bufferId;
        }
    }

    // <summary>
    // A helper class used internally by web spreadsheet processing algorithms
    // for setting up an actual paste source.
    // </summary>

    public class WebSpreadsheetPasteSource : SpreadsheetPasteSource {
        Guid bufferId;
        string SupportFormat => ClipboardSettings.Format;
        /// <summary>
        /// The base class receives the throwing mock; paste data comes from the buffer through the
        /// overrides below.
        /// </summary>
        public WebSpreadsheetPasteSource(Guid bufferId) : base(new WebSpreadsheetClipboardProviderMock()) {
            this.bufferId = bufferId;
        }

        public override bool ContainsData(string format, bool autoConvert) {
            return CheckHasFormat(format);
        }

        bool CheckHasFormat(string format) {
            // Only the one configured format is reported, compared without regard to case, and
            // autoConvert plays no part, so any other format gives false here and null from
            // GetData.
            return string.Equals(format, SupportFormat, StringComparison.InvariantCultureIgnoreCase);
        }

        public override object GetData(string format, bool autoConvert) {
            if (CheckHasFormat(format))
                return ClipboardStorageWrapper.Get(bufferId);
            else
                return null;
        }
    }
}
