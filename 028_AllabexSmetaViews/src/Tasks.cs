/*
 * Gathers the string keys that name tasks for the Smeta views as public constants on a class that
 * extends the budget-level Tasks class, so the inherited keys and these are reached through one
 * type name. Each key is a compile-time constant whose text is copied into every assembly that
 * uses it, so editing a value takes effect there only after those assemblies are rebuilt. Two
 * constants with the same text cannot be told apart once compiled. Many texts here begin with
 * another key's text, so a starts-with test on one key can also match its longer neighbours.
 */
namespace Allabex.Smeta.Views
{
    using Budget.DomainModels;

    /// <summary>
    /// The base is written with its namespace because inside Allabex.Smeta.Views the bare name
    /// Tasks resolves to this class itself, which would make it its own base. Inherited constants
    /// stay reachable through this class name, and a constant declared here with the same name as a
    /// base constant would hide it.
    /// </summary>
    public class Tasks : Budget.DomainModels.Tasks
    {
        /// <summary>
        /// Keyed by the text Smeta.Document.Info, which is not spelled from the constant's name, so
        /// anything matching on text must use that value.
        /// </summary>
        public const string SMETA_DOCUMENT_STATUSES = "Smeta.Document.Info";

        public const string SMETA_SET_FIELDS_TO_EMPTY = "Smeta.Document.SetFieldsToEmpty";

        public const string SMETA_DOCUMENT_CONFIRM_CHANGE = "Smeta.Document.ConfirmChange";

        public const string SMETA_DOCUMENT_HIDE_OPERATIONS = "Smeta.Document.HideOperations";

        public const string SMETA_DOCUMENT_ACTIVATE_CELL = "Smeta.Document.ActivateCell";

        /// <summary>
        /// This key and the next sit under Smeta.Document., while the two keys after them have bare
        /// texts, so a test for that prefix finds only the first two of the four Excel import keys.
        /// </summary>
        public const string SMETA_DOCUMENT_EXCEL_IMPORT = "Smeta.Document.ExcelImport";

        public const string SMETA_DOCUMENT_EXCEL_IMPORT_PARUS = "Smeta.Document.ExcelParusImport";

        public const string SMETA_DOC_EXCEL_IMPORT_ROD_PLATA = "ExcelRodPlataImport";

        public const string SMETA_DOC_EXCEL_IMPORT_ARENDA = "ExcelArendaImport";

        /// <summary>
        /// This key and the four after it all begin with Smeta.Document.Import and differ only
        /// after it, and ImportXmlProv is itself the start of the next key's text, so only an exact
        /// comparison keeps those two apart.
        /// </summary>
        public const string SMETA_DOCUMENT_PROV_IMPORT = "Smeta.Document.ImportXmlProv";

        public const string SMETA_DOCUMENT_PROV_IMPORT_1C = "Smeta.Document.ImportXmlProv1С";

        public const string SMETA_DOCUMENT_PROV_IMPORT_KAMIN = "Smeta.Document.ImportProvKamin";

        public const string SMETA_DOCUMENT_PROV_IMPORT_XML_PARUS = "Smeta.Document.ImportXmlProvXmlParus";

        public const string SMETA_DOCUMENT_IMPORT_ENTRY_SBER = "Smeta.Document.ImportEntryFromSber";

        /// <summary>
        /// Dict keys use Smeta.Dict., while the Dictionary keys further down use Smeta.Dictionary.;
        /// the character after Dict differs, so a test for Smeta.Dict. does not match the
        /// Dictionary keys.
        /// </summary>
        public const string SMETA_DICT_READ_ONLY = "Smeta.Dict.ReadOnly";

        /// <summary>
        /// This text lies under Smeta.Relation, apart from DOCUMENT_RELATION_SMETA, whose text is
        /// Smeta.Document.Relation; the two are separate keys.
        /// </summary>
        public const string SMETA_DOCUMENT_RELATION_LIST = "Smeta.Relation.List";

        public const string SMETA_REFRESH_DOCUMENT_SETTINGS = "Smeta.Document.RefreshSettings";

