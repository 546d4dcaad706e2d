/*
 * Produces the full HTML for a spreadsheet: a container div followed by a script that creates the
 * client object. GetRender builds a server ASPxSpreadsheet from the settings and opens the
 * requested document, or a blank one. It gathers client properties from the control and then from
 * the settings, and renders both fragments. Finally it notifies WorkSessions that request
 * processing is complete.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using CYMENEX.Web.ASPxSpreadsheet;
using CYMENEX.Web.ASPxSpreadsheet.Internal;
using CYMENEX.Web.ASPxSpreadsheet.Internal.Spreadsheet;
using CYMENEX.Web.Office;

namespace CYMENEX.AspNetCore.Spreadsheet.Internal {
    public class SpreadsheetRenderer {

        public static string GetRender(SpreadsheetSettings settings) {
            ASPxSpreadsheet spreadsheetControl = SetupSpreadsheet(settings);

            string htmlString = string.Empty;
            IDictionary clientObjectProperties = GetCreateClientObjectProperties(spreadsheetControl, settings);
            htmlString += SpreadsheetHtmlRenderer.Render(settings);
            htmlString += SpreadsheetScriptRenderer.Render(settings, clientObjectProperties);

            // Runs after both fragments are built, so it comes after every use of the control in
            // this method.
            CYMENEX.Web.Office.Internal.WorkSessions.OnRequestProcessingCompleted();
            return htmlString;
        }

        private static ASPxSpreadsheet SetupSpreadsheet(SpreadsheetSettings settings) {
            ASPxSpreadsheet spreadsheet = new ASPxSpreadsheet();
            // An empty WorkDirectory leaves the control's own value unchanged.
            if (!string.IsNullOrEmpty(settings.WorkDirectory)) {
                spreadsheet.WorkDirectory = settings.WorkDirectory;
            }
            spreadsheet.ReadOnly = settings.ReadOnly;
            spreadsheet.ShowConfirmOnLosingChanges = settings.ConfirmOnLosingChanges.Enabled;
            spreadsheet.ConfirmOnLosingChanges = settings.ConfirmOnLosingChanges.Message;
            spreadsheet.FullscreenMode = settings.FullscreenMode;
            // When auto-save is disabled, the timeout is not copied either.
            if (settings.AutoSaveMode != AutoSaveMode.Disabled) {
                spreadsheet.AutoSaveMode = settings.AutoSaveMode;
                spreadsheet.AutoSaveTimeout = settings.AutoSaveTimeout;
            }
            // A blank workbook is created when none of the document sources in the settings
            // applies.
            if (!DocumentOpeningHelper.Open(spreadsheet, settings)) {
                spreadsheet.New();
            }
            return spreadsheet;
        }
        private static IDictionary GetCreateClientObjectProperties(ASPxSpreadsheet spreadsheet, SpreadsheetSettings settings) {
            // The client receives the control's properties first and the settings' properties
            // after them. OrderedDictionary.Add throws on a duplicate key, so the keys added here
            // must not already have been added by the control.
            OrderedDictionary properties = new OrderedDictionary();
            spreadsheet.GetCreateClientObjectPropertiesInternal(properties);
            GetCreateClientObjectPropertiesInternal(settings, properties);
            return properties;
        }
        private static void GetCreateClientObjectPropertiesInternal(SpreadsheetSettings settings, IDictionary properties) {
            properties.Add("name", settings.Name);
            // The key is sent only when the tabs are hidden.
            if (!settings.ShowSheetTabs)
                properties.Add("showSheetTabs", false);
            if (!string.IsNullOrEmpty(settings.DocumentRequestHandlerUrl))
                properties.Add("handlerUrl", settings.DocumentRequestHandlerUrl);
            properties.Add("events", settings.ClientSideEvents);
            properties.Add("ribbonSettings", GetRibbonSettingsPropertyValue(settings.RibbonSettings));
        }

        private static string GetRibbonSettingsPropertyValue(CYMENEX.AspNetCore.Office.Internal.RibbonSettings ribbonSettings) {
            // Serializing as object uses the runtime type, and the Web defaults produce camelCase
            // property names.
            return System.Text.Json.JsonSerializer.Serialize<object>(ribbonSettings, new System.Text.Json.JsonSerializerOptions(System.Text.Json.JsonSerializerDefaults.Web));
        }
    }
}
