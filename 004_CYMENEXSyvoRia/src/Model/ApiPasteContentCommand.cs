/*
 * Prepares a paste into a worksheet. It gets the platform clipboard service from the document
 * model and wraps it in a single paste-source and paste-options parameter object. It then builds
 * five paste commands for different content formats, each given the same worksheet, this command's
 * error handler and that one parameter object.
 */
namespace CYMENEX.SyvoRia.Model {
    using CYMENEX.Portable;
    using CYMENEX.SyvoRia.Commands;
    using System.Collections.Generic;

    public class ApiPasteContentCommand : ErrorHandledWorksheetCommand {
        public ApiPasteContentCommand(Worksheet worksheet, IErrorHandler errorHandler) : base(worksheet, errorHandler) {
        }

        protected internal override void ExecuteCore() {
            var clipboardService = DocumentModel.GetService<IPlatformClipboardService>();

            // The handlers are added in a fixed order: first the copied range, then the two binary
            // formats, then CSV text, then tab-delimited text.
            List<PasteContentWorksheetCommand> pasteCommandHandlers = new List<PasteContentWorksheetCommand>();
            Worksheet worksheet = Worksheet;
            IPasteSelectionParameters parameters = new PasteSelectionParameters() {
                PasteSource = new SpreadsheetPasteSource(clipboardService),
                PasteOptions = new ModelPasteSpecialOptions()
            };

            pasteCommandHandlers.Add(new PasteCopiedRange(worksheet, ErrorHandler, parameters));
            pasteCommandHandlers.Add(new PasteBiff8Content(worksheet, ErrorHandler, parameters));
            pasteCommandHandlers.Add(new PasteBiff12Content(worksheet, ErrorHandler, parameters));
            pasteCommandHandlers.Add(new PasteCsvText(worksheet, ErrorHandler, parameters));
            pasteCommandHandlers.Add(new PasteTabDelimitedText(worksheet, ErrorHandler, parameters));
        }
    }
}