        /// <summary>
        /// Separate keys with texts SetGridMaxValue and ControlGridMaxValue, both under
        /// Smeta.Document.; neither text begins with the other.
        /// </summary>
        public const string SMETA_DOCUMENT_GRID_MAX_VALUE = "Smeta.Document.SetGridMaxValue";

        public const string SMETA_DOCUMENT_GRID_MAX_VALUE_CONTROL = "Smeta.Document.ControlGridMaxValue";

        /// <summary>
        /// DelProv is a different key from Prov and Unprov declared further down, and none of the
        /// three texts begins with another's after the shared prefix.
        /// </summary>
        public const string SMETA_DOCUMENT_DEL_PROV = "Smeta.Document.DelProv";

        /// <summary>
        /// Template keys use Smeta.DocumentTemplate., which does not start with Smeta.Document.
        /// because a T follows Document where the other keys have a dot.
        /// </summary>
        public const string DOCUMENT_TEMPLATE_LIST = "Smeta.DocumentTemplate.List";

        public const string DOCUMENT_TEMPLATE_LIST_BY_DOCUMENT = "Smeta.DocumentTemplate.ListByDocument";

        public const string DOCUMENT_TEMPLATE_EDIT = "Smeta.DocumentTemplate.Edit";

        public const string DOCUMENT_TEMPLATE_CREATE = "Smeta.DocumentTemplate.Create";

        /// <summary>
        /// Although it is named as a template key, its text lies under Smeta.Document., as does
        /// DOCUMENT_TEMPLATE_CREATE_GET_DICT_COMPLETED, so a test for Smeta.DocumentTemplate.
        /// misses both.
        /// </summary>
        public const string DOCUMENT_TEMPLATE_GET_DICT_COMPLETED = "Smeta.Document.OnDocumentTemplateGetDictCompleted";

        public const string DOCUMENT_TEMPLATE_COPY = "Smeta.DocumentTemplate.Copy";

        /// <summary>
        /// CreateByTemplate here and CreateByDocTemplate further down both begin with the full text
        /// of the Create key, so a starts-with test on Create would also match them; only exact
        /// comparison separates the three.
        /// </summary>
        public const string DOCUMENT_TEMPLATE_CREATE_BY_TEMPLATE = "Smeta.DocumentTemplate.CreateByTemplate";

        public const string DOCUMENT_TEMPLATE_RENAME = "Smeta.DocumentTemplate.Rename";

        /// <summary>
        /// SaveToCache and SaveAsTemplate both begin with the text of the Save key below, so only
        /// an exact comparison keeps the three apart.
        /// </summary>
        public const string DOCUMENT_TEMPLATE_SAVE_TO_CACHE = "Smeta.DocumentTemplate.SaveToCache";

        public const string DOCUMENT_TEMPLATE_SAVE = "Smeta.DocumentTemplate.Save";

        public const string DOCUMENT_TEMPLATE_SAVE_AS_TEMPLATE = "Smeta.DocumentTemplate.SaveAsTemplate";

        public const string DOCUMENT_TEMPLATE_CREATE_BY_DOC_TEMPLATE = "Smeta.DocumentTemplate.CreateByDocTemplate";

        public const string DOCUMENT_TEMPLATE_CREATE_GET_DICT_COMPLETED = "Smeta.Document.OnDocumentTemplateCreateGetDictCompleted";

        public const string EDIT_STAT_REPORTS = "EDIT_STAT_REPORTS";

        public const string KBK_KAU_FS_SELECT = "KbkKauFoSelect";

        public const string DICT_REFRESH_WITH_PARAMS = "Smeta.Dict.RefreshWithParams";

        /// <summary>
        /// SmetaDocListWithParams is a separate key from OPEN_SMETA_DOC_LIST_WITH_PARAMS; that
        /// one's text adds Open in front, so it does not begin with this one.
        /// </summary>
        public const string SMETA_DOC_LIST_WITH_PARAMS = "SmetaDocListWithParams";

