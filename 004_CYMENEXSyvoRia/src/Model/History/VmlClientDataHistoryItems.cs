/*
 * Undo and redo records for formula properties of VmlClientData. The abstract base stores a setter
 * delegate and calls it with the old expression on undo and the new one on redo. Each concrete
 * item only picks which SetXCore method of the client data to bind, and takes the document model
 * from the client data's worksheet. The target object is the delegate's Target, which for these
 * bound instance methods is the VmlClientData itself.
 */
#region Using Directives

using System;

#endregion

namespace CYMENEX.SyvoRia.Model.History {

    #region VmlClientDataFormulaChangedHistoryItemBase (abstract class)

    public abstract class VmlClientDataFormulaChangedHistoryItemBase : SpreadsheetParsedExpressionHistoryItem {
        /// <summary>
        /// The setter used for both directions. Undo and redo therefore differ only in the
        /// expression they pass.
        /// </summary>
        readonly Action<ParsedExpression> setter;
        protected VmlClientDataFormulaChangedHistoryItemBase(DocumentModel documentModel, Action<ParsedExpression> setter, ParsedExpression oldValue, ParsedExpression newValue)
            : base(documentModel, oldValue, newValue) {
            this.setter = setter;
        }
        protected override void UndoCore() {
            setter(OldExpression);
        }
        protected override void RedoCore() {
            setter(NewExpression);
        }
        public override object GetTargetObject() {
            // For a static method the delegate's Target would be null; each subclass here binds an
            // instance method.
            return setter.Target;
        }
    }
    #endregion

    #region VmlClientDataCameraPictureFormulaChangedHistoryItem
    /// <summary>
    /// Binds SetCameraPictureFormulaCore. A new formula kind needs only another subclass like this
    /// one that binds a different setter.
    /// </summary>
    public class VmlClientDataCameraPictureFormulaChangedHistoryItem : VmlClientDataFormulaChangedHistoryItemBase {
        public VmlClientDataCameraPictureFormulaChangedHistoryItem(VmlClientData clientData,
            ParsedExpression oldValue, ParsedExpression newValue)
            : base(clientData.Worksheet.Workbook, clientData.SetCameraPictureFormulaCore, oldValue, newValue) {
        }
    }
    #endregion

    #region VmlClientDataListItemsSourceRangeFormulaChangedHistoryItem
    public class VmlClientDataListItemsSourceRangeFormulaChangedHistoryItem : VmlClientDataFormulaChangedHistoryItemBase {
        public VmlClientDataListItemsSourceRangeFormulaChangedHistoryItem(VmlClientData clientData,
            ParsedExpression oldValue, ParsedExpression newValue)
            : base(clientData.Worksheet.Workbook, clientData.SetListItemsSourceRangeFormulaCore, oldValue, newValue) {
        }
    }
    #endregion

    #region VmlClientDataLinkedFormulaChangedHistoryItem
    public class VmlClientDataLinkedFormulaChangedHistoryItem : VmlClientDataFormulaChangedHistoryItemBase {
        public VmlClientDataLinkedFormulaChangedHistoryItem(VmlClientData clientData,
            ParsedExpression oldValue, ParsedExpression newValue)
            : base(clientData.Worksheet.Workbook, clientData.SetLinkedFormulaCore, oldValue, newValue) {
        }
    }
    #endregion

    #region VmlClientDataFormulaMacroChangedHistoryItem
    public class VmlClientDataFormulaMacroChangedHistoryItem : VmlClientDataFormulaChangedHistoryItemBase {
        public VmlClientDataFormulaMacroChangedHistoryItem(VmlClientData clientData,
            ParsedExpression oldValue, ParsedExpression newValue)
            : base(clientData.Worksheet.Workbook, clientData.SetFormulaMacroCore, oldValue, newValue) {
        }
    }
    #endregion
}
