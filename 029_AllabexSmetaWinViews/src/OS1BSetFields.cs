/*
 * Keeps the fixed-asset card selection option of an OS1B document consistent with its operation
 * code and reacts when that option switches. Execute reads the operation code, the current option
 * and its remembered previous value from row 0. It forces or unlocks the option, then compares
 * current and previous values to decide whether cnfa_table must be reset. Finally it stores the
 * current option as the previous one and passes the values on to DocOs1HideShowFields. The model,
 * view and field values live in static fields that Execute sets and SetOldValues reads, so
 * SetOldValues works only after Execute has filled them.
 */
using System;
using Allabex.Core.Data;
using Allabex.Core.DomainControllers.Macro;
using Allabex.Core.DomainModels.Documents;
using Allabex.Core.DomainModels.MacroSystem;
using Allabex.Core.DomainObjects;
using Allabex.Core.Views;
using Allabex.Core.WinViews.KSControls;
using Allabex.Smeta.Views.UI;
using Allabex.Utilities.Serialization;

namespace Allabex.Smeta.WinViews
{
    /// <summary>
    /// Устанавливает (управляет) значениями опции выбора карточки ОС.
    /// </summary>   
    public static class Os1BSetFields
    {
        /// <summary>
        /// Direction of a change in the selection method; only a move from or to
        /// INVENTORY_CARD_REST_DBL counts, and any other pair of values is None.
        /// </summary>
        private enum InvSelectSwitch
        {
            None,
            FromRestToSprav,
            FromSpravToRest
        }

        private const string FIELD_DOC_OPER_CODE = "1.DOC_OPER_CODE";
        private const string FIELD_INV_SELECT = "1.INV_SELECT_METHOD";
        private const string FIELD_INV_SELECT_OLD = "1.INV_SELECT_METHOD_OLD";
        private const string INV_SELECT_REST = "INVENTORY_CARD_REST_DBL";
        private const string INV_SELECT_SPRAV = "INVENTORY_CARD_GRP";
        /// <summary>
        /// Operation codes that decide whether the selection option is left free, forced to the
        /// rest value or forced to the reference value.
        /// </summary>
        private const string IN_POST_CODE = "IN_POST_OS";
        private const string IN_IZGOTOV_CODE = "IN_IZGOTOV_OS";
        private const string IN_BEZ_VLOZH_OS = "IN_BEZ_VLOZH_OS";
        private const string IN_VNUTRIVEDOMSTVEN_VLOZH_OS = "IN_VNUTRIVEDOMSTVEN_VLOZH_OS";
        
        private static string m_invSelectFieldValue;
        private static string m_invSelectFieldOldValue;
        private static string m_docOperCodeValue;
        private static IDocumentEditModel m_model;
        private static IDocumentEditView m_view;