        public const string OPEN_JOURNAL_PROV = "OpenJournalProv";

        public const string DOCUMENT_GENERATE_BIT_MASK = "Smeta.Document.GenerateBitMask";

        /// <summary>
        /// The text ends in DeleteSub, not in a form of the constant's name, so searches for the
        /// text must use DeleteSub.
        /// </summary>
        public const string DOCUMENT_EDIT_DELETE = "Smeta.Document.DeleteSub";

        /// <summary>
        /// DisableOptionSetItems and the next key's DisableSingleOptionSetItem are separate texts;
        /// the plural is not a prefix of the single one.
        /// </summary>
        public const string DOCUMENT_DISABLE_OPTION_SET_ITEMS = "Smeta.Document.DisableOptionSetItems";

        public const string DOCUMENT_DISABLE_OPTION_SET_ITEM = "Smeta.Document.DisableSingleOptionSetItem";

        public const string DICTIONATY_GLOBAL_DICT_IMPORT = "Smeta.Dictionary.GlobalDictImport";

        public const string DOCUMENT_SET_MASK_INPUT = "Smeta.Document.SetMaskInput";

        public const string CHANGE_GRID_ROW_INPUT_MASK = "ChangeGridRowInputMask";

        public const string DOCUMENT_RELATION_SMETA = "Smeta.Document.Relation";

        /// <summary>
        /// Smeta.Builder is the start of SMETA_BUILDER_TICKET's text Smeta.BuilderByTicket, so a
        /// starts-with test on this key matches both.
        /// </summary>
        public const string SMETA_BUILDER = "Smeta.Builder";

        public const string SMETA_BUILDER_TICKET = "Smeta.BuilderByTicket";

        public const string DICTIONARY_MERGE_RECORD = "Smeta.Dictionary.MergeRecords";

        public const string DICTIONARY_EDIT_MERGE_RECORD = "Smeta.Dictionary.Edit.MergeRecords";

        public const string DOCUMENT_MAXFIELDLENGTH = "Smeta.Document.MaxFieldLength";

        public const string DICTIONARY_SHOW_DISABLED = "Smeta.Dictionary.ShowDisabled";

        public const string DICTIONARY_SHOW_CUR_DEP = "Smeta.Dictionary.ShowCurDep";

        /// <summary>
        /// The only text here under Allabex.Budget.Plugins; it shares no prefix with the Smeta
        /// keys.
        /// </summary>
        public const string DOCUMENT_EXPORT_ALIAS = "Allabex.Budget.Plugins.ExportPlugin";

        public const string ORGANIZATION_ACCESS = "Smeta.Organization.Access";

        public const string BUDGET_HIERARCHY_HISTORY = "BudgetHierarchyHistory";

        public const string GET_FULL_ADDRESS = "GetFullAddress";

        /// <summary>
        /// Edit, CachedEdit and StatFormEdit further down are three separate keys under
        /// Smeta.Document.; none of their texts begins with another's.
        /// </summary>
        public const string SMETA_DOCUMENT_EDIT = "Smeta.Document.Edit";

        public const string SMETA_DOCUMENT_ACTIVATE_PROVOD = "Smeta.Document.ActivateProvod";

        public const string SMETA_DOCUMENT_OPERATIONS = "Smeta.Document.Operations";

        public const string SMETA_DOCUMENT_COPY = "Smeta.Document.Copy";

        public const string SMETA_DOCUMENT_CHANGE_DATE = "Smeta.Document.ChangeDate";

        public const string SMETA_DOCUMENT_CHANGE_PERIOD = "Smeta.Document.ChangePeriod";

        /// <summary>
        /// ChangePeriod2 begins with the whole text of the ChangePeriod key above it, so only an
        /// exact comparison keeps the two keys apart.
        /// </summary>
        public const string SMETA_DOCUMENT_CHANGE_PERIOD2 = "Smeta.Document.ChangePeriod2";

        public const string SMETA_DOCUMENT_PROV = "Smeta.Document.Prov";

