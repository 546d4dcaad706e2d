/*
 * Sets up the accounting-code fields of an OS-1 document form for the chosen operation code and
 * clears the values that operation affects. The task method finds the form's text boxes through
 * their bound field names. It takes one of two branches by document code, incoming or outgoing,
 * and inside that branch switches on the operation code. Each case installs dictionary-lookup
 * functions on some controls through the helper methods, sets editability or visibility, and then
 * calls EmptyFields. Every helper replaces a control's Schema.ControlDictionaryMethod with a
 * single function description, so the last call made for a control decides its lookup. EmptyFields
 * writes DBNull into row 0 of the "1."-prefixed cells unless modeIsOpen is true.
 */
using System;

using Allabex.Core.Data;
using Allabex.Core.DomainControllers.Macro;
using Allabex.Core.DomainModels.MacroSystem;
using Allabex.Core.DomainObjects;
using Allabex.Core.Views;
using Allabex.Core.WinViews.KSControls;
using Allabex.TasksProvider.Attributes;
using Allabex.Utilities.Serialization;

namespace Allabex.Smeta.WinViews
{
    /// <summary>
    /// Сервис АСУ ОС-1
    /// </summary>
    public static class DocOs1Tasks
    {

        #region Функциональность документа

        /// <summary>
        /// Показать/скрыть поля в зависимости от параметра формы (расширенный режим)
        /// </summary>
        /// <param name="macro"></param>
        /// <param name="modeIsOpen"></param>
        [Task("Smeta.Document.DocOs1HideShowFields")]
        public static void DocOs1HideShowFields(string docOperCode, string invSelectFieldValue, MacroSequence macro, bool modeIsOpen, string documentCode)
        {
            // Runs as a task and does nothing when the macro's view is not an IDocumentEditView.
            // Each control is found in two steps, bound field name to control code and control
            // code to control. The `as KSTextBox` cast yields null for a missing or differently
            // typed control, and the guards below test for that.
            var document = macro.GetView() as IDocumentEditView;
            if (document != null)
            {
                var kbkDt = document.GetControlByCode(document.GetControlCodeByBindData("1.KBK_DT_CODE")) as KSTextBox;
                var kbkKt = document.GetControlByCode(document.GetControlCodeByBindData("1.KBK_KT_CODE")) as KSTextBox;
                var ekrDt = document.GetControlByCode(document.GetControlCodeByBindData("1.EKR_DT_CODE")) as KSTextBox;
                var ekrKt = document.GetControlByCode(document.GetControlCodeByBindData("1.EKR_KT_CODE")) as KSTextBox;
                var kauDt = document.GetControlByCode(document.GetControlCodeByBindData("1.KAU_DT_CODE")) as KSTextBox;
                var kauKt = document.GetControlByCode(document.GetControlCodeByBindData("1.KAU_KT_CODE")) as KSTextBox;
                var dopClDt = document.GetControlByCode(document.GetControlCodeByBindData("1.DOP_CL_DT_CODE")) as KSTextBox;
                var dopClKt = document.GetControlByCode(document.GetControlCodeByBindData("1.DOP_CL_KT_CODE")) as KSTextBox;
                // Unlike the other lookups, this one passes an extra false argument. zbAcc may
                // therefore be null, and every use of it below sits under a DOC_OS1_IN test.
                var zbAcc = document.GetControlByCode(document.GetControlCodeByBindData("1.ZB_ACC_CODE", false)) as KSTextBox;
                // Document codes are compared without regard to case, but the switch below matches
                // docOperCode exactly. An operation code in another letter case therefore reaches
                // no case.
                if (documentCode.Equals("DOC_OS1_IN", StringComparison.OrdinalIgnoreCase) || documentCode.Equals("DOC_OS1B_IN", StringComparison.OrdinalIgnoreCase))
                {
                    // Returns without any change if one of the eight debit or credit controls is
                    // missing. zbAcc is required only for DOC_OS1_IN, matching the DOC_OS1_IN test
                    // that guards each of its uses.
                    if (dopClDt == null || dopClKt == null || kbkDt == null || kbkKt == null || ekrDt == null || ekrKt == null || kauDt == null || kauKt == null || (zbAcc == null && documentCode.Equals("DOC_OS1_IN", StringComparison.OrdinalIgnoreCase))) return;
                    // Every call first makes the four credit controls editable. Cases that lock
                    // them, such as the IN_BEZ_VLOZH_OS group, therefore leave no lock behind once
                    // another operation is chosen. An operation code that matches no case gets
                    // only this reset and has nothing cleared.
                    kbkKt.ApplyAttributes(new SerializableDictionary<string, string> { { "editable", "1" } });
                    ekrKt.ApplyAttributes(new SerializableDictionary<string, string> { { "editable", "1" } });
                    kauKt.ApplyAttributes(new SerializableDictionary<string, string> { { "editable", "1" } });
                    dopClKt.ApplyAttributes(new SerializableDictionary<string, string> { { "editable", "1" } });
                    // Each case sets the lookups first, then sets zbAcc visibility for DOC_OS1_IN,
                    // then clears the document fields. The order differs only in
                    // PRIEM_ZABALANS_OS.
                    switch (docOperCode)
                    {
                        case "IN_BEZ_OS":
                            // ParamValues holds four comma items, "KBK", "{1}", " TYPE = 1 ", "1",
                            // which line up with @Mode, @dDATE, @cWHERE and @KbkType. The Rel
                            // value "1.DATE" is supplied next to the {1} slot. DictFields and
                            // DocFields both hold nine names, so LINK_SGU and CODE_SGU sit
                            // opposite 1.EKR_DT_LINK and 1.EKR_DT_CODE. The filter triple
                            // {1},{2},{3} pairs with KBK, KAU and SOURCE and with the three Rel
                            // fields; the third of these takes a "2." prefix instead of "1.".
                            SetControlDictMethodForKbkKauFoSelect(kbkDt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_DT_LINK,1.KBK_DT_CODE,1.KAU_DT_LINK,1.KAU_DT_CODE,1.KAU_DT_NAME,1.KBK_DT_LINK,1.KBK_DT_CODE,1.EKR_DT_LINK,1.EKR_DT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE = 1 ,1", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_DT_LINK,1.KAU_DT_LINK,2.SOU_LINK" });
                            // The credit mapping lists only seven dictionary and seven document
                            // fields and stops before the SGU pair, so it fills no EKR credit
                            // fields. It asks for TYPE = 2 with KbkType 2.
                            SetControlDictMethodForKbkKauFoSelect(kbkKt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE", "1.KBK_KT_LINK,1.KBK_KT_CODE,1.KAU_KT_LINK,1.KAU_KT_CODE,1.KAU_KT_NAME,1.KBK_KT_LINK,1.KBK_KT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE = 2 ,2", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_KT_LINK,1.KAU_KT_LINK,2.SOU_LINK" });
                            // The four-argument overload installs a plain getDictSV lookup with no
                            // parameter names or values.
                            SetControlDictMethod(ekrDt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_DT_LINK,1.EKR_DT_CODE");
                            // In this case docOperCode is exactly IN_BEZ_OS, so the 15/18/19
                            // prefix filter is installed. The second array element, string.Empty,
                            // becomes the Rel.
                            if (docOperCode.Equals("IN_BEZ_OS", StringComparison.OrdinalIgnoreCase))
                                SetControlDictMethod(ekrKt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_KT_LINK,1.EKR_KT_CODE", "@cWHERE",
                                new[] { "(CODE LIKE '15%' OR CODE LIKE '18%' OR CODE LIKE '19%')", string.Empty }); else
                                SetControlDictMethod(ekrKt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_KT_LINK,1.EKR_KT_CODE", "@cWHERE",
                                new[] { "CODE IN ('172')", string.Empty });
                            // Hides zbAcc only on DOC_OS1_IN. On DOC_OS1B_IN zbAcc is not touched,
                            // because it may be null there.
                            if (documentCode.Equals("DOC_OS1_IN", StringComparison.OrdinalIgnoreCase))
                                zbAcc.ApplyAttributes(new SerializableDictionary<string, string> { { "visible", "false" } });
                            // Clears all 18 listed cells: the KBK, EKR, KAU and DOP_CL pairs on
                            // both sides plus the ZB_ACC pair.
                            EmptyFields(new[] { "KBK_DT_LINK", "KBK_DT_CODE", "EKR_DT_LINK", "EKR_DT_CODE", "KAU_DT_LINK", "KAU_DT_CODE", "KBK_KT_LINK", "KBK_KT_CODE", "EKR_KT_LINK", "EKR_KT_CODE", "KAU_KT_LINK", "KAU_KT_CODE", "ZB_ACC_LINK", "ZB_ACC_CODE", "DOP_CL_DT_LINK", "DOP_CL_DT_CODE", "DOP_CL_KT_LINK", "DOP_CL_KT_CODE" }, macro, modeIsOpen);
                            break;

                        // Same as IN_BEZ_OS, except that the credit KBK mapping here has nine
                        // fields and also carries the SGU pair into 1.EKR_KT_LINK and
                        // 1.EKR_KT_CODE.
                        case "INCOME_RAZCOMPLECT_OS":
                            SetControlDictMethodForKbkKauFoSelect(kbkDt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_DT_LINK,1.KBK_DT_CODE,1.KAU_DT_LINK,1.KAU_DT_CODE,1.KAU_DT_NAME,1.KBK_DT_LINK,1.KBK_DT_CODE,1.EKR_DT_LINK,1.EKR_DT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE = 1 ,1", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_DT_LINK,1.KAU_DT_LINK,2.SOU_LINK" });
                            SetControlDictMethodForKbkKauFoSelect(kbkKt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_KT_LINK,1.KBK_KT_CODE,1.KAU_KT_LINK,1.KAU_KT_CODE,1.KAU_KT_NAME,1.KBK_KT_LINK,1.KBK_KT_CODE,1.EKR_KT_LINK,1.EKR_KT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE = 2 ,2", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_KT_LINK,1.KAU_KT_LINK,2.SOU_LINK" });
                            SetControlDictMethod(ekrDt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_DT_LINK,1.EKR_DT_CODE");
                            // Here docOperCode is INCOME_RAZCOMPLECT_OS, so this test is false and
                            // the else branch installs the CODE IN ('172') filter on ekrKt.
                            if (docOperCode.Equals("IN_BEZ_OS", StringComparison.OrdinalIgnoreCase))
                                SetControlDictMethod(ekrKt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_KT_LINK,1.EKR_KT_CODE", "@cWHERE",
                                new[] { "(CODE LIKE '15%' OR CODE LIKE '18%' OR CODE LIKE '19%')", string.Empty }); else
                                SetControlDictMethod(ekrKt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_KT_LINK,1.EKR_KT_CODE", "@cWHERE",
                                new[] { "CODE IN ('172')", string.Empty });
                            if (documentCode.Equals("DOC_OS1_IN", StringComparison.OrdinalIgnoreCase))
                                zbAcc.ApplyAttributes(new SerializableDictionary<string, string> { { "visible", "false" } });
                            EmptyFields(new[] { "KBK_DT_LINK", "KBK_DT_CODE", "EKR_DT_LINK", "EKR_DT_CODE", "KAU_DT_LINK", "KAU_DT_CODE", "KBK_KT_LINK", "KBK_KT_CODE", "EKR_KT_LINK", "EKR_KT_CODE", "KAU_KT_LINK", "KAU_KT_CODE", "ZB_ACC_LINK", "ZB_ACC_CODE", "DOP_CL_DT_LINK", "DOP_CL_DT_CODE", "DOP_CL_KT_LINK", "DOP_CL_KT_CODE" }, macro, modeIsOpen);
                            break;
                        // These three operation codes fall through to one shared body.
                        case "IN_BEZ_VLOZH_OS":
                        case "IN_IZGOTOV_OS":
                        case "IN_VNUTRIVEDOMSTVEN_VLOZH_OS":
                            // Only the debit KBK lookup is set, with the condition TYPE != 2 and
                            // KbkType 13.
                            SetControlDictMethodForKbkKauFoSelect(kbkDt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_DT_LINK,1.KBK_DT_CODE,1.KAU_DT_LINK,1.KAU_DT_CODE,1.KAU_DT_NAME,1.KBK_DT_LINK,1.KBK_DT_CODE,1.EKR_DT_LINK,1.EKR_DT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE != 2 ,13", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_DT_LINK,1.KAU_DT_LINK,2.SOU_LINK" });
                            // Locks the credit controls with editable "0", overriding the "1" set
                            // before the switch. Their lookup methods are not replaced here.
                            kbkKt.ApplyAttributes(new SerializableDictionary<string, string> { { "editable", "0" } });
                            ekrKt.ApplyAttributes(new SerializableDictionary<string, string> { { "editable", "0" } });
                            kauKt.ApplyAttributes(new SerializableDictionary<string, string> { { "editable", "0" } });
                            dopClKt.ApplyAttributes(new SerializableDictionary<string, string> { { "editable", "0" } });
                            if (documentCode.Equals("DOC_OS1_IN", StringComparison.OrdinalIgnoreCase))
                                zbAcc.ApplyAttributes(new SerializableDictionary<string, string> { { "visible", "false" } });
                            // The credit cells are cleared as well, so when modeIsOpen is false
                            // the locked credit controls end up empty.
                            EmptyFields(new[] { "KBK_DT_LINK", "KBK_DT_CODE", "EKR_DT_LINK", "EKR_DT_CODE", "KAU_DT_LINK", "KAU_DT_CODE", "KBK_KT_LINK", "KBK_KT_CODE", "EKR_KT_LINK", "EKR_KT_CODE", "KAU_KT_LINK", "KAU_KT_CODE", "ZB_ACC_LINK", "ZB_ACC_CODE", "DOP_CL_DT_LINK", "DOP_CL_DT_CODE", "DOP_CL_KT_LINK", "DOP_CL_KT_CODE" }, macro, modeIsOpen);
                            break;
                        case "IN_IZLISHKI_OS":
                            // The debit side uses TYPE != 2 with KbkType 13. The credit side uses
                            // TYPE = 2 with KbkType 2 and carries the SGU pair into the credit EKR
                            // fields.
                            SetControlDictMethodForKbkKauFoSelect(kbkDt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_DT_LINK,1.KBK_DT_CODE,1.KAU_DT_LINK,1.KAU_DT_CODE,1.KAU_DT_NAME,1.KBK_DT_LINK,1.KBK_DT_CODE,1.EKR_DT_LINK,1.EKR_DT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE != 2 ,13", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_DT_LINK,1.KAU_DT_LINK,2.SOU_LINK" });
                            SetControlDictMethodForKbkKauFoSelect(kbkKt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_KT_LINK,1.KBK_KT_CODE,1.KAU_KT_LINK,1.KAU_KT_CODE,1.KAU_KT_NAME,1.KBK_KT_LINK,1.KBK_KT_CODE,1.EKR_KT_LINK,1.EKR_KT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE = 2 ,2", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_KT_LINK,1.KAU_KT_LINK,2.SOU_LINK" });
                            SetControlDictMethod(ekrDt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_DT_LINK,1.EKR_DT_CODE");
                            // The third alternative is '19[0-9]', where the other cases use '19%'.
                            // How the bracket is read depends on the LIKE dialect of the database.
                            SetControlDictMethod(ekrKt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_KT_LINK,1.EKR_KT_CODE", "@cWHERE", new[] { "(CODE LIKE '15%' OR CODE LIKE '18%' OR CODE LIKE '19[0-9]')", string.Empty });
                            if (documentCode.Equals("DOC_OS1_IN", StringComparison.OrdinalIgnoreCase))
                                zbAcc.ApplyAttributes(new SerializableDictionary<string, string> { { "visible", "false" } });
                            EmptyFields(new[] { "KBK_DT_LINK", "KBK_DT_CODE", "EKR_DT_LINK", "EKR_DT_CODE", "KAU_DT_LINK", "KAU_DT_CODE", "KBK_KT_LINK", "KBK_KT_CODE", "EKR_KT_LINK", "EKR_KT_CODE", "KAU_KT_LINK", "KAU_KT_CODE", "ZB_ACC_LINK", "ZB_ACC_CODE", "DOP_CL_DT_LINK", "DOP_CL_DT_CODE", "DOP_CL_KT_LINK", "DOP_CL_KT_CODE" }, macro, modeIsOpen);
                            break;

                        // Both sides use TYPE != 2 with KbkType 13. This is the only case that
                        // shows zbAcc instead of hiding it.
                        case "PRIEM_ZABALANS_OS":
                            SetControlDictMethodForKbkKauFoSelect(kbkDt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_DT_LINK,1.KBK_DT_CODE,1.KAU_DT_LINK,1.KAU_DT_CODE,1.KAU_DT_NAME,1.KBK_DT_LINK,1.KBK_DT_CODE,1.EKR_DT_LINK,1.EKR_DT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE != 2 ,13", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_DT_LINK,1.KAU_DT_LINK,2.SOU_LINK" });
                            SetControlDictMethodForKbkKauFoSelect(kbkKt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_KT_LINK,1.KBK_KT_CODE,1.KAU_KT_LINK,1.KAU_KT_CODE,1.KAU_KT_NAME,1.KBK_KT_LINK,1.KBK_KT_CODE,1.EKR_KT_LINK,1.EKR_KT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE != 2 ,13", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_KT_LINK,1.KAU_KT_LINK,2.SOU_LINK" });
                            SetControlDictMethod(ekrDt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_DT_LINK,1.EKR_DT_CODE");
                            SetControlDictMethod(ekrKt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_KT_LINK,1.EKR_KT_CODE");
                            // The ZB_ACC pair is left out of this list, so its value survives the
                            // operation change while the other 16 cells are cleared. Visibility is
                            // set after clearing, and only here.
                            EmptyFields(new[] { "KBK_DT_LINK", "KBK_DT_CODE", "EKR_DT_LINK", "EKR_DT_CODE", "KAU_DT_LINK", "KAU_DT_CODE", "KBK_KT_LINK", "KBK_KT_CODE", "EKR_KT_LINK", "EKR_KT_CODE", "KAU_KT_LINK", "KAU_KT_CODE", "DOP_CL_DT_LINK", "DOP_CL_DT_CODE", "DOP_CL_KT_LINK", "DOP_CL_KT_CODE" }, macro, modeIsOpen);
                            if (documentCode.Equals("DOC_OS1_IN", StringComparison.OrdinalIgnoreCase))
                                zbAcc.ApplyAttributes(new SerializableDictionary<string, string> { { "visible", "true" } });
                            break;

                        // Debit KBK uses TYPE != 2 with KbkType 13; credit KBK uses TYPE = 1 with
                        // KbkType 1.
                        case "IN_POST_OS":
                            SetControlDictMethodForKbkKauFoSelect(kbkDt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_DT_LINK,1.KBK_DT_CODE,1.KAU_DT_LINK,1.KAU_DT_CODE,1.KAU_DT_NAME,1.KBK_DT_LINK,1.KBK_DT_CODE,1.EKR_DT_LINK,1.EKR_DT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE != 2 ,13", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_DT_LINK,1.KAU_DT_LINK,2.SOU_LINK" });
                            SetControlDictMethodForKbkKauFoSelect(kbkKt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_KT_LINK,1.KBK_KT_CODE,1.KAU_KT_LINK,1.KAU_KT_CODE,1.KAU_KT_NAME,1.KBK_KT_LINK,1.KBK_KT_CODE,1.EKR_KT_LINK,1.EKR_KT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE = 1 ,1", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_KT_LINK,1.KAU_KT_LINK,2.SOU_LINK" });
                            SetControlDictMethod(ekrDt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_DT_LINK,1.EKR_DT_CODE");
                            SetControlDictMethod(ekrKt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_KT_LINK,1.EKR_KT_CODE");
                            if (documentCode.Equals("DOC_OS1_IN", StringComparison.OrdinalIgnoreCase))
                                zbAcc.ApplyAttributes(new SerializableDictionary<string, string> { { "visible", "false" } });
                            // The EKR_KT pair is not in this list of 16, so the credit EKR value
                            // is kept even though its lookup is replaced with an unfiltered one.
                            EmptyFields(new[] { "KBK_DT_LINK", "KBK_DT_CODE", "EKR_DT_LINK", "EKR_DT_CODE", "KAU_DT_LINK", "KAU_DT_CODE", "KBK_KT_LINK", "KBK_KT_CODE", "KAU_KT_LINK", "KAU_KT_CODE", "ZB_ACC_LINK", "ZB_ACC_CODE", "DOP_CL_DT_LINK", "DOP_CL_DT_CODE", "DOP_CL_KT_LINK", "DOP_CL_KT_CODE" }, macro, modeIsOpen);
                            break;

                        // Debit KBK uses TYPE != 2 with KbkType 13. The credit KBK uses the
                        // seven-field mapping without the SGU pair, so it writes no credit EKR
                        // fields.
                        case "IN_UCHRED_OS":
                            SetControlDictMethodForKbkKauFoSelect(kbkDt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_DT_LINK,1.KBK_DT_CODE,1.KAU_DT_LINK,1.KAU_DT_CODE,1.KAU_DT_NAME,1.KBK_DT_LINK,1.KBK_DT_CODE,1.EKR_DT_LINK,1.EKR_DT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE != 2 ,13", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_DT_LINK,1.KAU_DT_LINK,2.SOU_LINK" });
                            SetControlDictMethodForKbkKauFoSelect(kbkKt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE", "1.KBK_KT_LINK,1.KBK_KT_CODE,1.KAU_KT_LINK,1.KAU_KT_CODE,1.KAU_KT_NAME,1.KBK_KT_LINK,1.KBK_KT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE = 2 ,2", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_KT_LINK,1.KAU_KT_LINK,2.SOU_LINK" });
                            SetControlDictMethod(ekrDt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_DT_LINK,1.EKR_DT_CODE");
                            SetControlDictMethod(ekrKt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_KT_LINK,1.EKR_KT_CODE");
                            if (documentCode.Equals("DOC_OS1_IN", StringComparison.OrdinalIgnoreCase))
                                zbAcc.ApplyAttributes(new SerializableDictionary<string, string> { { "visible", "false" } });
                            // As in IN_POST_OS, the EKR_KT pair is left uncleared.
                            EmptyFields(new[] { "KBK_DT_LINK", "KBK_DT_CODE", "EKR_DT_LINK", "EKR_DT_CODE", "KAU_DT_LINK", "KAU_DT_CODE", "KBK_KT_LINK", "KBK_KT_CODE", "KAU_KT_LINK", "KAU_KT_CODE", "ZB_ACC_LINK", "ZB_ACC_CODE", "DOP_CL_DT_LINK", "DOP_CL_DT_CODE", "DOP_CL_KT_LINK", "DOP_CL_KT_CODE" }, macro, modeIsOpen);
                            break;

                        // Same debit setup as IN_POST_OS; the credit side below differs.
                        case "IN_CS_OS":
                            SetControlDictMethodForKbkKauFoSelect(kbkDt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_DT_LINK,1.KBK_DT_CODE,1.KAU_DT_LINK,1.KAU_DT_CODE,1.KAU_DT_NAME,1.KBK_DT_LINK,1.KBK_DT_CODE,1.EKR_DT_LINK,1.EKR_DT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE != 2 ,13", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_DT_LINK,1.KAU_DT_LINK,2.SOU_LINK" });
                            // The credit call names only three parameters, @Mode, @dDATE and
                            // @KbkType, with the values KBK, {1} and 15. No @cWHERE condition is
                            // sent.
                            SetControlDictMethodForKbkKauFoSelect(kbkKt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_KT_LINK,1.KBK_KT_CODE,1.KAU_KT_LINK,1.KAU_KT_CODE,1.KAU_KT_NAME,1.KBK_KT_LINK,1.KBK_KT_CODE,1.EKR_KT_LINK,1.EKR_KT_CODE", "@Mode,@dDATE,@KbkType", new string[] { "KBK,{1},15", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_KT_LINK,1.KAU_KT_LINK,2.SOU_LINK" });
                            SetControlDictMethod(ekrDt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_DT_LINK,1.EKR_DT_CODE");
                            SetControlDictMethod(ekrKt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_KT_LINK,1.EKR_KT_CODE");
                            if (documentCode.Equals("DOC_OS1_IN", StringComparison.OrdinalIgnoreCase))
                                zbAcc.ApplyAttributes(new SerializableDictionary<string, string> { { "visible", "false" } });
                            // As in IN_POST_OS, the EKR_KT pair is kept.
                            EmptyFields(new[] { "KBK_DT_LINK", "KBK_DT_CODE", "EKR_DT_LINK", "EKR_DT_CODE", "KAU_DT_LINK", "KAU_DT_CODE", "KBK_KT_LINK", "KBK_KT_CODE", "KAU_KT_LINK", "KAU_KT_CODE", "ZB_ACC_LINK", "ZB_ACC_CODE", "DOP_CL_DT_LINK", "DOP_CL_DT_CODE", "DOP_CL_KT_LINK", "DOP_CL_KT_CODE" }, macro, modeIsOpen);
                            break;
                        // Only the credit KBK lookup is set here. kbkDt keeps whatever lookup
                        // method it already had, yet all debit cells are still cleared below.
                        case "IN_ARENDA_LGOTA_OS":
                            SetControlDictMethodForKbkKauFoSelect(kbkKt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE", "1.KBK_KT_LINK,1.KBK_KT_CODE,1.KAU_KT_LINK,1.KAU_KT_CODE,1.KAU_KT_NAME,1.KBK_KT_LINK,1.KBK_KT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE = 2 ,2", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_KT_LINK,1.KAU_KT_LINK,2.SOU_LINK" });
                            SetControlDictMethod(ekrDt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_DT_LINK,1.EKR_DT_CODE");
                            SetControlDictMethod(ekrKt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_KT_LINK,1.EKR_KT_CODE");
                            if (documentCode.Equals("DOC_OS1_IN", StringComparison.OrdinalIgnoreCase))
                                zbAcc.ApplyAttributes(new SerializableDictionary<string, string> { { "visible", "false" } });
                            EmptyFields(new[] { "KBK_DT_LINK", "KBK_DT_CODE", "EKR_DT_LINK", "EKR_DT_CODE", "KAU_DT_LINK", "KAU_DT_CODE", "KBK_KT_LINK", "KBK_KT_CODE", "EKR_KT_LINK", "EKR_KT_CODE", "KAU_KT_LINK", "KAU_KT_CODE", "ZB_ACC_LINK", "ZB_ACC_CODE", "DOP_CL_DT_LINK", "DOP_CL_DT_CODE", "DOP_CL_KT_LINK", "DOP_CL_KT_CODE" }, macro, modeIsOpen);
                            break;
                        case "IN_ARENDA_OS":
                            // Credit KBK asks for TYPE = 1 with KbkType 2. No debit KBK lookup is
                            // installed.
                            SetControlDictMethodForKbkKauFoSelect(kbkKt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_KT_LINK,1.KBK_KT_CODE,1.KAU_KT_LINK,1.KAU_KT_CODE,1.KAU_KT_NAME,1.KBK_KT_LINK,1.KBK_KT_CODE,1.EKR_KT_LINK,1.EKR_KT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE = 1 ,2", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_KT_LINK,1.KAU_KT_LINK,2.SOU_LINK" });
                            SetControlDictMethod(ekrDt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_DT_LINK,1.EKR_DT_CODE");
                            SetControlDictMethod(ekrKt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_KT_LINK,1.EKR_KT_CODE");
                            if (documentCode.Equals("DOC_OS1_IN", StringComparison.OrdinalIgnoreCase))
                                zbAcc.ApplyAttributes(new SerializableDictionary<string, string> { { "visible", "false" } });
                            EmptyFields(new[] { "KBK_DT_LINK", "KBK_DT_CODE", "EKR_DT_LINK", "EKR_DT_CODE", "KAU_DT_LINK", "KAU_DT_CODE", "KBK_KT_LINK", "KBK_KT_CODE", "EKR_KT_LINK", "EKR_KT_CODE", "KAU_KT_LINK", "KAU_KT_CODE", "ZB_ACC_LINK", "ZB_ACC_CODE", "DOP_CL_DT_LINK", "DOP_CL_DT_CODE", "DOP_CL_KT_LINK", "DOP_CL_KT_CODE" }, macro, modeIsOpen);
                            break;
                        // Both codes share one body. The credit KBK uses KbkType 15 with no
                        // @cWHERE, like the credit side of IN_CS_OS.
                        case "PRIEM_VLOGENIE_BEZVOZMEZDNOE":
                        case "PRIEM_VLOGENIE":
                            SetControlDictMethodForKbkKauFoSelect(kbkKt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_KT_LINK,1.KBK_KT_CODE,1.KAU_KT_LINK,1.KAU_KT_CODE,1.KAU_KT_NAME,1.KBK_KT_LINK,1.KBK_KT_CODE,1.EKR_KT_LINK,1.EKR_KT_CODE", "@Mode,@dDATE,@KbkType", new string[] { "KBK,{1},15", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_KT_LINK,1.KAU_KT_LINK,2.SOU_LINK" });
                            SetControlDictMethod(ekrDt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_DT_LINK,1.EKR_DT_CODE");
                            SetControlDictMethod(ekrKt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_KT_LINK,1.EKR_KT_CODE");
                            if (documentCode.Equals("DOC_OS1_IN", StringComparison.OrdinalIgnoreCase))
                                zbAcc.ApplyAttributes(new SerializableDictionary<string, string> { { "visible", "false" } });
                            EmptyFields(new[] { "KBK_DT_LINK", "KBK_DT_CODE", "EKR_DT_LINK", "EKR_DT_CODE", "KAU_DT_LINK", "KAU_DT_CODE", "KBK_KT_LINK", "KBK_KT_CODE", "EKR_KT_LINK", "EKR_KT_CODE", "KAU_KT_LINK", "KAU_KT_CODE", "ZB_ACC_LINK", "ZB_ACC_CODE", "DOP_CL_DT_LINK", "DOP_CL_DT_CODE", "DOP_CL_KT_LINK", "DOP_CL_KT_CODE" }, macro, modeIsOpen);
                            break;
                        // Only the credit side is set. Two parameter names are sent, @Mode and
                        // @dDATE, and no KbkType or condition.
                        case "IN_REORGANIZACIA_OS":
                            // zbAcc visibility is not changed in this case, so it keeps the state
                            // an earlier call left.
                            SetControlDictMethodForKbkKauFoSelect(kbkKt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_KT_LINK,1.KBK_KT_CODE,1.KAU_KT_LINK,1.KAU_KT_CODE,1.KAU_KT_NAME,1.KBK_KT_LINK,1.KBK_KT_CODE,1.EKR_KT_LINK,1.EKR_KT_CODE", "@Mode,@dDATE", new string[] { "KBK,{1}", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_KT_LINK,1.KAU_KT_LINK,2.SOU_LINK" });
                            SetControlDictMethod(ekrKt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_KT_LINK,1.EKR_KT_CODE");
                            // Clears only the eight credit cells; debit values and ZB_ACC stay.
                            EmptyFields(new[] { "KBK_KT_LINK", "KBK_KT_CODE", "EKR_KT_LINK", "EKR_KT_CODE", "KAU_KT_LINK", "KAU_KT_CODE", "DOP_CL_KT_LINK", "DOP_CL_KT_CODE" }, macro, modeIsOpen);
                            break;
                    }
                }
                // This is a separate if, not an else. A document code equals at most one of the
                // four codes, so at most one branch runs. Outgoing documents configure the debit
                // side only.
                if (documentCode.Equals("DOC_OS1_OUT", StringComparison.OrdinalIgnoreCase) || documentCode.Equals("DOC_OS1B_OUT", StringComparison.OrdinalIgnoreCase))
                {
                    // Only kbkDt, ekrDt and kauDt are required here. kauDt is checked but not used
                    // further in this branch.
                    if (kbkDt == null || ekrDt == null || kauDt == null) return;
                    // ekrDt is reset to editable on every call, so the lock set by OUT_UCHRED_OS
                    // does not persist into other operations.
                    ekrDt.ApplyAttributes(new SerializableDictionary<string, string> { { "editable", "1" } });
                    switch (docOperCode)
                    {
                        case "OUT_BEZ_OS":
                        case "OUT_KAPITALVLOGENIE_OS":
                        case "OUT_BEZ_VLOGENIE_OS":
                            // Debit KBK uses TYPE = 1 with KbkType 1 for all three codes.
                            SetControlDictMethodForKbkKauFoSelect(kbkDt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_DT_LINK,1.KBK_DT_CODE,1.KAU_DT_LINK,1.KAU_DT_CODE,1.KAU_DT_NAME,1.KBK_DT_LINK,1.KBK_DT_CODE,1.EKR_DT_LINK,1.EKR_DT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE = 1 ,1", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_DT_LINK,1.KAU_DT_LINK,2.SOU_LINK" });
                            // OUT_BEZ_OS and OUT_BEZ_VLOGENIE_OS get the 24/25/28 prefix filter.
                            // OUT_KAPITALVLOGENIE_OS gets an empty string, so its @cWHERE value is
                            // empty.
                            string cWhere = docOperCode.Equals("OUT_BEZ_OS", StringComparison.OrdinalIgnoreCase) || docOperCode.Equals("OUT_BEZ_VLOGENIE_OS", StringComparison.OrdinalIgnoreCase)
                                ? "CODE LIKE '24%' OR CODE LIKE '25%' OR CODE LIKE '28%'"
                                : "";
                            SetControlDictMethod(ekrDt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_DT_LINK,1.EKR_DT_CODE", "@cWHERE", new[] { cWhere, string.Empty });
                            // Clears the eight debit cells: the KBK, EKR, KAU and DOP_CL pairs.
                            EmptyFields(new[] { "KBK_DT_LINK", "KBK_DT_CODE", "EKR_DT_LINK", "EKR_DT_CODE", "KAU_DT_LINK", "KAU_DT_CODE", "DOP_CL_DT_LINK", "DOP_CL_DT_CODE" }, macro, modeIsOpen);
                            break;
                        case "OUT_UCHRED_OS":
                            // Debit KBK uses TYPE = 2 with KbkType 2.
                            SetControlDictMethodForKbkKauFoSelect(kbkDt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_DT_LINK,1.KBK_DT_CODE,1.KAU_DT_LINK,1.KAU_DT_CODE,1.KAU_DT_NAME,1.KBK_DT_LINK,1.KBK_DT_CODE,1.EKR_DT_LINK,1.EKR_DT_CODE", "@Mode,@dDATE,@cWHERE,@KbkType", new string[] { "KBK,{1}, TYPE = 2 ,2", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_DT_LINK,1.KAU_DT_LINK,2.SOU_LINK" });
                            // Locks ekrDt and leaves its lookup method unchanged, while its cells
                            // are still cleared below.
                            ekrDt.ApplyAttributes(new SerializableDictionary<string, string> { { "editable", "0" } });
                            EmptyFields(new[] { "KBK_DT_LINK", "KBK_DT_CODE", "EKR_DT_LINK", "EKR_DT_CODE", "KAU_DT_LINK", "KAU_DT_CODE", "DOP_CL_DT_LINK", "DOP_CL_DT_CODE" }, macro, modeIsOpen);
                            break;
                        case "OUT_CS_OS":
                            // Only @Mode and @dDATE are sent, with no condition or KbkType.
                            SetControlDictMethodForKbkKauFoSelect(kbkDt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_DT_LINK,1.KBK_DT_CODE,1.KAU_DT_LINK,1.KAU_DT_CODE,1.KAU_DT_NAME,1.KBK_DT_LINK,1.KBK_DT_CODE,1.EKR_DT_LINK,1.EKR_DT_CODE", "@Mode,@dDATE", new string[] { "KBK,{1}", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_DT_LINK,1.KAU_DT_LINK,2.SOU_LINK" });
                            // Restricts the debit EKR lookup to codes starting with 31 or 32, plus
                            // the code 330.
                            SetControlDictMethod(ekrDt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_DT_LINK,1.EKR_DT_CODE", "@cWHERE", new[] { "CODE LIKE '31%' OR CODE LIKE '32%' OR CODE ='330'", string.Empty });
                            EmptyFields(new[] { "KBK_DT_LINK", "KBK_DT_CODE", "EKR_DT_LINK", "EKR_DT_CODE", "KAU_DT_LINK", "KAU_DT_CODE", "DOP_CL_DT_LINK", "DOP_CL_DT_CODE" }, macro, modeIsOpen);
                            break;
                        case "OUT_REORGANIZACIA_OS":
                            SetControlDictMethodForKbkKauFoSelect(kbkDt, "BI_DICTION_KBK_TBL", "LINK,CODE,KAU_LINK,KAU_CODE,KAU_NAME,KBK_LINK,KBK_CODE,LINK_SGU,CODE_SGU", "1.KBK_DT_LINK,1.KBK_DT_CODE,1.KAU_DT_LINK,1.KAU_DT_CODE,1.KAU_DT_NAME,1.KBK_DT_LINK,1.KBK_DT_CODE,1.EKR_DT_LINK,1.EKR_DT_CODE", "@Mode,@dDATE", new string[] { "KBK,{1}", "1.DATE" }, "KBK,KAU,SOURCE", new string[] { "{1},{2},{3}", "1.KBK_DT_LINK,1.KAU_DT_LINK,2.SOU_LINK" });
                            // Same as OUT_CS_OS, but the filter also admits code 000; that LIKE
                            // pattern has no wildcard.
                            SetControlDictMethod(ekrDt, "DICTIONARY_ITEM", "LINK,CODE", "1.EKR_DT_LINK,1.EKR_DT_CODE", "@cWHERE", new[] { "CODE LIKE '000' OR CODE LIKE '31%' OR CODE LIKE '32%' OR CODE ='330'", string.Empty });
                            EmptyFields(new[] { "KBK_DT_LINK", "KBK_DT_CODE", "EKR_DT_LINK", "EKR_DT_CODE", "KAU_DT_LINK", "KAU_DT_CODE", "DOP_CL_DT_LINK", "DOP_CL_DT_CODE" }, macro, modeIsOpen);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// When modeIsOpen is true nothing is written. Otherwise each name is prefixed with "1."
        /// and written into row 0 of the RelationalOutcome's Data. If the outcome is of another
        /// type, the cast throws an InvalidCastException that the catch below does not handle.
        /// </summary>
        private static void EmptyFields(string[] fields, MacroSequence macro, bool modeIsOpen)
        {
            if (!modeIsOpen)
            {
                try
                {
                    foreach (var item in fields)
                    {
                        // The condition tests string.Empty itself, so it is always false and every
                        // cell receives DBNull.Value.
                        MacroUtils.SetCellValue(((RelationalOutcome)macro.DocumentModel.Outcome).Data, "1." + item, 0,
                            !string.IsNullOrEmpty(string.Empty) ? (object)string.Empty : DBNull.Value);
                    }
                }
                catch (InvalidOperationException)
                {
                    // On InvalidOperationException the whole loop runs once more from the first
                    // field. Cells already written get the same DBNull again, and a second failure
                    // propagates to the caller.
                    foreach (var item in fields)
                    {
                        MacroUtils.SetCellValue(((RelationalOutcome)macro.DocumentModel.Outcome).Data, "1." + item, 0,
                            !string.IsNullOrEmpty(string.Empty) ? (object)string.Empty : DBNull.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the control's lookup with one KbkKauFoSelect function that has seven string
        /// parameters. paramValues and paramValuesFilter are read at [0] and [1] without checks, so
        /// each must be non-null and hold at least two elements. Element 0 becomes the Value and
        /// element 1 the Rel.
        /// </summary>
        private static void SetControlDictMethodForKbkKauFoSelect(KSTextBox control, string dictObject, string dictFields, string docFields, string paramNames, string[] paramValues, string paramNamesFilter, string[] paramValuesFilter)
        {
            control.Schema.ControlDictionaryMethod = new Functions
            {
                Items = new[]
                {
                    new FunctionsFunction
                    {
                        Name = "KbkKauFoSelect",
                        Param = new[]
                        {
                            new FunctionsFunctionParam { Name = "DictObject", Type = "string", Value = dictObject },
                            new FunctionsFunctionParam { Name = "DictFields", Type = "string", Value = dictFields },
                            new FunctionsFunctionParam { Name = "DocFields", Type = "string", Value = docFields },
                            new FunctionsFunctionParam { Name = "ParamNames", Type = "string", Value = paramNames },
                            new FunctionsFunctionParam { Name = "ParamValues", Type = "string", Value = paramValues[0], Rel = paramValues[1] },
                            new FunctionsFunctionParam { Name = "ParamNamesFilter", Type = "string", Value = paramNamesFilter },
                            new FunctionsFunctionParam { Name = "ParamValuesFilter", Type = "string", Value = paramValuesFilter[0], Rel = paramValuesFilter[1] }
                        }
                    }
                }
            };
        }
        #endregion
        #region Вспомогательные метоиы

        /// <summary>
        /// Installs getDictSV with five parameters. A null paramValues gives null Value and Rel
        /// instead of throwing; a non-null array needs two elements. Every caller here passes
        /// {filter, string.Empty}.
        /// </summary>
        private static void SetControlDictMethod(KSTextBox control, string dictObject, string dictFields, string docFields, string paramNames, string[] paramValues)
        {
            control.Schema.ControlDictionaryMethod = new Functions
            {
                Items = new[]
                {
                    new FunctionsFunction
                    {
                        Name = "getDictSV",
                        Param = new[]
                        {
                            new FunctionsFunctionParam { Name = "DictObject", Type = "string", Value = dictObject },
                            new FunctionsFunctionParam { Name = "DictFields", Type = "string", Value = dictFields },
                            new FunctionsFunctionParam { Name = "DocFields", Type = "string", Value = docFields },
                            new FunctionsFunctionParam { Name = "ParamNames", Type = "string", Value = paramNames },
                            new FunctionsFunctionParam
                            {
                                Name = "ParamValues",
                                Type = "string",
                                Value = paramValues == null ? null : paramValues[0],
                                Rel = paramValues == null ? null : paramValues[1]
                            }
                        }
                    }
                }
            };
        }

        /// <summary>
        /// Installs getDictSV with only the object and field mappings, so no filter parameters are
        /// sent. Because it replaces the schema entry, it also drops any filter an earlier call
        /// installed. For example, ekrKt loses the 15/18/19 filter when the operation changes to
        /// IN_POST_OS.
        /// </summary>
        private static void SetControlDictMethod(KSTextBox control, string dictObject, string dictFields, string docFields)
        {
            control.Schema.ControlDictionaryMethod = new Functions
            {
                Items = new[]
                {
                    new FunctionsFunction
                    {
                        Name = "getDictSV",
                        Param = new[]
                        {
                            new FunctionsFunctionParam { Name = "DictObject", Type = "string", Value = dictObject },
                            new FunctionsFunctionParam { Name = "DictFields", Type = "string", Value = dictFields },
                            new FunctionsFunctionParam { Name = "DocFields", Type = "string", Value = docFields }
                        }
                    }
                }
            };
        }
        #endregion
    }
}
