/*
 * A Windows Forms view for editing operations and their postings. The left grid lists operations,
 * with postings as child rows, and the right panel holds the posting's debit and credit fields,
 * dates, amounts and the settings grids. The toolbar for each split panel is built lazily the
 * first time its property is read. Which tools it gets depends on the outcome identifier (template
 * mode, the SaveProv flag) and on whether the view is read-only. A presenter handles the events
 * the view raises and calls back into methods such as SetActiveRow and ShowAccountSettings, which
 * move the left grid's active row and refresh the right part.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Documents.Excel;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolTip;
using Allabex.Core.Data;
using Allabex.Core.DomainModels;
using Allabex.Core.DomainModels.Dictionary;
using Allabex.Core.DomainObjects;
using Allabex.Core.DomainObjects.Enums;
using Allabex.Core.DomainObjects.OutcomeIdentifiers;
using Allabex.Core.View.Utils;
using Allabex.Core.Views;
using Allabex.Core.Views.Controls;
using Allabex.Core.Views.Events;
using Allabex.Core.Views.UI;
using Allabex.Core.Views.UI.Abstract;
using Allabex.Core.Views.ViewStates;
using Allabex.Core.WinViews.Controls;
using Allabex.Core.WinViews.KSControls;
using Allabex.Core.WinViews.UI;
using Allabex.Core.WinViews.Utils;
using Allabex.Core.WinViews.Views.ToolbarTools;
using Allabex.Smeta.DomainControllers.Admin;
using Allabex.Smeta.DomainModels.Documents;
using Allabex.Smeta.DomainModels.Documents.Virtual;
using Allabex.Smeta.DomainModels.Nastr;
using Allabex.Smeta.DomainObjects.OutcomeIdentifiers;
using Allabex.Smeta.Utils;
using Allabex.Smeta.Views.UI;
using Allabex.Smeta.Views.UI.Abstract;
using Allabex.Smeta.WinViews.Forms;
using Allabex.Smeta.WinViews.NewDocumentServices;
using Allabex.Smeta.WinViews.Utils;
using Allabex.Utilities.Serialization;
using Allabex.WCF.Common;

namespace Allabex.Smeta.WinViews.UI
{
    public partial class SmetaOperationViewUI : BaseDocumentEditView, ISelectedView, ISmetaOperationView
    {
        #region Поля

        private ControlSchema2 m_schemaSelect;
        private ControlSchema2 m_schemaEdit;
        private Point m_locationFormSearch;

        private FormGridSearch m_searchForm;
        /// <summary>
        /// IsSelect tests this state's type: a MacrosViewState puts the whole view into read-only
        /// selection mode.
        /// </summary>
        private IViewState m_viewState;

        private DictionaryArguments m_dictionaryArguments;

        /// <summary>
        /// GetControlByCode searches these controls by schema code, and PrimaryControl validates
        /// them.
        /// </summary>
        private KSControlsCollection m_controlCollection;
        
        private int m_linkOperation = 0;
        private bool m_docIncConfigured = false;
        private bool m_depGridConfigured = false;
        private Point m_labelLocation;
        private Point m_dateLocation;
        private DataSet m_dataDocInc;
        private DataSet m_dataDepInc;
        private string m_tableName;
        private bool m_shown = false;
        /// <summary>
        /// PrimaryControl fills these two fields, only in template mode and only when validation
        /// passes; both stay 0 when their source text does not parse as an integer.
        /// </summary>
        private int m_linkOperationToActivate = 0;
        private int m_linkDepToActivate = 0;
        /// <summary>
        /// GetDateRow stores the date text here as given, without parsing it.
        /// </summary>
        private string m_dateDoc;
        private DataTable m_copyTable;

        private const string NEW_OPERATION = "Новая операция";
        private const string NEW_PROVOD = "Новая проводка";

        /// <summary>
        /// Both managers stay null until their property is first read; after that the cached
        /// instance is reused, so its tool set is fixed at creation.
        /// </summary>
        private UltraToolbarsManager m_toolbarLeft;
        private UltraToolbarsManager m_toolbarRight;
        private bool m_disabledOperation;
        private bool m_accessEditRow;
        private bool m_needToSelectAll;

        private IContainer components;
        public KSLabel2 labelJournal;
        public SplitContainer SplitContainer;
        public KSGrid2 KSGridLeft;
        public KSGrid2 ksGridNastrDoc;
        public KSPanel ksPanel2;
        public KSTextBox2 textBoxOperation;
        private KSLabel2 ksLabel22;
        public KSPanel ksPanel1;
        public KSTextBox2 textBoxNote;
        private KSLabel2 ksLabel21;
        public KSTextBox2 textBoxKT;
        public KSTextBox2 textBoxDT;
        public KSTextBox2 textBoxHozOperation;
        public UltraFormattedLinkLabel linkLabelKT;
        public UltraFormattedLinkLabel linkLabelDT;
        public UltraFormattedLinkLabel linkLabelHozOperation;
        public UltraToolTipManager ultraToolTipManager;
        public KSPanel panelSelectable;
        private UltraButton ubCancel;
        private UltraButton ubOK;
        public KSPanel ksPanelOrganization;
        private KSLabel2 ksLabel27;
        private KSComboEditor2 comboEditorOrganization;
        private UltraTabControl ksTabNastr;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ultraTabPageControl1;
        private UltraTabPageControl ultraTabPageControl2;
        public KSGrid2 ksGridDep;
        private KSCheckEditor2 ksCheckUseCB;
        private KSPanel ksPanel3;
        public KSGrid2 KSGridRight;
        public KSPanel ksPanelSumma;
        public KSNumericEditor2 textBoxSumma;
        public KSPanel ksPanelDateDt;
        private KSDateTimeEditor2 dateDt;
        private KSLabel2 ksLabel24;
        private KSDateTimeEditor2 dateKt;
        private KSLabel2 ksLabel26;
        public KSPanel ksPanelCount;
        public KSNumericEditor2 textBoxPrice;
        public KSNumericEditor2 textBoxCount;
        private KSLabel2 labelCount;
        private KSLabel2 ksLabel25;
        private KSLabel2 ksLabel23;
        private KSLabel2 ksLabel28;

        #endregion

        public SmetaOperationViewUI()
        {
            InitializeComponent();
        }

        #region Свойства

        /// <summary>
        /// Template mode is selected by an exact, case-sensitive match of the identifier's object
        /// code. It adds the refresh tool, keeps the SUM tools out of HideProvodTools, and lets
        /// PrimaryControl remember the active operation.
        /// </summary>
        private bool IsTypeOperation
        {
            get { return Identifier.ObjectCode == "SHABLON_DOCUMENTS_PROV"; }
        }

        /// <summary>
        /// The cast requires the model's outcome to be a RelationalOutcome; any other outcome type
        /// throws InvalidCastException.
        /// </summary>
        private DataSet Data
        {
            get { return ((RelationalOutcome)Model.Outcome).Data; }
        }

        private SmetaOperationModel OutcomeInfoData
        {
            get { return (SmetaOperationModel)Model; }
        }

        private SmetaOperationIdentifier Identifier
        {
            get { return (SmetaOperationIdentifier)Model.OutcomeIdentifier; }
        }

        /// <summary>
        /// This is read when the left toolbar is first built, so a later change of read-only state
        /// does not add or remove the checked-grid tools.
        /// </summary>
        private bool IsReadOnly
        {
            get { return IsSelect || OutcomeInfoData.IsReadOnly; }
        }

        private bool IsSelect
        {
            get { return m_viewState is MacrosViewState; }
        }

        /// <summary>
        /// Reading this creates the right toolbar if it does not exist yet, because the getter goes
        /// through ToolbarRight.
        /// </summary>
        public bool IsManualControl
        {
            get { return ((StateButtonTool)ToolbarRight.Tools["MANUAL_CONTROL"]).Checked; }
        }

        /// <summary>
        /// DepLinkNastr takes priority whenever it is nonzero. For example, DepLinkNastr 5 with
        /// DepLink 12 gives 5, while DepLinkNastr 0 with DepLink 12 gives 12.
        /// </summary>
        private int DepLink
        {
            get
            {
                if (Identifier.DepLinkNastr != 0)
                {
                    return Identifier.DepLinkNastr;
                }
                return Identifier.DepLink;
            }
        }
        #endregion

        #region События

        public event ViewEventHandler<ISmetaOperationView, LoadAnalyticsEventArgs> LoadAnalytics;
        public event ViewEventHandler<ISmetaOperationView, EventArgs> SummaChanged; 

        public event ViewEventHandler<ISmetaOperationView, EventArgs> TypeOperationSelectedEH;

        public event ViewEventHandler<ISmetaOperationView, EventArgs> DocumentChanged;

        public event ViewEventHandler<ISmetaOperationView, EventArgs> CloseParent;

        public event ViewEventHandler<ISmetaOperationView, ExecuteMacroEventArgs> ExecuteMacro;

        public event ViewEventHandler<ISmetaOperationView, LoadAnalyticsEventArgs> LoadDocInclude; 

        public event ViewEventHandler<ISmetaOperationView, SearchAccountEventArgs> SearchAccount;

        public event ViewEventHandler<ISmetaOperationView, SearchAccountEventArgs> SearchSgu;

        public event ViewEventHandler<ISmetaOperationView, EventArgs> SaveDocument;

        public event ViewEventHandler<ISmetaOperationView, EventArgs> GetDate; 

        public event ViewEventHandler<ISmetaOperationView, EventArgs> SaveProvod;
        #endregion

        #region ISelectedView

        public void Init()
        {
            // Configuring the toolbars triggers their lazy getters, which read Identifier, so
            // Model must be assigned before Init is called.
            ToolbarUtils.Configure(ToolbarLeft, "Операции и проводки", false);
            ToolbarUtils.Configure(ToolbarRight, "Операции и проводки", false);

            KSGridLeft.AdditionalTune();
            KSGridRight.AdditionalTune();
            ksGridNastrDoc.AdditionalTune();
            ksGridDep.AdditionalTune();
            textBoxSumma.AdditionalTune();
            textBoxNote.AdditionalTune();
            textBoxOperation.AdditionalTune();
            textBoxNote.AdditionalTune();
            
            textBoxPrice.AdditionalTune();
            textBoxCount.AdditionalTune();

            dateDt.AdditionalTune();
            dateKt.AdditionalTune();

            // The debit and credit text boxes get separate background colours so the two sides can
            // be told apart.
            textBoxDT.Appearance.BackColor = ColorDt;
            textBoxKT.Appearance.BackColor = ColorKt;
            linkLabelHozOperation.Appearance.BorderAlpha = linkLabelDT.Appearance.BorderAlpha = linkLabelKT.Appearance.BorderAlpha = Alpha.Transparent;
            // Only link labels placed directly in ksPanel1 get a tooltip; each tooltip's text is
            // built from that label's current Value.
            foreach (UltraFormattedLinkLabel label in ksPanel1.Controls.OfType<UltraFormattedLinkLabel>())
            {
                ultraToolTipManager.SetUltraToolTip(label, new UltraToolTipInfo(
                    String.Format("Просмотр/редактирование <<{0}>>", label.Value),
                    ToolTipImage.Info, null, DefaultableBoolean.True));
            }

            SplitContainerUtils.Configure(SplitContainer);
        }

        public UltraToolbarsManager ToolbarLeft
        {
            get
            {
                if (m_toolbarLeft == null)
                {
                    var kSToolbarsManager = ToolbarUtils.CreateToolbarsManager(SplitContainer.Panel1);

                    ToolbarUtils.SetShortcut(ToolbarUtils.CreateButtonTool(kSToolbarsManager,
                        "NEW", "Создать операцию...", "new"), Shortcut.CtrlN);
                    // The refresh tool exists only in template mode.
                    if (IsTypeOperation)
                    {
                        ToolbarUtils.CreateRefreshTool(kSToolbarsManager);
                    }
                    ToolbarUtils.CreateButtonTool(kSToolbarsManager,
                      "SHABLON_DOCUMENTS_PROV", "Типовая операция", "dict");
                    // The save button is added only when the identifier's SaveProv flag is set at
                    // creation time.
                    if (Identifier.SaveProv)
                    {
                        ToolbarUtils.CreateButtonTool(kSToolbarsManager,
                            "SAVE", "Сохранить...", "save");
                    }
                    ToolbarUtils.CreateDeleteEntityTool(kSToolbarsManager);
                    ToolbarUtils.CreateCopyEntityTool(kSToolbarsManager, objectName: "операцию");
                    // The checked-grid tools are omitted when the view is read-only at the moment
                    // the toolbar is first built.
                    if (!IsReadOnly)
                    {
                        ToolbarUtils2.CreateGridCheckedTools(kSToolbarsManager);
                    }
                    ToolbarUtils.SetShortcut(
                        ToolbarUtils.CreateButtonTool(kSToolbarsManager,
                        "FIND", "Найти", "search", visible: true, sharedTool: true), Shortcut.CtrlF);
                    ToolbarUtils2.CreateCollapseTools(kSToolbarsManager);

                    m_toolbarLeft = kSToolbarsManager;
                }
                return m_toolbarLeft;
            }
        }

        public void HideProvodTools(bool hide)
        {
            ToolbarUtils2.HideTools(ToolbarRight, hide,
                "COPY", "DELETE", "MANUAL_CONTROL", 
                "SELECT_DICT_HO", "OPEN_ANALYTIC");
            // In template mode the debit and credit balance popups are left untouched, so they
            // keep whatever visibility they already have.
            if (!IsTypeOperation)
            {
                ToolbarUtils2.HideTools(ToolbarRight, hide, 
                    "SUM_DT", "SUM_KT");
            }
            
        }

        public UltraToolbarsManager ToolbarRight
        {
            get
            {
                if (m_toolbarRight == null)
                {
                    var kSToolbarsManager = ToolbarUtils.CreateToolbarsManager(SplitContainer.Panel2);

                    ToolbarUtils.SetShortcut(ToolbarUtils.CreateButtonTool(kSToolbarsManager,
                        "NEW", "Создать проводку...", "new"), Shortcut.CtrlN);
                    ToolbarUtils.CreateDeleteEntityTool(kSToolbarsManager, objectName: "проводку");
                    ToolbarUtils.CreateCopyEntityTool(kSToolbarsManager, objectName: "проводку");

                    // These two buttons are created hidden and then added as items of the SUM_DT
                    // popup below; the same pattern is used for the SUM_KT pair.
                    ToolbarUtils.CreateButtonTool(kSToolbarsManager, "SUM_DT_ALL", "Все остатки", null, visible: false);
                    ToolbarUtils.CreateButtonTool(kSToolbarsManager, "SUM_DT_AN", "По аналитике", null, visible: false);
                    
                    ToolbarUtils.AddTools(ToolbarUtils.SetImageAndText(ToolbarUtils.SetToolTipText(
                        ToolbarUtils.CreatePopupTool(kSToolbarsManager,
                                                     "SUM_DT", "ДТ", "sigma", canShowInCustomizer: true), "Остатки по дебету")),
                                    "SUM_DT_ALL", "SUM_DT_AN");

                    ToolbarUtils.CreateButtonTool(kSToolbarsManager, "SUM_KT_ALL", "Все остатки", null, visible: false);
                    ToolbarUtils.CreateButtonTool(kSToolbarsManager, "SUM_KT_AN", "По аналитике", null, visible: false);

                    ToolbarUtils.AddTools(ToolbarUtils.SetImageAndText(ToolbarUtils.SetToolTipText(
                        ToolbarUtils.CreatePopupTool(kSToolbarsManager,
                                                     "SUM_KT", "КТ", "sigma", canShowInCustomizer: true), "Остатки по кредиту")),
                                    "SUM_KT_ALL", "SUM_KT_AN");

                    // IsManualControl reads this state button's Checked value; a separator is
                    // placed before it.
                    ToolbarUtils.SetImage(
                        ToolbarUtils.SetSeparator(
                        ToolbarUtils.CreateStateButtonTool(kSToolbarsManager, "MANUAL_CONTROL", "Ручной контроль аналитических признаков"),
                            0), "hand");

                    // SetActiveRow updates this button through SetOpenAnalyticButton after every
                    // programmatic row change.
                    ToolbarUtils.CreateButtonTool(kSToolbarsManager, "OPEN_ANALYTIC", "Просмотр записи", "cards", sharedTool: true);
                    m_toolbarRight = kSToolbarsManager;
                }
                return m_toolbarRight;
            }
        }

        public override UltraToolTipManager UltraToolTipManager
        {
            get { return ultraToolTipManager; }
        }

        public Object GetActiveRow()
        {
            // The row-activation handler is detached before the row is returned, so the caller can
            // move rows without it firing; SetActiveRow attaches it again when it finishes.
            KSGridLeft.UltraGrid.AfterRowActivate -= grid_AfterRowActivate;
            return KSGridLeft.UltraGrid.ActiveRow;
        }

        public void GetDateRow(string date)
        {
            m_dateDoc = date;
        }

        public Boolean MoveNextControl2()
        {
            // The dictionary check runs before edit mode is left, so it sees the active cell as it
            // was while being edited. The method returns true only when the grid requests a
            // dictionary call and that cell allows dictionary selection.
            var needActivateDictionary = KSGridRight.NeedDictionaryCall &&
                                         IsAllowDictionSelect(KSGridRight.UltraGrid.ActiveCell);
            if (KSGridRight.UltraGrid.ActiveCell != null && KSGridRight.UltraGrid.ActiveCell.IsInEditMode)
            {
                KSGridRight.UltraGrid.PerformAction(UltraGridAction.ExitEditMode);
            }
            return needActivateDictionary;
        }

        public void SetActiveRow(object row, int linkOperation, bool showRightPart, bool expandChild)
        {
            var ultraGrid = KSGridLeft.UltraGrid;
            // The handler is detached here and re-added at the end, so programmatic activation
            // does not run it, and the subscription count stays at one even if it was already
            // detached.
            ultraGrid.AfterRowActivate -= grid_AfterRowActivate;
            if (linkOperation != 0)
            {
                // A nonzero link overrides the row argument with the first top-level row whose
                // LINK matches. Equals compares the boxed cell value with an int, so the cell must
                // hold an Int32; when nothing matches, row becomes null and no row is activated.
                row = ultraGrid.Rows.FirstOrDefault(r => r.GetCellValue("LINK").Equals(linkOperation));
            }
            var gridRow = row as UltraGridRow;
            // If row is not an UltraGridRow, no row is activated, but the handler is still
            // reattached and the analytic button is still updated.
            if (gridRow != null)
            {
                ultraGrid.ActiveRow = gridRow;
                // With expandChild set, every descendant is expanded, and activation moves to the
                // first row of the first child band when that band has rows.
                if (expandChild)
                {
                    gridRow.ExpandAll();
                    if (gridRow.ChildBands != null && gridRow.ChildBands.Count > 0 && gridRow.ChildBands[0].Rows.Count > 0)
                    {
                        ultraGrid.ActiveRow = gridRow.ChildBands[0].Rows[0];
                    }
                }
                if (showRightPart)
                {
                    // The right part is shown for the final active row, which may be the child row
                    // chosen above rather than the operation row itself.
                    ShowRightPart(ultraGrid.ActiveRow);
                }

            }
            ultraGrid.AfterRowActivate += grid_AfterRowActivate;
            SetOpenAnalyticButton(KSGridRight.UltraGrid);
        }

        public override object GetControlByCode(string objectCode)
        {
            // The code match ignores case under the invariant culture; the first matching control
            // wins, and null is returned when none matches.
            return m_controlCollection.Values
                .OfType<IKSControl>()
                .FirstOrDefault(control => control.Schema.ObjectCode.Equals(objectCode, StringComparison.InvariantCultureIgnoreCase));
        }

        public override bool PrimaryControl(out string htmlMessage)
        {
            var result = InvalidControl(out htmlMessage, m_controlCollection);
            if (!result)
            {
                //запоминаем, чтобы активировать позиции, которые будут созданы
                var activeRow = KSGridLeft.UltraGrid.ActiveRow;
                // Returning false here gives the same value as result, so this early exit only
                // skips the remembering. Only a top-level data row (band 0) that has a backing
                // DataRow is remembered, and only in template mode.
                if (!IsTypeOperation || activeRow == null || !activeRow.IsDataRow || activeRow.Band.Index != 0 ||
                    GridUtils.GetDataRow(activeRow) == null) return false;
                Int32.TryParse(GridUtils.GetDataRow(activeRow)["LINK"].ToString(), out m_linkOperationToActivate);
                // A null organisation value converts to an empty string, which TryParse rejects,
                // leaving the field at 0.
                Int32.TryParse(Convert.ToString(comboEditorOrganization.Value), out m_linkDepToActivate);
            }
            return result;
        }

        public void ShowAccountSettings(bool setActiveRow, bool updateDepLinks)
        {
            // Band 1 is the postings band under each operation row; it must exist, or this indexer
            // throws.
            KSGridLeft.UltraGrid.DisplayLayout.Bands[1].AutoSizeColumnsByTextLength(false, true);
            if (setActiveRow)
            {
                ExpandFirstProvod();
            }
            ShowRightPart(KSGridLeft.UltraGrid.ActiveRow);
            if (updateDepLinks)
            {
                // Index 5 of the first dictionary method item holds a comma-separated list whose
                // last element is replaced with DepLink. For example, "3,7,15" with DepLink 20
                // gives lastParam "15", and replacing ",15" yields "3,7,20". Without a comma the
                // string stays unchanged, and every occurrence of the pattern is replaced, so
                // "3,15,15" becomes "3,20,20".
                var paramString = textBoxDT.Schema.ControlDictionaryMethod.Items[0].Param[5].Value;
                string lastParam = paramString.Split(',').Last();
                textBoxDT.Schema.ControlDictionaryMethod.Items[0].Param[5].Value = paramString.Replace("," + lastParam, "," + DepLink);
                paramString = textBoxKT.Schema.ControlDictionaryMethod.Items[0].Param[5].Value;
                // The KT parameter is rewritten using the last element taken from the DT string,
                // so it changes only where it contains that same ",value" text.
                textBoxKT.Schema.ControlDictionaryMethod.Items[0].Param[5].Value = paramString.Replace("," + lastParam, "," + DepLink);
            }
        }

        #endregion
    }
}