        public const string SMETA_DOCUMENT_UNPROV = "Smeta.Document.Unprov";

        /// <summary>
        /// Holds the same text as DOC_LIST_CONTROLS further down, so the two constants name one
        /// key; editing either value alone would split it in two.
        /// </summary>
        public const string SMETA_DOCUMENT_LIST_CONTROLS = "DocListControls";

        public const string SMETA_DOCUMENT_LIST = "Smeta.Document.List";

        public const string TYPE_OPEREDIT = "TypeOperEdit";

        public const string TYPE_OPERPRINT = "TypeOperPrint";

        public const string TYPE_OPER_SELECT = "TypeOperSelect";

        public const string REST_SELECT = "Smeta.RestSelect";

        public const string SMETA_DOCUMENT_NEW = "Smeta.Document.New";

        public const string SMETA_DICT_NEW = "Smeta.Dict.New";

        public const string SMETA_DOCUMENT_CLOSE = "Smeta.Document.Close";

        public const string SMETA_NASTR = "Smeta.Document.Nastr";

        public const string SMETA_NASTR_NAVIGATOR = "Smeta.Document.NastrNavigator";

        public const string AUTO_COPY_BUH_FACT = "AutoCopyBuhFact";

        public const string GETNEWCODE = "GetNewCode";

        public const string CHANGEDATES = "ChangeDates";

        public const string DOCUMENT_SAVE_WITH_CHECK = "Smeta.Document.SaveWithCheck";

        public const string TREE_LIST = "TreeList";

        public const string COMPOSITE_DICTIONARY = "CompositeDictionary";

        public const string REL_DICT_SMETA = "GetRelDictSmeta";

        public const string COMPOSITE_DICTIONARY_SELECT = "CompositeDictionarySelect";

        public const string TREE_SELECT = "TreeSelect";

        public const string SMETA_IMPORT = "SmetaImport";

        public const string ADD_ROW_WITH_FORM = "AddRowWithForm";

        public const string SMETA_REPORT_LIST = "SmetaReportList";

        public const string PRINT_SVOD = "PrintSvod";

        public const string EDIT_REPORT_SVOD = "EditReportSvod";

        public const string EXPORT_REPORT_SVOD = "ExportReportSvod";

        public const string DELETE_REPORT_SVOD = "DeleteReportSvod";

        public const string UPDATE_SVOD = "UpdateSvod";

        public const string AMORT_CALCULATE_OS = "AmortCalculateOs";

        public const string DEPRE_CALCULATE_OS = "DepreCalculateOs";

        public const string GET_DICT_WITH_DOCCODE = "GetDictWithDocCode";

        public const string EXPRESSION_BUILDER = "ExpressionBuilder";

        public const string REPLACE_EXPRESSION = "ReplaceExpression";

        public const string REPLACE_VALUE = "ReplaceValue";

        public const string GET_REPLACE_EXPRESSION = "GetReplaceExpression";

        public const string SAVE_SMETA_REPORT = "SaveSmetaReport";

        public const string CALC_REPORT_SVOD = "CalcReportSvod";

        /// <summary>
        /// Its text is SvodDictAttributes rather than a form of the constant's name, and it differs
        /// from LOAD_REPORT_ATTR_SVOD, which lives under Smeta.Document.
        /// </summary>
        public const string SHOW_REPORT_ATTR_SVOD = "SvodDictAttributes";

        public const string SET_FIELDS_WITH_CHECK = "SetFieldsWithCheck";

        public const string COPY_FIELD_TO_GRID = "CopyFieldToGrid";

        /// <summary>
        /// AddSingleRow, AddRowAutoNumber, AddRowWithValues and AddRowWaybill are bare keys, while
        /// ADD_ROW below uses Smeta.Documents., so none of them shares that prefix.
        /// </summary>
        public const string ADD_SINGLE_ROW = "AddSingleRow";

        public const string ADD_ROW_AUTO_NUMBER = "AddRowAutoNumber";

        public const string ADD_ROW_WITH_VALUES = "AddRowWithValues";

