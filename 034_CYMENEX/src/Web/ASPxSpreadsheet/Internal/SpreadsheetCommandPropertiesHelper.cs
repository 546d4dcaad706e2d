/*
 * Supplies captions, tooltips, image names and document-model access for web spreadsheet commands
 * by borrowing them from one lazily created inner spreadsheet control. Web command IDs are
 * translated through a fixed map to inner command IDs, which are turned into command objects once
 * and cached so later lookups reuse the same instance. All state is static and shared by every
 * caller in the process; only GetCommandById takes the lock, while the inner control and the map
 * are created on first read without it. Text getters strip menu ampersands before returning.
 */
namespace CYMENEX.Web.ASPxSpreadsheet.Internal {
    using System.Collections.Generic;
    using CYMENEX.Office;
    using CYMENEX.Office.Model;
    using CYMENEX.Web.ASPxSpreadsheet.Internal.Commands;
    using CYMENEX.SyvoRia;
    using CYMENEX.SyvoRia.Commands;
    using CYMENEX.SyvoRia.Internal;
    using CYMENEX.SyvoRia.Model;

    public class SpreadsheetCommandPropertiesHelper {
        /// <summary>
        /// Kept for the life of the process once created; every document-model access and command
        /// creation goes through it.
        /// </summary>
        static InnerSpreadsheetControl innerControl;
        /// <summary>
        /// Cache of command objects keyed by inner command ID, filled only inside GetCommandById
        /// under locker so each ID gets a single instance.
        /// </summary>
        static Dictionary<SpreadsheetCommandId, SpreadsheetCommand> commands;
        /// <summary>
        /// Built once from InitializeCorrespondingCommands; web IDs missing from it take the
        /// fallback branch in each getter below.
        /// </summary>
        static Dictionary<WebSpreadsheetCommandID, SpreadsheetCommandId> correspondingCommands;

        /// <summary>
        /// Gets the inner control.
        /// </summary>
        /// <value>The inner control.</value>
        static InnerSpreadsheetControl InnerControl {
            get {
                // A WebSpreadsheetControl is created only to reach its inner control; the outer
                // control itself is not stored.
                if (innerControl == null) {
                    WebSpreadsheetControl control = new WebSpreadsheetControl();
                    innerControl = control.InnerControl;
                }
                return innerControl;
            }
        }
        /// <summary>
        /// Setting DocumentUnit.Document stores Inch instead, so after Unit = Document the getter
        /// returns Inch; any other unit is stored as given.
        /// </summary>
        internal static DocumentUnit Unit {
            get { return InnerControl.Unit; }
            set {
                if (value == DocumentUnit.Document)
                    InnerControl.Unit = DocumentUnit.Inch;
                else
                    InnerControl.Unit = value;
            }
        }

        /// <summary>
        /// Guards the check-create-add sequence on the command cache in GetCommandById.
        /// </summary>
        static object locker = new object();

        public static Dictionary<WebSpreadsheetCommandID, SpreadsheetCommandId> CorrespondingCommands {
            get {
                if (correspondingCommands == null) {
                    correspondingCommands = InitializeCorrespondingCommands();
                }
                return correspondingCommands;
            }
        }

