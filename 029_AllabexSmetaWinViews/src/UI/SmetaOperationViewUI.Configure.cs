/*
 * Sets up the operation editing form once, in a fixed order: create the two datasets, wire the
 * numeric editors, run Init, hide the right-hand panels, then give the debit account, credit
 * account and business operation lookups schemas that tie them to PROVOD columns and to the
 * PLAN_ACCOUNTS and XD_XOZ_OPER dictionaries. In operation mode with editing allowed, the
 * organization combo and its checkbox are also configured. Both grids are then set up, the
 * controls are bound, and changes to the PROVOD and OPERATIONS tables are routed to the shared row
 * and column handlers. Finally every KS control that has a schema is added to m_controlCollection,
 * and the toolbar and dialog buttons are adjusted for operation and select modes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Allabex.Core.DomainObjects;
using Allabex.Core.DomainObjects.Settings;
using Allabex.Core.Views.Controls;
using Allabex.Core.Views.Events;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.WinViews.UI;
using Allabex.Core.WinViews.Utils;
using Allabex.Smeta.Views.UI;
using Allabex.Utilities.Serialization;

namespace Allabex.Smeta.WinViews.UI {
    public partial class SmetaOperationViewUI : BaseDocumentEditView, ISmetaOperationView {
        /// <summary>
        /// Настройка контрола.
        /// </summary>
        private void Configure() {
            m_dataDocInc = new DataSet();
            m_dataDepInc = new DataSet();

            // The sum, price and count editors share two handlers. GotFocus raises
            // m_needToSelectAll, and the next left-button MouseDown clears it after selecting all
            // the text. So the click that gives focus selects the whole value, and later clicks
            // place the caret normally.
            textBoxSumma.MouseDown += new MouseEventHandler(textBoxSumma_MouseDown);
            textBoxSumma.GotFocus += new EventHandler(textBoxSumma_GotFocus);
            textBoxPrice.MouseDown += new MouseEventHandler(textBoxSumma_MouseDown);
            textBoxPrice.GotFocus += new EventHandler(textBoxSumma_GotFocus);
            textBoxCount.MouseDown += new MouseEventHandler(textBoxSumma_MouseDown);
            textBoxCount.GotFocus += new EventHandler(textBoxSumma_GotFocus);

            Init(); // Нужно в первую очередь, чтобы проинициализировались конторолы и лейблы.

            // This chained assignment sets all seven visibility flags to false.
            ToolbarRight.Visible = KSGridRight.Visible = ksGridNastrDoc.Visible = ksTabNastr.Visible = ksPanel1.Visible =
                ksPanel2.Visible = ksPanelSumma.Visible = false;

            #region Обработка KT, DT, хоз. операции.

            // Debit account lookup against PROVOD (table order "2"). The dictionary fields LINK,
            // CODE map by position onto D_ACCOUNT, D_ACCT_CODE. ParamValues joins the @cWhere and
            // @iDEP_LINK values with a comma. For example, in operation mode with DepLink 5 it
            // becomes "DOC.LINK_SELF IS NOT NULL,5" with no Rel. Otherwise it filters through
            // GetAccounts_BY_XO with 0 as the second argument and relates to 2.XO_LINK.
            // IsTypeOperation and DepLink are read only here, so later changes to them do not
            // reach this schema.
            textBoxDT.Schema = new ControlSchema2 {
                Title = linkLabelDT.Text,
                TableOrder = "2",
                TableName = "PROVOD",
                KeyColumnName = "D_ACCOUNT",
                ColumnName = "D_ACCT_CODE",
                Attributes = new SerializableDictionary<string, string>(),
                DictionaryCode = "PLAN_ACCOUNTS",
                ControlDictionaryMethod = new Functions(new FunctionsFunction {
                    Name = "getDictSV",
                    Param = new[] {
                        new FunctionsFunctionParam {Name = "DictObject", Type = "string", Value = "PLAN_ACCOUNTS"},
                        new FunctionsFunctionParam
                            {
                                Name = "DictFields",
                                Type = "string",
                                Value = "LINK, CODE"
                            },
                        new FunctionsFunctionParam
                            {
                                Name = "DocFields",
                                Type = "string",
                                Value = "D_ACCOUNT, D_ACCT_CODE"
                            },
                        new FunctionsFunctionParam
                        {
                            Name = "FORCESERVER",
                            Type = "string",
                            Value = "1"
                        },
                        new FunctionsFunctionParam
                            {
                                Name = "Mode",
                                Type = "string",
                                Value = 0.ToString(CultureInfo.InvariantCulture)
                            },
                        new FunctionsFunctionParam
                            {
                                Name = "ParamNames",
                                Type = "string",
                                Value = "@cWhere,@iDEP_LINK"
                            },
                        new FunctionsFunctionParam
                            {
                                Name = "ParamValues",
                                Type = "string",
                                Value = (IsTypeOperation ? "DOC.LINK_SELF IS NOT NULL" : "EXISTS (SELECT * FROM dbo.GetAccounts_BY_XO ({1}\\\\, 0) B WHERE DOC.LINK = B.LINK)") + "," + DepLink,
                                Rel = (IsTypeOperation ? null : "2.XO_LINK")
                            },
                    }
                }),
                ControlLostFocusMethod = new Functions(new FunctionsFunction("Valid"))
            };

            // The same sequence is used for each lookup: hook the dictionary call, attach
            // OutcomeInfoData and this view, then Initialize and AdditionalTune. The schema is
            // assigned before these calls.
            textBoxDT.DictionaryCallEvent += DictionaryCallEventHandler;
            textBoxDT.SetModelAndView(OutcomeInfoData, this);
            textBoxDT.Initialize();
            textBoxDT.AdditionalTune();

            // Credit account lookup, mirroring the debit one. It uses K_ACCOUNT/K_ACCT_CODE,
            // passes 1 instead of 0 as the second GetAccounts_BY_XO argument, and casts DepLink to
            // int before concatenating. It builds Functions through Items rather than the
            // constructor.
            textBoxKT.Schema = new ControlSchema2 {
                Title = linkLabelKT.Text,
                TableOrder = "2",
                TableName = "PROVOD",
                KeyColumnName = "K_ACCOUNT",
                ColumnName = "K_ACCT_CODE",
                Attributes = new SerializableDictionary<string, string>(),
                DictionaryCode = "PLAN_ACCOUNTS",
                ControlDictionaryMethod = new Functions
                {
                    Items = new[] {
                        new FunctionsFunction {
                            Name = "getDictSV",
                            Param = new[] {
                                new FunctionsFunctionParam {
                                    Name = "DictObject", Type = "string", Value = "PLAN_ACCOUNTS"
                                },
                                new FunctionsFunctionParam {
                                    Name = "DictFields", Type = "string", Value = "LINK, CODE"
                                },
                                new FunctionsFunctionParam {
                                    Name = "DocFields", Type = "string", Value = "K_ACCOUNT, K_ACCT_CODE"
                                },
                                new FunctionsFunctionParam {
                                    Name = "Mode", Type = "string", Value = 0.ToString(CultureInfo.InvariantCulture)
                                },
                                new FunctionsFunctionParam {
                                    Name = "FORCESERVER", Type = "string", Value = "1"
                                },
                                new FunctionsFunctionParam {
                                    Name = "ParamNames", Type = "string", Value = "@cWhere,@iDEP_LINK"
                                },
                                new FunctionsFunctionParam {
                                    Name = "ParamValues", Type = "string", Value = (IsTypeOperation ? "DOC.LINK_SELF IS NOT NULL" : "EXISTS (SELECT * FROM dbo.GetAccounts_BY_XO ({1}\\\\, 1) B WHERE DOC.LINK = B.LINK)") + "," + (int)DepLink,
                                    Rel = (IsTypeOperation ? null : "2.XO_LINK")
                                },
                            }
                        },
                    }
                },
                ControlLostFocusMethod = new Functions
                {
                    Items = new[] {
                        new FunctionsFunction{Name = "Valid"}
                    }
                }
            };

            textBoxKT.DictionaryCallEvent += DictionaryCallEventHandler;
            textBoxKT.SetModelAndView(OutcomeInfoData, this);
            textBoxKT.Initialize();
            textBoxKT.AdditionalTune();

            // Business operation lookup. Six dictionary fields are copied by position into six
            // document fields, so LINK goes to XO_LINK, FULLCODE to XO_CODE and NAME to XO_NAME,
            // and the JO_ fields keep their names. The where clause has two parts. Only the second
            // goes through string.Format, which fills {0} with the document ObjectLink and {1}
            // with DepLink. The {1} and {2} in the first literal stay as written. Rel lists both
            // account columns.
            textBoxHozOperation.Schema = new ControlSchema2 {
                Title = linkLabelHozOperation.Text,
                TableOrder = "2",
                TableName = "PROVOD",
                KeyColumnName = "XO_LINK",
                ColumnName = "XO_CODE",
                Attributes = new SerializableDictionary<string, string>(),
                DictionaryCode = "XD_XOZ_OPER",
                ControlDictionaryMethod = new Functions(new FunctionsFunction {
                    Name = "getDictSV",
                    Param = new[] {
                        new FunctionsFunctionParam{Name = "DictObject", Type = "string", Value = "XD_XOZ_OPER"},
                        new FunctionsFunctionParam
                            {
                                Name = "DictFields",
                                Type = "string",
                                Value = "LINK,FULLCODE,NAME,JO_LINK,JO_CODE,JO_NAME"
                            },
                        new FunctionsFunctionParam
                            {
                                Name = "DocFields",
                                Type = "string",
                                Value = "XO_LINK,XO_CODE,XO_NAME,JO_LINK,JO_CODE,JO_NAME"
                            },
                        new FunctionsFunctionParam
                            {
                                Name = "Mode",
                                Type = "string",
                                Value = 0.ToString(CultureInfo.InvariantCulture)
                            },
                        new FunctionsFunctionParam
                            {
                                Name = "ParamNames",
                                Type = "string",
                                Value = "@cWhere"
                            },
                        new FunctionsFunctionParam
                            {
                                Name = "ParamValues",
                                Type = "string",
                                Value =
                                    "EXISTS (SELECT * FROM dbo.BX_BPROV_VIBOR_ECON_OPER({1}\\\\,{2}\\\\," +
                                    string.Format("{0}\\\\,{1}) B WHERE DOC.LINK = B.LINK)", OutcomeInfoData.DocumentSettings.ObjectLink, DepLink),
                                Rel = "2.D_ACCOUNT,2.K_ACCOUNT"
                            },
                    }
                }),
                ControlLostFocusMethod = new Functions(new FunctionsFunction("Valid"))
            };

            textBoxHozOperation.DoNotShowSelectForm = true;
            textBoxHozOperation.DictionaryCallEvent += DictionaryCallEventHandler;
            textBoxHozOperation.SetModelAndView(OutcomeInfoData, this);
            textBoxHozOperation.Initialize();
            textBoxHozOperation.AdditionalTune();

            // Only editable operations get the organization combo schema and the checkbox handler.
            // Otherwise the handler is never attached, and checking the box would not change
            // ultraTabPageControl2.
            if (IsTypeOperation && !IsReadOnly) {
                // This combo has no ColumnName, so the control scan below gives it the ObjectCode
                // LINK_DEP_NASTR2.
                comboEditorOrganization.Schema = new ControlSchema2 {
                    ComboValues = OutcomeInfoData.ComboValues,
                    Title = comboEditorOrganization.Text,
                    TableOrder = "1",
                    TableName = "OPERATIONS",
                    KeyColumnName = "LINK_DEP_NASTR2",
                    Attributes = new SerializableDictionary<string, string>()
                };
                comboEditorOrganization.SetModelAndView(OutcomeInfoData, this);
                comboEditorOrganization.Initialize();
                comboEditorOrganization.AdditionalTune();

                ksCheckUseCB.SetModelAndView(OutcomeInfoData, this);
                ksCheckUseCB.Initialize();
                ksCheckUseCB.AdditionalTune();
                ksCheckUseCB.CheckedValueChanged += ksCheckUseCB_CheckedValueChanged;
            }

            #endregion

            #region Обработка Грида

            // Select schema kept in a field. Its dictionary object, fields and ParamValues are
            // empty strings; only Mode "0" and ParamNames "@cWhere" are fixed.
            m_schemaSelect = new ControlSchema2 {
                DictionaryCode = String.Empty,
                ControlDictionaryMethod = new Functions(
                    new FunctionsFunction(
                        "getDictSV",
                        new FunctionsFunctionParam("DictObject", String.Empty),
                        new FunctionsFunctionParam("DictFields", String.Empty),
                        new FunctionsFunctionParam("DocFields", String.Empty),
                        new FunctionsFunctionParam("Mode", 0.ToString(CultureInfo.InvariantCulture)),
                        new FunctionsFunctionParam("ParamNames", "@cWhere"),
                        new FunctionsFunctionParam("ParamValues", String.Empty)
                    )
                ),
                ControlLostFocusMethod = new Functions(new FunctionsFunction("Valid"))
            };

            // Edit schema kept in a field. It calls EditDocSVSmeta in "edit" mode with Dialog
            // "false". ObjCode and Link are left empty.
            m_schemaEdit = new ControlSchema2 {
                DictionaryCode = String.Empty,
                ControlDictionaryMethod = new Functions(
                    MacroUtils.PrepareFunction(
                        "EditDocSVSmeta",
                        new Dictionary<string, object> { { "ObjCode", String.Empty }, { "Link", String.Empty }, { "EditMode", "edit" }, { "Dialog", "false" } }
                    )
                ),
            };

            ToolbarLeft.ToolClick += toolbarLeft_ToolClick;
            ToolbarRight.ToolClick += toolbarRight_ToolClick;
            UltraGrid gridLeft = KSGridLeft.UltraGrid;
            // Without this, the grid's active row would follow the binding's currency manager
            // position; here the grid keeps its own active row.
            gridLeft.SyncWithCurrencyManager = false;

            KSGridLeft.ProfileKey = Identifier.ObjectCode + "_LEFT";
            KSGridLeft.HideExtendedCapability();

            GridUtils.SetAppearance(gridLeft, GridSettingsMask.None);
            // This limits the left grid to two band levels and turns on a filter row. Removing the
            // creation filter drops any custom element drawing that SetAppearance may have
            // installed.
            gridLeft.DisplayLayout.MaxBandDepth = 2;
            gridLeft.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
            gridLeft.DisplayLayout.Override.AllowColSizing = AllowColSizing.Free;
            gridLeft.CreationFilter = null;

            gridLeft.AfterRowActivate += grid_AfterRowActivate;
            gridLeft.InitializeRow += gridLeft_InitializeRow;

            UltraGrid gridRight = KSGridRight.UltraGrid;

            // The right grid uses a mini toolbar and has row filtering turned off.
            KSGridRight.UseMiniToolbar = true;

            GridUtils.SetAppearance(gridRight, GridSettingsMask.None);

            KSGridRight.ProfileKey = Identifier.ObjectCode + "_RIGHT";
            KSGridRight.HideExtendedCapability();

            gridRight.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;

            // The right grid's events all go to its own handlers: row setup, double click, key
            // press, edit enter/exit, cell changes, and cell and row activation.
            gridRight.InitializeRow += gridRight_InitializeRow;
            gridRight.DoubleClickCell += gridRight_DoubleClickCell;
            gridRight.KeyPress += gridRight_KeyPress;
            gridRight.AfterEnterEditMode += gridRight_AfterEnterEditMode;
            gridRight.AfterExitEditMode += gridRight_AfterExitEditMode;
            gridRight.CellChange += gridRight_CellChange;
            gridRight.AfterCellActivate += gridRight_AfterCellActivate;
            gridRight.AfterRowActivate += gridRight_AfterRowActivate;
            // With external sorting, a header click marks a single sort column but the grid does
            // not reorder rows itself.
            gridRight.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.ExternalSortSingle;

            #endregion

            // Bound after every schema above has been set.
            BindControls();

            linkLabelDT.LinkClicked += linkLabel_LinkClicked;
            linkLabelKT.LinkClicked += linkLabel_LinkClicked;
            linkLabelHozOperation.LinkClicked += linkLabel_LinkClicked;

            // Both tables must exist in Data. A missing name yields null from the table
            // collection, and the subscription would then throw.
            SubscribeToDataChanging(Data.Tables["PROVOD"]);
            SubscribeToDataChanging(Data.Tables["OPERATIONS"]);

            // Здесь должен находиться код, который ищет контрол по схеме (раньше поисеком по ColumnName занимался InfoDataHolder, сейчас делать это непосредственно во вьюхе, 
            // так как медель лучше ничего не должна знать о существовании каких либо контролов).
            m_controlCollection = new KSControlsCollection();
            // Recursive search for KS controls. Controls without a schema are skipped. ObjectCode
            // falls back to KeyColumnName when ColumnName is empty, so textBoxDT gets D_ACCT_CODE
            // and the organization combo gets LINK_DEP_NASTR2.
            foreach (IKSControl ctrl in ControlUtils.FindControls(this, c => (c is IKSControl), true, true)) {
                if (ctrl.Schema != null) {
                    // По документации ключи для контроллов не всегда тоже самое что ColumnName, поэтому код в том числе должен устанавливать ObjectCode
                    ctrl.Schema.ObjectCode = string.IsNullOrEmpty(ctrl.Schema.ColumnName) ? ctrl.Schema.KeyColumnName : ctrl.Schema.ColumnName;
                    // Every collected control accepts an empty value.
                    ctrl.AllowEmpty = true;
                    KSWinControlBuilder.AddControlToCollection(m_controlCollection, ctrl, OutcomeInfoData, this);
                }
            }

            // Если это операция, то скрыть кнопки с шаблонами операций
            if (IsTypeOperation) {
                // Tools are looked up by key. The left-toolbar template button and the SUM_KT and
                // SUM_DT buttons on the right are all hidden by one chained assignment.
                SharedProps spShablon = ToolbarLeft.Tools["SHABLON_DOCUMENTS_PROV"].SharedProps;
                ToolbarRight.Tools["SUM_KT"].SharedProps.Visible =
                    ToolbarRight.Tools["SUM_DT"].SharedProps.Visible =
                    spShablon.Visible = false;
            }

            // The OK and Cancel buttons are wired only when the view is opened for selection.
            if (IsSelect) {
                ubOK.Click += ubOK_Click;
                ubCancel.Click += ubCancel_Click;
            }
        }

        /// <summary>
        /// The DialogResult is set before CloseParent fires, so a listener closing the parent can
        /// already read it. CloseParent is raised with null arguments.
        /// </summary>
        private void ubOK_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.OK;

            ViewEventUtils.Fire<ISmetaOperationView, EventArgs>(CloseParent, this, null);
        }

        /// <summary>
        /// Same order as OK, with Cancel as the result.
        /// </summary>
        private void ubCancel_Click(object sender, EventArgs e) {
            DialogResult = DialogResult.Cancel;

            ViewEventUtils.Fire<ISmetaOperationView, EventArgs>(CloseParent, this, null);
        }

        void textBoxSumma_MouseDown(object sender, MouseEventArgs e) {
            if (e.Button == MouseButtons.Left && m_needToSelectAll) {
                ((KSNumericEditor2)sender).SelectAll();
                m_needToSelectAll = false;
            }
        }

        /// <summary>
        /// This flag is consumed by the next left-button MouseDown on any of the three editors.
        /// </summary>
        void textBoxSumma_GotFocus(object sender, EventArgs e) {
            m_needToSelectAll = true;
        }

        private void ksCheckUseCB_CheckedValueChanged(object sender, EventArgs e) {
            // The tab page is disabled while the box is checked and enabled again when it is
            // unchecked.
            ultraTabPageControl2.Enabled = !((KSCheckEditor2)sender).Checked;
        }

        /// <summary>
        /// Deleted rows go to the same handler as changed rows. Each call adds the handlers again,
        /// so subscribing a table twice makes every event arrive twice.
        /// </summary>
        public void SubscribeToDataChanging(DataTable table) {
            table.RowChanged += table_RowChanged;
            table.RowDeleted += table_RowChanged;
            table.ColumnChanged += table_ColumnChanged;
        }

        /// <summary>
        /// Removes exactly the three handlers that SubscribeToDataChanging adds, one subscription
        /// per call.
        /// </summary>
        public void UnsubscribeFromDataChanging(DataTable table) {
            table.RowChanged -= table_RowChanged;
            table.RowDeleted -= table_RowChanged;
            table.ColumnChanged -= table_ColumnChanged;
        }
    }
}