        public const string ADD_ROW_WAYBILL = "AddRowWaybill";

        public const string REFRESH_ROW_NUMBER = "RefreshRowNumber";

        /// <summary>
        /// The prefix is Smeta.Documents. with an s, so a test for Smeta.Document. followed by a
        /// dot does not match this key.
        /// </summary>
        public const string ADD_ROW = "Smeta.Documents.AddRow";

        public const string ADD_DATE_VALUE_TO_COMBO = "AddDateValueToComBo";

        public const string SELECT_DICT_HO = "SelectDictHO";

        public const string FORM_DOC = "FormDoc";

        /// <summary>
        /// EditDocByLink is the start of EDIT_DOC_BY_LINK2's text, so only an exact comparison
        /// tells the two keys apart.
        /// </summary>
        public const string EDIT_DOC_BY_LINK = "EditDocByLink";

        public const string EDIT_DOC_BY_LINK2 = "EditDocByLink2";

        public const string EDIT_DICT_FOR_REPORT = "EditDictForReport";

        public const string DOCUMENT_EDIT_SV_SMETA = "EditDocSVSmeta";

        public const string GENERATE_DOC = "GenerateDoc";

        public const string GENERATE_KO = "GenerateKO";

        public const string FORM_DOC_EXEC = "FormDocExec";

        public const string FORM_DOC_LIST = "FormDocList";

        public const string GRID_ANALIT_SETTING = "GridAnalitSetting";

        public const string SET_GRID_FONT_TO_BOLD = "SetGridFontToBold";
 
        public const string CHECK_ACCOUNTS_FOR_DELETE = "CheckAccountsForDelete";

        public const string DOC_OSNOV_DELETE = "DosOsnovDelete";

        public const string NUM_BO_LIST_GENERATE = "NumBOListGenerate";

        public const string CHECK_BEFORE_FORM_DOCS = "CheckBeforeFormDocs";

        public const string DBL_GRID_SETTING = "DblGridSetting";

        /// <summary>
        /// Equal in text to SMETA_DOCUMENT_LIST_CONTROLS, so either constant selects the same key.
        /// </summary>
        public const string DOC_LIST_CONTROLS = "DocListControls";

        public const string CHANGE_FIELD = "ChangeField";

        public const string ADD_ACC_WITH_CHECK = "AddAccWithCheck";

        public const string FIND_DOC_OSNOV = "FindDocOsnov";

        public const string BINDDSSV_ASK = "BindDsSvAsk";

        public const string GETDICTSV_ASK = "GetDictSvAsk";

        public const string ADD_ROW_INTO_GRID = "AddRowIntoGrid";

        public const string DEP_ACC_DETAILS = "DepAccDetails";

        /// <summary>
        /// DepAccDetailsSaveSource begins with DEP_ACC_DETAILS's whole text, so a starts-with test
        /// on that key matches both.
        /// </summary>
        public const string DEP_ACC_DETAILS_SAVE_SOURCE = "DepAccDetailsSaveSource";

        public const string SERVICE_MODULE_EXT_SV = "ServiceModuleExtSV";

        public const string FIRE_LOAD_REESTR_REST = "FireLoadReestrRest";

        public const string GET_OTBOR_SM = "GetOtborSm";

        public const string SAVE_OTBOR_SM = "SaveOtborSm";

        public const string SAVE_DOC_OSV = "SaveDocOsv";

        public const string SMETA_DOC_SAVE = "SmetaDocSave";

        public const string LOAD_OTBOR_SM = "LoadOtborSm";

        public const string UPDATE_OPER_REST = "UpdateOperRest";

        public const string DICTION_MERGE = "DictionMerge";

        /// <summary>
        /// The two row-move keys and the row-number refresh key share the Smeta.Document. prefix,
        /// unlike the bare RecalcGrid key after them.
        /// </summary>
        public const string UP_GRID_ROW = "Smeta.Document.UpGridRow";

        public const string DOWN_GRID_ROW = "Smeta.Document.DownGridRow";