        /// <summary>
        /// Several web IDs map to inner commands with different names, for example FileOpen to
        /// FileOpenSilently, Paste to PasteSelection and FindAll to EditingFind. A web ID not
        /// listed here has no inner command, so its text and tooltip come back empty.
        /// </summary>
        static Dictionary<WebSpreadsheetCommandID, SpreadsheetCommandId> InitializeCorrespondingCommands() =>
            new Dictionary<WebSpreadsheetCommandID, SpreadsheetCommandId>() {
            { WebSpreadsheetCommandID.RemoveSheet, SpreadsheetCommandId.RemoveSheet },
            { WebSpreadsheetCommandID.FormatRowHeight, SpreadsheetCommandId.FormatRowHeight },
            { WebSpreadsheetCommandID.FormatColumnWidth, SpreadsheetCommandId.FormatColumnWidth },
            { WebSpreadsheetCommandID.FormatDefaultColumnWidth, SpreadsheetCommandId.FormatDefaultColumnWidth },
            { WebSpreadsheetCommandID.UnhideRows, SpreadsheetCommandId.UnhideRows },
            { WebSpreadsheetCommandID.UnhideColumns, SpreadsheetCommandId.UnhideColumns },
            { WebSpreadsheetCommandID.UnhideSheet, SpreadsheetCommandId.UnhideSheet },
            { WebSpreadsheetCommandID.RenameSheet, SpreadsheetCommandId.RenameSheet },
            { WebSpreadsheetCommandID.MoveOrCopySheetWebCommand, SpreadsheetCommandId.MoveOrCopySheet },
            { WebSpreadsheetCommandID.FormatCells, SpreadsheetCommandId.FormatCellsContextMenuItem },
            { WebSpreadsheetCommandID.Paste, SpreadsheetCommandId.PasteSelection },
            { WebSpreadsheetCommandID.CopyWebCommand, SpreadsheetCommandId.CopySelection },
            { WebSpreadsheetCommandID.CutWebCommand, SpreadsheetCommandId.CutSelection },
            { WebSpreadsheetCommandID.FormatFontNameWebCommand, SpreadsheetCommandId.FormatFontName },
            { WebSpreadsheetCommandID.FormatFontSizeWebCommand, SpreadsheetCommandId.FormatFontSize },
            { WebSpreadsheetCommandID.FormatFontColor, SpreadsheetCommandId.FormatFontColor },
            { WebSpreadsheetCommandID.FormatFillColor, SpreadsheetCommandId.FormatFillColor },
            { WebSpreadsheetCommandID.FormatBorderLineColor, SpreadsheetCommandId.FormatBorderLineColor },
            { WebSpreadsheetCommandID.FormatBorderLineStyle, SpreadsheetCommandId.FormatBorderLineStyle },
            { WebSpreadsheetCommandID.FormatAsTableWebCommand, SpreadsheetCommandId.FormatAsTable },
            { WebSpreadsheetCommandID.FindAll, SpreadsheetCommandId.EditingFind },
            { WebSpreadsheetCommandID.FileNew, SpreadsheetCommandId.FileNew },
            { WebSpreadsheetCommandID.FileOpen, SpreadsheetCommandId.FileOpenSilently },
            { WebSpreadsheetCommandID.FileSave, SpreadsheetCommandId.FileSave },
            { WebSpreadsheetCommandID.FileSaveAs, SpreadsheetCommandId.FileSaveAs },
            { WebSpreadsheetCommandID.Print, SpreadsheetCommandId.FilePrint },
            { WebSpreadsheetCommandID.InsertPicture, SpreadsheetCommandId.InsertPicture },
            { WebSpreadsheetCommandID.InsertHyperlink, SpreadsheetCommandId.InsertHyperlink },
            { WebSpreadsheetCommandID.InsertPivotTable, SpreadsheetCommandId.InsertPivotTable },
            { WebSpreadsheetCommandID.InsertTable, SpreadsheetCommandId.InsertTable },
            { WebSpreadsheetCommandID.ApplyDataValidation, SpreadsheetCommandId.DataToolsDataValidation },
            { WebSpreadsheetCommandID.CommentInsert, SpreadsheetCommandId.ReviewInsertComment },
            { WebSpreadsheetCommandID.FreezePanesWebCommand, SpreadsheetCommandId.ViewFreezePanes },
            { WebSpreadsheetCommandID.FreezeRowWebCommand, SpreadsheetCommandId.ViewFreezeTopRow },
            { WebSpreadsheetCommandID.FreezeColumnWebCommand, SpreadsheetCommandId.ViewFreezeFirstColumn },
            { WebSpreadsheetCommandID.ChartSelectData, SpreadsheetCommandId.ChartSelectData },
            { WebSpreadsheetCommandID.ModifyChartLayout, SpreadsheetCommandId.ModifyChartLayout },
            { WebSpreadsheetCommandID.ModifyChartStyle, SpreadsheetCommandId.ModifyChartStyle },
            { WebSpreadsheetCommandID.ChartChangeType, SpreadsheetCommandId.ChartChangeType },
            { WebSpreadsheetCommandID.FieldListPanelPivotTable, SpreadsheetCommandId.FieldListPanelPivotTable },
            { WebSpreadsheetCommandID.ModifyTableStyleWebCommand, SpreadsheetCommandId.ModifyTableStyles } };

