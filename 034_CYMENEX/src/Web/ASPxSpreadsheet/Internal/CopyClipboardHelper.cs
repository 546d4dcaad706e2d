/*
 * Routes spreadsheet copy output to a chosen buffer. Unless ClipboardSettings.Mode is Native, it
 * installs a WebSpreadSheetCopyClipboardService on the model when one is not already there, then
 * tells that service which buffer id to write into. In Native mode every method returns at once
 * and the model keeps its existing clipboard.
 */
using System;
using CYMENEX.Utils.Serializing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    // <summary>
    // A helper class used internally by web spreadsheet processing algorithms
    // that injects custom buffer-aware clipboard service into document model.
    // </summary>

    public static class CopyClipboardHelper {
        static bool NativaBehaviour { get { return ClipboardSettings.Mode == ClipboardMode.Native; } }

        static void EnsureProperClipbordService(DocumentModel model) {
            if (NativaBehaviour)
                return;
            // An already installed service is kept, so its current buffer id is not lost.
            if(!(model.Clipboard is WebSpreadSheetCopyClipboardService))
                model.Clipboard = new WebSpreadSheetCopyClipboardService(model);
        }
        public static void SetBufferId(DocumentModel model, Guid bufferId) {
            if (NativaBehaviour)
                return;
            CopyClipboardHelper.EnsureProperClipbordService(model);
            SetBufferId(model.Clipboard as WebSpreadSheetCopyClipboardService, bufferId);
        }

        static void SetBufferId(WebSpreadSheetCopyClipboardService clipboardService, Guid bufferId) {
            if (NativaBehaviour)
                return;
            clipboardService.SetBufferId(bufferId);
        }

        public static void ResetBufferId(DocumentModel model) {
            if (NativaBehaviour)
                return;
            CopyClipboardHelper.EnsureProperClipbordService(model);
            // Guid.Empty makes later copies store nothing, since ClipboardStorageWrapper.Set
            // ignores that id.
            SetBufferId(model.Clipboard as WebSpreadSheetCopyClipboardService, System.Guid.Empty);
        }
    }
}