        public const string REFRESH_GRID_ROW_NUMBER = "Smeta.Document.RefreshGridRowNumber";

        public const string RECALC_GRID = "RecalcGrid";

        public const string LOAD_REPORT_ATTR_SVOD = "Smeta.Document.LoadReportAttrSvod";

        public const string DISABLE_TOOLBAR_BUTTON_VPOS = "DisableToolbarButtonVPOS";

        /// <summary>
        /// DisableToolbarButton is the start of DISABLE_TOOLBAR_BUTTON_VPOS's text above, so a
        /// starts-with test on it matches both; the grid, list and doc toolbar keys insert a word
        /// before Toolbar and do not match.
        /// </summary>
        public const string DISABLE_TOOLBAR_BUTTON = "DisableToolbarButton";

        public const string DISABLE_GRID_TOOLBAR_BUTTON = "DisableGridToolbarButton";

        public const string GENERATE_POST_ADDRESS = "GeneratePostAddress";

        public const string FILL_MENU_REST = "FillMenuRest";

        public const string CLEAR_TABLE_WITH_QUESTION = "ClearTableWithQuestion";

        public const string CLEAR_DOC_CHANGES = "ClearDocChanges";

        public const string CHECK_FO_ACCOUNT = "CheckFoAccount";

        public const string REWRITE_CONFORM_ACC_FO = "RewriteConformAccFO";

        public const string GET_ANALIT_INFO_BY_REST = "GetAnalitInfoByRest";

        public const string GET_REST_KASSA = "GetRestKassa";

        public const string DOC_OS1_SET_FIELDS = "DocOs1SetFields";

        public const string OS1B_SET_FIELDS = "Os1BSetFields";

        public const string DOCUMENT_CACHED_EDIT_SMETA = "Smeta.Document.CachedEdit";

        public const string PARSE_FIELDS_ZKR = "ParseFieldsZkr";

        public const string FL_CAGENT_SAVE = "FlContrAgentSave";

        public const string SET_LINK_FOR_REL_TABLE = "SetLinkForRelTable";

        public const string SAVE_TO_SYSLINKS = "SaveToSysLinks";

        public const string INIT_TABLE_MZ = "InitTableMZ";

        public const string CALC_SUM_MZ = "CalcSumMZ";

        public const string CALC_DEPRE_OS = "CalcDepreOs";

        public const string CALCULATE_SUMMA_MZ = "CalculateSummaMz";

        public const string INIT_TABLE_BSO = "InitTableBSO";

        public const string INIT_TABLE_INVENTORY_BSO = "InitTableInventoryBSO";

        public const string GROUPING_GRID = "GroupingGrid";

        public const string BIND_DS_SV_ACCEPT_CHANGES = "BindDSSVAcceptChanges";

        public const string GRID_AUTONUMBER = "GridAutonumber";

        /// <summary>
        /// The text spells FinanceContract in full, so it does not share the FinContract prefix of
        /// FIN_CONTRACT_CANCEL and its neighbours.
        /// </summary>
        public const string FINANS_CONTRACT_AUTONUMBER = "FinanceContractAutonumber";

        public const string TRUST_DATE_RECALC = "TrustDateRecalc";

        public const string RECALC_PRICE_QTY_SUM = "RecalcPriceQtySum";

        public const string CHANGE_SELECTED_TAB = "ChangeSelectedTab";

        public const string CHANGE_SELECTED_DICT_TAB = "ChangeSelectedDictTab";

        public const string SET_UPD_ALLIAS_FIRST_REST = "SetUpdAlliasFirstRest";

        public const string COPY_ROW_AUTONUMBER = "CopyRowAutoNumber";

        public const string GET_LINK_AND_EDIT_DOC_SV = "GetLinkAndEditDocSV";

        public const string SAVE_GROUPING_OSV = "SaveGroupingOsv";

        public const string NASTR_INVENTORY_AFTER_PASTE = "NastrInventoryAfterPaste";

        public const string SET_COL_STATE_COND_ACC_OB = "AccOb";

        public const string DISABLE_BY_COND = "DisableByCond";

