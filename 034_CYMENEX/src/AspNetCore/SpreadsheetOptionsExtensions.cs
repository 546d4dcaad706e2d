/*
 * Chainable configuration hooks on SpreadsheetOptions that write to static, process-wide state:
 * each method sets a static property, subscribes a handler to a static event, or registers a
 * global function, then returns the same options object. Because the state is static, calling an
 * event method twice adds a second subscription, while a second state provider replaces the first.
 */
using System;

namespace CYMENEX.AspNetCore {
    using CYMENEX.AspNetCore.Spreadsheet;
    using CYMENEX.AspNetCore.Spreadsheet.Internal;
    using CYMENEX.Spreadsheet.Functions;
    using CYMENEX.Web.ASPxSpreadsheet;
    using CYMENEX.Web.Office;
    using CYMENEX.Web.Office.Internal;
    using CYMENEX.SyvoRia;

    public static class SpreadsheetOptionsExtensions {
        public static SpreadsheetOptions AddHibernation(this SpreadsheetOptions spreadsheetOptions, Action<HibernationOptions> setupHibernation)
        {
            // The serializer is assigned before the setup delegate runs, and EnableHibernation is
            // set only after the delegate returns, so a delegate that throws leaves hibernation
            // disabled.
            ServiceManager.HibernationContainerSerializer = new HibernationSerializer_JsonImplementaion();
            setupHibernation(new HibernationOptions());
            DocumentManager.EnableHibernation = true;
            return spreadsheetOptions;
        }

        public static SpreadsheetOptions AddAutoSaving(this SpreadsheetOptions spreadsheetOptions, DocumentAutoSavingEventHandler handler)
        {
            DocumentManager.AutoSaving += handler;
            return spreadsheetOptions;
        }

        public static SpreadsheetOptions AddCellValueChanged(this SpreadsheetOptions spreadsheetOptions, CellValueChangedEventHandler handler)
        {
            ASPxSpreadsheet.CellValueChanged += handler;
            return spreadsheetOptions;
        }

        public static SpreadsheetOptions AddInitializeDocument(this SpreadsheetOptions spreadsheetOptions, Web.ASPxSpreadsheet.InitializeDocumentEventHandler handler) {
            // Subscribes with +=, so every registered handler stays attached for the life of the
            // process.
            Web.ASPxSpreadsheet.ASPxSpreadsheet.InitializeDocument += handler;
            return spreadsheetOptions;
        }
        public static SpreadsheetOptions RegisterOfficeStateProvider(this SpreadsheetOptions spreadsheetOptions, OfficeStateProviderBase provider)
        {
            DocumentManager.StateProvider = provider;
            return spreadsheetOptions;
        }
        
        public static SpreadsheetOptions RegisterGlobalCustomFunction(this SpreadsheetOptions spreadsheetOptions, ICustomFunction customFunction)
        {
            ASPxSpreadsheet.RegisterGlobalCustomFunction(customFunction);
            return spreadsheetOptions;
        }
    }
}