        public static void Execute(MacroSequence macro)
        {
            m_model = macro.DocumentModel as IDocumentEditModel;
            // A macro without a document edit model is simply completed.
            if (m_model == null)
            {
                MacroFunctionsManager2.InvokeStepComplete(macro);
                return;
            }

            m_view = (IDocumentEditView)macro.GetView();
            var docCode = macro.TryGetStringArgument("X_DOCCODE");
            // An X_MODE of "open" means the document is being opened, which skips the change
            // detection below.
            var isOpen = macro.TryGetStringArgument("X_MODE").Equals("open", StringComparison.OrdinalIgnoreCase);

            macro.ClearMacroArguments("X_DOCCODE", "X_MODE", "X_DOCOPERCHANGED");

            m_invSelectFieldValue = MacroUtils.GetStringValue(m_model.Outcome, 0, FIELD_INV_SELECT);
            m_invSelectFieldOldValue = MacroUtils.GetStringValue(m_model.Outcome, 0, FIELD_INV_SELECT_OLD);
            m_docOperCodeValue = MacroUtils.GetStringValue(m_model.Outcome, 0, FIELD_DOC_OPER_CODE);

            InvSelectSwitch switchValue = InvSelectSwitch.None;
            var invSelectControlCode = m_view.GetControlCodeByBindData(FIELD_INV_SELECT);

            // IN_POST_OS leaves the option editable without changing its value.
            if (m_docOperCodeValue.Equals(IN_POST_CODE, StringComparison.OrdinalIgnoreCase))
            {
                m_view.ApplyControlAttributes(invSelectControlCode, new SerializableDictionary<string, string> { {"editable", "1"} });
            }
            else if (m_docOperCodeValue.Equals(IN_IZGOTOV_CODE, StringComparison.OrdinalIgnoreCase) ||
                     m_docOperCodeValue.Equals(IN_BEZ_VLOZH_OS, StringComparison.OrdinalIgnoreCase) ||
                m_docOperCodeValue.Equals(IN_VNUTRIVEDOMSTVEN_VLOZH_OS, StringComparison.OrdinalIgnoreCase))
            {
                // The three listed codes force the rest option and lock it; the value is re-read
                // so that later steps use what the model holds after the control change.
                if (!m_invSelectFieldValue.Equals(INV_SELECT_REST, StringComparison.OrdinalIgnoreCase))
                {
                    var os1BInvSelect = m_view.GetControlByCode(m_view.GetControlCodeByBindData(FIELD_INV_SELECT)) as KSOptionSet;
                    if (os1BInvSelect != null)
                        os1BInvSelect.Value = INV_SELECT_REST;

                    m_invSelectFieldValue = MacroUtils.GetStringValue(m_model.Outcome, 0, FIELD_INV_SELECT);
                }
                
                m_view.ApplyControlAttributes(invSelectControlCode, new SerializableDictionary<string, string> { { "editable", "0" } });
            }
            else
            {
                // Every other code forces the reference option and locks it.
                if (!m_invSelectFieldValue.Equals(INV_SELECT_SPRAV, StringComparison.OrdinalIgnoreCase))
                {
                    var os1BInvSelect = m_view.GetControlByCode(m_view.GetControlCodeByBindData(FIELD_INV_SELECT)) as KSOptionSet;
                    if (os1BInvSelect != null)
                        os1BInvSelect.Value = INV_SELECT_SPRAV;

                    m_invSelectFieldValue = MacroUtils.GetStringValue(m_model.Outcome, 0, FIELD_INV_SELECT);
                }

                m_view.ApplyControlAttributes(invSelectControlCode, new SerializableDictionary<string, string> { { "editable", "0" } });
            }

            // Change detection runs only when not opening; on open, switchValue stays None and
            // cnfa_table is left as it is.
            if (!isOpen)
            {
                // Both values are reduced to "rest or not": for example, old INVENTORY_CARD_GRP
                // and new INVENTORY_CARD_REST_DBL give FromSpravToRest, while both rest or both
                // non-rest give None.
                if (m_invSelectFieldValue.Equals(INV_SELECT_REST, StringComparison.OrdinalIgnoreCase) && 
                    m_invSelectFieldOldValue.Equals(INV_SELECT_REST, StringComparison.OrdinalIgnoreCase) || !m_invSelectFieldValue.Equals(INV_SELECT_REST, StringComparison.OrdinalIgnoreCase) &&
                           !m_invSelectFieldOldValue.Equals(INV_SELECT_REST, StringComparison.OrdinalIgnoreCase))
                {
                    switchValue = InvSelectSwitch.None;
                }
                else if (m_invSelectFieldOldValue.Equals(INV_SELECT_REST, StringComparison.OrdinalIgnoreCase) && 
                         !m_invSelectFieldValue.Equals(INV_SELECT_REST, StringComparison.OrdinalIgnoreCase))
                {
                    switchValue = InvSelectSwitch.FromRestToSprav;
                }
                else if (!m_invSelectFieldOldValue.Equals(INV_SELECT_REST, StringComparison.OrdinalIgnoreCase) &&
                         m_invSelectFieldValue.Equals(INV_SELECT_REST, StringComparison.OrdinalIgnoreCase))
                {
                    switchValue = InvSelectSwitch.FromSpravToRest;
                }
            }

            // For DOC_OS1B_IN, the add-line and copy-row buttons get a flag that is true when the
            // option is not rest, and auto-load gets the opposite flag, so the two groups always
            // stand in opposite states.
            if (docCode.Equals("DOC_OS1B_IN", StringComparison.OrdinalIgnoreCase))
            {
                var outcome = (ISmetaDocumentEditView) m_view;
                var attributeName = "enable";
                outcome.DisableGridToolbarButton(!m_invSelectFieldValue.Equals(INV_SELECT_REST, StringComparison.OrdinalIgnoreCase), "DOC_OS1B_IN_OS_GRID", "BUTTON_ADD_LINE", attributeName);
                outcome.DisableGridToolbarButton(!m_invSelectFieldValue.Equals(INV_SELECT_REST, StringComparison.OrdinalIgnoreCase), "DOC_OS1B_IN_OS_GRID", "BUTTON_COPY_ROW", attributeName);
                outcome.DisableGridToolbarButton(m_invSelectFieldValue.Equals(INV_SELECT_REST, StringComparison.OrdinalIgnoreCase), "DOC_OS1B_IN_OS_GRID", "BUTTON_AUTO_LOAD", attributeName);
            }

            // On any switch, cnfa_table is emptied: DOC_OS1B_IN leaves it empty, and other
            // document codes get one blank row tied to the document through LINK_UP.
            if (switchValue != InvSelectSwitch.None)
            {
                if (docCode.Equals("DOC_OS1B_IN", StringComparison.OrdinalIgnoreCase))
                {
					m_model.Outcome.Data.Tables["cnfa_table"].Clear();
                    m_model.Outcome.Data.Tables["cnfa_table"].AcceptChanges();
                }
                else
                {
                    m_model.Outcome.Data.Tables["cnfa_table"].Clear();
                    m_model.Outcome.Data.Tables["cnfa_table"].Rows.Add(m_model.Outcome.Data.Tables["cnfa_table"].NewRow());
                    m_model.Outcome.Data.Tables["cnfa_table"].AcceptChanges();
                    MacroUtils.SetCellValue(m_model.Outcome.Data, "2.LINK_UP", 0, m_model.Outcome.Link);
                }
            }

            // The current value is recorded as old on every call, including open, so the next call
            // compares against it.
            SetOldValues();
            DocOs1Tasks.DocOs1HideShowFields(m_docOperCodeValue, m_invSelectFieldValue, macro, isOpen, docCode);

            MacroFunctionsManager2.InvokeStepComplete(macro);
        }

        private static void SetOldValues()
        {
            MacroUtils.SetCellValue(m_model.Outcome.Data, FIELD_INV_SELECT_OLD, 0, m_invSelectFieldValue);
        }
    }
}