        public const string SET_COL_STATE_COND_CH_OB = "ChOb";

        public const string EXPAND_ALL_ROWS = "ExpandAllRows";

        public const string RE_SORT_OSV_COLUMN = "ReSortOsvColumn";

        /// <summary>
        /// Only this one of the three cell and column disabling keys sits under Smeta.Document.;
        /// DisableGridSortColumn and DisableCellsByConditions are bare.
        /// </summary>
        public const string DOCUMENT_DISABLE_GRID_CELLS = "Smeta.Document.DisableGridCells";

        public const string DOCUMENT_DISABLE_SORT_CLOLUMN = "DisableGridSortColumn";

        public const string DETAIL_DATA_FROM_SVOD = "DetailDataFromSvod";

        public const string EXECUTE_MACROS = "ExecuteMacros";

        public const string DOC_OS1_HIDE_SHOW_FIELD = "Smeta.Document.DocOs1HideShowFields";

        public const string SVOD_CB = "SvodCb";

        public const string ZKR_NASTR_MERGE_FIELD_TO_CELL = "ZkrNastrMergeFieldToCell";

        public const string SET_UNIQUE_VALUE_WITH_CHECK = "SetUniqueValueWithCheck";

        public const string DELETE_ROWS_COND = "DeleteRowsCond";

        public const string SET_GRID_CELL_IF_NULL = "SetGridCellIfNull";

        public const string ROW_COUNT_GRID = "RowCountGrid";

        /// <summary>
        /// DateExecDogovor and the cancel key's CancelDateExecDogovor are separate texts under
        /// Smeta.Document.; the cancel text does not begin with this one.
        /// </summary>
        public const string SMETA_DOGOVOR_DATE_EXEC = "Smeta.Document.DateExecDogovor";

        public const string SMETA_CANCEL_DOGOVOR_DATE_EXEC = "Smeta.Document.CancelDateExecDogovor";

        public const string UPDATE_DOCUMENT = "UpdateDocument";

        public const string SMETA_DOGOVOR_RETURN_CASH_SECURITY = "Smeta.Document.DogovorReturnCashSecurity";

        public const string SMETA_DOC_TAKE_EXECUTE = "Smeta.Document.TakeExecute";

        public const string SMETA_READY_FOR_PROCESS = "Smeta.Document.ReadyForProcess";

        public const string PAINT_DOCUMENT_GRID = "PaintDocumentGrid";

        /// <summary>
        /// UpdDocList is the start of UPDATE_DOC_LIST_V's UpdDocListV, so only an exact comparison
        /// keeps them apart.
        /// </summary>
        public const string UPDATE_DOC_S_LIST = "UpdDocList";

        public const string UPDATE_DOC_LIST_V = "UpdDocListV";

        public const string DISABLE_LIST_TOOLBAR_BUTTON = "DisableListToolbarButton";

        public const string SUMMARIZE_FIELD = "SummarizeField";

        public const string CALC_TRANSP_NALOG = "CalculateTransportNalog";

        public const string DISABLE_CELLS_BY_CONDITION = "DisableCellsByConditions";

        public const string SET_CELL_VALUE_NALOG = "SetCellValueNalog";

        public const string AUTO_FILL_REST_TO_QTY = "AutoFillRestToQty";

        public const string EXECUTE_SCRIPT = "ExecuteScript";

        public const string CALCULATE_GRID_MZ = "CalculateGridMZ";

        public const string DICT_EDIT = "DictEdit";

        public const string FIN_CONTRACT_WITH_CHANGES = "FinContractWithChanges";

        public const string SMETA_DOC_REVERT = "RevertDoc";

        public const string FIN_CONTRACT_CANCEL = "FinContractCancel";

        public const string FIN_CONTRACT_CALC_SUMS = "FinContractCalcSums";

        public const string OPEN_SMETA_DOC_LIST_WITH_PARAMS = "OpenSmetaDocListWithParams";

        public const string AUTO_COPY_VALUES = "AutoCopyValues";