        /// <summary>
        /// These three accessors cast InnerControl to InnerSpreadsheetDocumentServer; if the inner
        /// control is not of that type the cast throws InvalidCastException.
        /// </summary>
        internal static WorkbookDataContext GetDataContext() {
            return ((InnerSpreadsheetDocumentServer)InnerControl).DocumentModel.DataContext;
        }
        internal static DocumentModel GetDocumentModel() {
            return ((InnerSpreadsheetDocumentServer)InnerControl).DocumentModel;
        }
        internal static PredefinedFontSizeCollection GetPredefinedFontSizeCollection() {
            return ((InnerSpreadsheetDocumentServer)InnerControl).PredefinedFontSizeCollection;
        }

        /// <summary>
        /// Created empty on first access; entries are added only by GetCommandById.
        /// </summary>
        static Dictionary<SpreadsheetCommandId, SpreadsheetCommand> Commands {
            get {
                if (commands == null) {
                    commands = new Dictionary<SpreadsheetCommandId, SpreadsheetCommand>();
                }
                return commands;
            }
        }

        /// <summary>
        /// The lookup, creation and Add all sit inside one lock, so two callers asking for the same
        /// new ID cannot both reach Add, which would throw on a duplicate key.
        /// </summary>
        public static SpreadsheetCommand GetCommandById(SpreadsheetCommandId commandID) {
            lock (locker) {
                if (Commands.ContainsKey(commandID)) {
                    return Commands[commandID];
                }
                SpreadsheetCommand spreadsheetCommand = InnerControl.CreateCommand(commandID);
                Commands.Add(commandID, spreadsheetCommand);
                return spreadsheetCommand;
            }
        }
        public static string GetCommandImageName(SpreadsheetCommandId commandID) {
            return GetCommandById(commandID).ActualAspImageName;
        }
        /// <summary>
        /// An unmapped web ID yields its own enum name as the image name instead of an empty
        /// string.
        /// </summary>
        public static string GetCommandImageName(WebSpreadsheetCommandID commandID) {
            if (CorrespondingCommands.ContainsKey(commandID)) {
                return GetCommandImageName(CorrespondingCommands[commandID]);
            }
            return commandID.ToString();
        }
        public static string GetCommandName(SpreadsheetCommandId commandID) {
            return GetCommandById(commandID).Id.ToString();
        }
        public static string GetCommandToolTip(SpreadsheetCommandId commandID) {
            return GetCommandById(commandID).Description;
        }
        /// <summary>
        /// Returns Description unchanged, without the ampersand stripping that
        /// GetCommandDescription applies.
        /// </summary>
        public static string GetCommandToolTip(WebSpreadsheetCommandID commandID) {
            if (CorrespondingCommands.ContainsKey(commandID)) {
                return GetCommandById(CorrespondingCommands[commandID]).Description;
            }
            return "";
        }
        public static string GetCommandText(SpreadsheetCommandId commandID) {
            return ClearAmpersand(GetCommandById(commandID).MenuCaption);
        }
        /// <summary>
        /// Mapped IDs share the inner command's MenuCaption, so a web command and its inner
        /// counterpart show the same text.
        /// </summary>
        public static string GetCommandText(WebSpreadsheetCommandID commandID) {
            if (CorrespondingCommands.ContainsKey(commandID)) {
                return ClearAmpersand(GetCommandById(CorrespondingCommands[commandID]).MenuCaption);
            }
            return "";
        }
        /// <summary>
        /// Same source as GetCommandToolTip for inner IDs, but passed through ClearAmpersand first.
        /// </summary>
        public static string GetCommandDescription(SpreadsheetCommandId commandID) {
            return ClearAmpersand(GetCommandById(commandID).Description);
        }
        /// <summary>
        /// If any doubled ampersand is present, each "&amp;&amp;" becomes "&amp;" and single
        /// ampersands stay; otherwise every "&amp;" is removed. So "&amp;Copy" gives "Copy", "Save
        /// &amp;&amp; Close" gives "Save &amp; Close", and "&amp;Find &amp;&amp; Replace" gives
        /// "&amp;Find &amp; Replace", keeping the mnemonic marker. A null caption throws
        /// NullReferenceException on Contains.
        /// </summary>
        static string ClearAmpersand(string buttonLable) {
            buttonLable = buttonLable.Contains("&&") ? buttonLable.Replace("&&", "&") : buttonLable.Replace("&", "");
            return buttonLable;
        }
    }
}