        public const string UPDATE_HISTORY = "UpdateHistory";

        public const string FIN_CONTRACT_SERVICE_CALC_SUMS = "FinContractServiceCalcSums";

        /// <summary>
        /// ImportVipByService and ImportDogMssByService both end in ByService, while
        /// ImportDictionary between them does not; all three are bare texts.
        /// </summary>
        public const string IMPORT_VIP_BY_SERVICE = "ImportVipByService";

        public const string IMPORT_DICTIONARY = "ImportDictionary";

        public const string IMPORT_DOG_MSS_BY_SERVICE = "ImportDogMssByService";

        public const string EXPORT_IMG_SERVICE = "ExportImgService";

        public const string IMPORT_EDS_TEMPLATE = "ImportEdsTemplate";

        public const string BPMS_DOCUMENT_SMETA_NEW = "BpmsNewSmetaDoc";

        public const string COPY_GRID_RECORDS = "CopyGridRecords";

        public const string SMETA_OS_MANY_COPY = "SmetaOsManyCopy";

        public const string NEWS_EDITOR = "NewsEditor";

        public const string NEWS_VIEW = "NewsView";

        /// <summary>
        /// The four MenuTreb keys share that start; the schema key's text is
        /// MenuTrebSchemaCorrecter, longer than its constant name.
        /// </summary>
        public const string MENU_TREB_EXEC = "MenuTrebExec";

        public const string MENU_TREB_SCH_CORR = "MenuTrebSchemaCorrecter";

        public const string MENU_TREB_SAVE = "MenuTrebSave";

        public const string MENU_TREB_CLOSE = "MenuTrebClose";

        public const string CHECK_INN_IFNS = "CheckInnIfns";

        public const string STAT_FORM_EDIT = "Smeta.Document.StatFormEdit";

        public const string DISABLE_DOC_TOOLBAR_BUTTON = "DisableDocToolbarButton";

        public const string SAVE_STAT_REPORT = "SaveStatReport";

        public const string CONTROL_STAT_REPORT = "ControlStatReport";

        public const string CALC_STAT_REPORT = "CalcStatReport";

        public const string UPADATE_LINKED_TABLE_ROWS = "UpdateLinkTableRows";

        public const string UPLOAD_UPDATE = "UploadUpdate";

        /// <summary>
        /// LoadMssRentDogXml ends in DogXml, and the Check, Save, AfterSave and TabChange keys
        /// after it each contain MssRent; AfterSaveMssRent does not begin with SaveMssRent.
        /// </summary>
        public const string LOAD_MSS_RENT_DOG = "LoadMssRentDogXml";

        public const string CHECK_MSS_RENT = "CheckMssRent";

        public const string SAVE_MSS_RENT = "SaveMssRent";

        public const string AFTER_SAVE_MSS_RENT = "AfterSaveMssRent";

        public const string MSS_RENT_TAB_CHANGE = "MssRentTabChange";

        public const string DOC_SALARY_IMPORT_XML = "DocSalaryImportXml";

        public const string HIDE_GRID_ROWS = "HideGridRows";

        public const string RECALC_REST = "RecalcRest";

        public const string STAR_SQL_PROCESS = "StartSqlProcess";

        public const string DELETE_ROWS_BY_FILTER = "DeleteRowBuFilter";

        public const string CONFIRM_EMAIL_PHONE = "ConfirmEmailPhone";

        /// <summary>
        /// FillBuildExp and AddRowBuildExp end in BuildExp, while RefreshExp does not, so a test
        /// for that ending finds two of the three.
        /// </summary>
        public const string FILL_BUILD_EXP = "FillBuildExp";

        public const string ADD_ROW_BUILD_EXP = "AddRowBuildExp";

        public const string REFRESH_EXP = "RefreshExp";

        public const string CALCULATE_FUEL = "CalculateFuel";

        public const string GET_FULL_FIAS_ADDRESS = "GetFullFiasAddress";

        public const string SMETA_EGRUL_LOAD_RECORS = "LoadEgrulRecords";
    }
}
