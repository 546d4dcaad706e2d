namespace CYMENEX.IxriVik.Forms {

    partial class RichEditDocumentPropertiesForm {
        void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(RichEditDocumentPropertiesForm));
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            this.richEditDocumentPropertiesFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.grid = new CYMENEX.XtraGrid.GridControl();
            this.gridView = new CYMENEX.XtraGrid.Views.Grid.GridView();
            this.colName = new CYMENEX.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new CYMENEX.XtraEditors.Repository.RepositoryItemTextEdit();
            this.colValue = new CYMENEX.XtraGrid.Columns.GridColumn();
            this.colType = new CYMENEX.XtraGrid.Columns.GridColumn();
            this.repositoryItemPictureEdit1 = new CYMENEX.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.lblSource = new CYMENEX.XtraEditors.LabelControl();
            this.lblProperties = new CYMENEX.XtraEditors.LabelControl();
            this.chkLink = new CYMENEX.XtraEditors.CheckEdit();
            this.edtLinkName = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.rgrpYesNo = new CYMENEX.XtraEditors.RadioGroup();
            this.lblValue = new CYMENEX.XtraEditors.LabelControl();
            this.edtValue = new CYMENEX.XtraEditors.TextEdit();
            this.lblType = new CYMENEX.XtraEditors.LabelControl();
            this.edtType = new CYMENEX.XtraEditors.ComboBoxEdit();
            this.btnDelete = new CYMENEX.XtraEditors.SimpleButton();
            this.btnAdd = new CYMENEX.XtraEditors.SimpleButton();
            this.btnModify = new CYMENEX.XtraEditors.SimpleButton();
            this.lstPredefinedProperties = new CYMENEX.XtraEditors.ListBoxControl();
            this.edtName = new CYMENEX.XtraEditors.TextEdit();
            this.lblName = new CYMENEX.XtraEditors.LabelControl();
            this.chkSystem = new CYMENEX.XtraEditors.CheckEdit();
            this.chkHidden = new CYMENEX.XtraEditors.CheckEdit();
            this.chkArchive = new CYMENEX.XtraEditors.CheckEdit();
            this.chkReadOnly = new CYMENEX.XtraEditors.CheckEdit();
            this.lblAttributes = new CYMENEX.XtraEditors.LabelControl();
            this.lblFileName = new CYMENEX.XtraEditors.LabelControl();
            this.labelControl11 = new CYMENEX.XtraEditors.LabelControl();
            this.edtFileAccessed = new CYMENEX.XtraEditors.TextEdit();
            this.edtFileName = new CYMENEX.XtraEditors.TextEdit();
            this.lblFileAccessed = new CYMENEX.XtraEditors.LabelControl();
            this.labelControl13 = new CYMENEX.XtraEditors.LabelControl();
            this.edtFileModified = new CYMENEX.XtraEditors.TextEdit();
            this.lblLocation = new CYMENEX.XtraEditors.LabelControl();
            this.lblFileModified = new CYMENEX.XtraEditors.LabelControl();
            this.edtLocation = new CYMENEX.XtraEditors.TextEdit();
            this.edtFileCreated = new CYMENEX.XtraEditors.TextEdit();
            this.lblSize = new CYMENEX.XtraEditors.LabelControl();
            this.lblFileCreated = new CYMENEX.XtraEditors.LabelControl();
            this.edtSize = new CYMENEX.XtraEditors.TextEdit();
            this.edtShortName = new CYMENEX.XtraEditors.TextEdit();
            this.labelControl6 = new CYMENEX.XtraEditors.LabelControl();
            this.lblShortName = new CYMENEX.XtraEditors.LabelControl();
            this.edtRevision = new CYMENEX.XtraEditors.TextEdit();
            this.lblRevision = new CYMENEX.XtraEditors.LabelControl();
            this.edtLastSavedBy = new CYMENEX.XtraEditors.TextEdit();
            this.edtKeywords = new CYMENEX.XtraEditors.TextEdit();
            this.lblLastSavedBy = new CYMENEX.XtraEditors.LabelControl();
            this.labelControl4 = new CYMENEX.XtraEditors.LabelControl();
            this.edtPrinted = new CYMENEX.XtraEditors.TextEdit();
            this.lblPrinted = new CYMENEX.XtraEditors.LabelControl();
            this.edtTemplate = new CYMENEX.XtraEditors.TextEdit();
            this.edtAccessed = new CYMENEX.XtraEditors.TextEdit();
            this.lblTemplate = new CYMENEX.XtraEditors.LabelControl();
            this.lblAccessed = new CYMENEX.XtraEditors.LabelControl();
            this.edtModified = new CYMENEX.XtraEditors.TextEdit();
            this.edtComments = new CYMENEX.XtraEditors.MemoEdit();
            this.lblModified = new CYMENEX.XtraEditors.LabelControl();
            this.lblComments = new CYMENEX.XtraEditors.LabelControl();
            this.edtCreated = new CYMENEX.XtraEditors.TextEdit();
            this.edtCompany = new CYMENEX.XtraEditors.TextEdit();
            this.lblCompany = new CYMENEX.XtraEditors.LabelControl();
            this.lblCreated = new CYMENEX.XtraEditors.LabelControl();
            this.lblKeywords = new CYMENEX.XtraEditors.LabelControl();
            this.lblTitle = new CYMENEX.XtraEditors.LabelControl();
            this.edtCategory = new CYMENEX.XtraEditors.TextEdit();
            this.lblCategory = new CYMENEX.XtraEditors.LabelControl();
            this.edtManager = new CYMENEX.XtraEditors.TextEdit();
            this.lblManager = new CYMENEX.XtraEditors.LabelControl();
            this.edtAuthor = new CYMENEX.XtraEditors.TextEdit();
            this.lblAuthor = new CYMENEX.XtraEditors.LabelControl();
            this.edtSubject = new CYMENEX.XtraEditors.TextEdit();
            this.lblSubject = new CYMENEX.XtraEditors.LabelControl();
            this.edtTitle = new CYMENEX.XtraEditors.TextEdit();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.tabControlGroup = new CYMENEX.XtraLayout.TabbedControlGroup();
            this.pageGeneral = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblFileNameLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtFileNameLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.labelControl13LayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblLocationLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtLocationLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblSizeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtSizeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.labelControl6LayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblShortNameLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtShortNameLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblFileCreatedLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtFileCreatedLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblFileModifiedLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtFileModifiedLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblFileAccessedLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtFileAccessedLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.labelControl11LayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblAttributesLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.chkReadOnlyLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.chkHiddenLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.chkArchiveLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.chkSystemLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem2 = new CYMENEX.XtraLayout.EmptySpaceItem();
            this.pageSummary = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblTitleLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtTitleLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblSubjectLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtSubjectLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblAuthorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtAuthorLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblManagerLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtManagerLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblCompanyLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtCompanyLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblCategoryLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtCategoryLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblCommentsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtCommentsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblTemplateLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtTemplateLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblKeywordsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtKeywordsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.pageStatistics = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblCreatedLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtCreatedLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblModifiedLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtModifiedLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblAccessedLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtAccessedLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblPrintedLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtPrintedLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.labelControl4LayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblLastSavedByLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtLastSavedByLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblRevisionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtRevisionLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.tabCustom = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblNameLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtNameLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lstPredefinedPropertiesLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.modifyAddButtonslayoutControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.btnModifyLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnAddLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnDeleteLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.chkLinkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.sourceValueLayoutControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.lblValueLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblSourceLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.editRadioGroupLayoutControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.edtLinkNameLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.rgrpYesNoLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.edtValueLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.typeLinkLayoutControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.edtTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.lblPropertiesLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.gridLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.buttonsLayoutControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.richEditDocumentPropertiesFormLayoutControl)).BeginInit();
            this.richEditDocumentPropertiesFormLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLink.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLinkName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgrpYesNo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValue.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstPredefinedProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSystem.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHidden.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkArchive.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReadOnly.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileAccessed.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLocation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtShortName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRevision.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLastSavedBy.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtKeywords.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPrinted.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtTemplate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAccessed.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtModified.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtComments.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCreated.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCompany.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCategory.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtManager.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAuthor.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageGeneral)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFileNameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileNameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelControl13LayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLocationLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLocationLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSizeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSizeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelControl6LayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblShortNameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtShortNameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFileCreatedLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileCreatedLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFileModifiedLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileModifiedLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFileAccessedLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileAccessedLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelControl11LayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAttributesLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReadOnlyLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHiddenLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkArchiveLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSystemLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTitleLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtTitleLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSubjectLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSubjectLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAuthorLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAuthorLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblManagerLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtManagerLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCompanyLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCompanyLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCategoryLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCategoryLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCommentsLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCommentsLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTemplateLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtTemplateLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblKeywordsLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtKeywordsLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageStatistics)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCreatedLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCreatedLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblModifiedLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtModifiedLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAccessedLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAccessedLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPrintedLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPrintedLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelControl4LayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLastSavedByLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLastSavedByLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblRevisionLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRevisionLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabCustom)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblNameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtNameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstPredefinedPropertiesLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.modifyAddButtonslayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnModifyLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAddLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDeleteLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLinkLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourceValueLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblValueLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSourceLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.editRadioGroupLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLinkNameLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgrpYesNoLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValueLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeLinkLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtTypeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPropertiesLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonsLayoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.CausesValidation = false;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // richEditDocumentPropertiesFormLayoutControl
            // 
            this.richEditDocumentPropertiesFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.richEditDocumentPropertiesFormLayoutControl, "richEditDocumentPropertiesFormLayoutControl");
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.btnCancel);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.btnOk);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.chkSystem);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.chkHidden);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.chkArchive);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.chkReadOnly);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblAttributes);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblFileName);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.labelControl11);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtFileAccessed);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtFileName);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblFileAccessed);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.labelControl13);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtFileModified);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblLocation);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblFileModified);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtLocation);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtFileCreated);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblSize);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblFileCreated);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtSize);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtShortName);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.labelControl6);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblShortName);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.grid);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblSource);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblProperties);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.chkLink);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtLinkName);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.rgrpYesNo);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblValue);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtValue);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblType);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtType);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.btnDelete);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.btnAdd);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.btnModify);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lstPredefinedProperties);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtName);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblName);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtRevision);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblRevision);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtLastSavedBy);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtKeywords);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblLastSavedBy);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.labelControl4);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtPrinted);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblPrinted);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtTemplate);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtAccessed);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblTemplate);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblAccessed);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtModified);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtComments);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblModified);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblComments);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtCreated);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtCompany);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblCompany);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblCreated);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblKeywords);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblTitle);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtCategory);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblCategory);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtManager);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblManager);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtAuthor);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblAuthor);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtSubject);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.lblSubject);
            this.richEditDocumentPropertiesFormLayoutControl.Controls.Add(this.edtTitle);
            this.richEditDocumentPropertiesFormLayoutControl.Name = "richEditDocumentPropertiesFormLayoutControl";
            this.richEditDocumentPropertiesFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(590, 248, 650, 443);
            this.richEditDocumentPropertiesFormLayoutControl.Root = this.Root;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.Name = "btnOk";
            this.btnOk.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // grid
            // 
            resources.ApplyResources(this.grid, "grid");
            this.grid.Cursor = System.Windows.Forms.Cursors.Default;
            this.grid.MainView = this.gridView;
            this.grid.Name = "grid";
            this.grid.RepositoryItems.AddRange(new CYMENEX.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemTextEdit1,
            this.repositoryItemPictureEdit1});
            this.grid.Tag = "";
            this.grid.ViewCollection.AddRange(new CYMENEX.XtraGrid.Views.Base.BaseView[] {
            this.gridView});
            // 
            // gridView
            // 
            this.gridView.Columns.AddRange(new CYMENEX.XtraGrid.Columns.GridColumn[] {
            this.colName,
            this.colValue,
            this.colType});
            this.gridView.GridControl = this.grid;
            this.gridView.Name = "gridView";
            this.gridView.OptionsBehavior.Editable = false;
            this.gridView.OptionsCustomization.AllowFilter = false;
            this.gridView.OptionsCustomization.AllowGroup = false;
            this.gridView.OptionsCustomization.AllowSort = false;
            this.gridView.OptionsMenu.EnableColumnMenu = false;
            this.gridView.OptionsMenu.EnableFooterMenu = false;
            this.gridView.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridView.OptionsNavigation.AutoFocusNewRow = true;
            this.gridView.OptionsNavigation.AutoMoveRowFocus = false;
            this.gridView.OptionsNavigation.UseTabKey = false;
            this.gridView.OptionsView.ShowGroupPanel = false;
            this.gridView.OptionsView.ShowIndicator = false;
            this.gridView.RowCellClick += new CYMENEX.XtraGrid.Views.Grid.RowCellClickEventHandler(this.gridView_RowCellClick);
            this.gridView.CustomDrawCell += new CYMENEX.XtraGrid.Views.Base.RowCellCustomDrawEventHandler(this.gridView_CustomDrawCell);
            this.gridView.FocusedRowChanged += new CYMENEX.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.gridView_FocusedRowChanged);
            // 
            // colName
            // 
            resources.ApplyResources(this.colName, "colName");
            this.colName.ColumnEdit = this.repositoryItemTextEdit1;
            this.colName.FieldName = "Name";
            this.colName.Name = "colName";
            this.colName.OptionsColumn.AllowGroup = CYMENEX.Utils.DefaultBoolean.False;
            this.colName.OptionsColumn.AllowMove = false;
            this.colName.OptionsColumn.TabStop = false;
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // colValue
            // 
            resources.ApplyResources(this.colValue, "colValue");
            this.colValue.FieldName = "Text";
            this.colValue.Name = "colValue";
            this.colValue.OptionsColumn.AllowEdit = false;
            this.colValue.OptionsColumn.AllowFocus = false;
            this.colValue.OptionsColumn.AllowGroup = CYMENEX.Utils.DefaultBoolean.False;
            this.colValue.OptionsColumn.AllowIncrementalSearch = false;
            this.colValue.OptionsColumn.AllowMove = false;
            this.colValue.OptionsColumn.ReadOnly = true;
            this.colValue.OptionsColumn.TabStop = false;
            // 
            // colType
            // 
            resources.ApplyResources(this.colType, "colType");
            this.colType.FieldName = "TypeText";
            this.colType.Name = "colType";
            this.colType.OptionsColumn.AllowEdit = false;
            this.colType.OptionsColumn.AllowFocus = false;
            this.colType.OptionsColumn.AllowGroup = CYMENEX.Utils.DefaultBoolean.False;
            this.colType.OptionsColumn.AllowMove = false;
            this.colType.OptionsColumn.ReadOnly = true;
            this.colType.OptionsColumn.TabStop = false;
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // lblSource
            // 
            resources.ApplyResources(this.lblSource, "lblSource");
            this.lblSource.Name = "lblSource";
            this.lblSource.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblProperties
            // 
            resources.ApplyResources(this.lblProperties, "lblProperties");
            this.lblProperties.Name = "lblProperties";
            this.lblProperties.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // chkLink
            // 
            resources.ApplyResources(this.chkLink, "chkLink");
            this.chkLink.Name = "chkLink";
            this.chkLink.Properties.AutoWidth = true;
            this.chkLink.Properties.Caption = resources.GetString("chkLink.Properties.Caption");
            this.chkLink.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtLinkName
            // 
            resources.ApplyResources(this.edtLinkName, "edtLinkName");
            this.edtLinkName.Name = "edtLinkName";
            this.edtLinkName.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtLinkName.Properties.Buttons"))))});
            this.edtLinkName.Properties.NullText = resources.GetString("edtLinkName.Properties.NullText");
            this.edtLinkName.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.edtLinkName.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // rgrpYesNo
            // 
            this.rgrpYesNo.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.rgrpYesNo, "rgrpYesNo");
            this.rgrpYesNo.Name = "rgrpYesNo";
            this.rgrpYesNo.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.rgrpYesNo.Properties.Appearance.Options.UseBackColor = true;
            this.rgrpYesNo.Properties.Appearance.Options.UseFont = true;
            this.rgrpYesNo.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.rgrpYesNo.Properties.Columns = 2;
            this.rgrpYesNo.Properties.Items.AddRange(new CYMENEX.XtraEditors.Controls.RadioGroupItem[] {
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgrpYesNo.Properties.Items"))), resources.GetString("rgrpYesNo.Properties.Items1")),
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgrpYesNo.Properties.Items2"))), resources.GetString("rgrpYesNo.Properties.Items3"))});
            this.rgrpYesNo.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblValue
            // 
            resources.ApplyResources(this.lblValue, "lblValue");
            this.lblValue.Name = "lblValue";
            this.lblValue.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtValue
            // 
            resources.ApplyResources(this.edtValue, "edtValue");
            this.edtValue.Name = "edtValue";
            this.edtValue.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblType
            // 
            resources.ApplyResources(this.lblType, "lblType");
            this.lblType.Name = "lblType";
            this.lblType.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtType
            // 
            resources.ApplyResources(this.edtType, "edtType");
            this.edtType.Name = "edtType";
            this.edtType.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtType.Properties.Buttons"))))});
            this.edtType.Properties.NullText = resources.GetString("edtType.Properties.NullText");
            this.edtType.Properties.TextEditStyle = CYMENEX.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.edtType.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // btnDelete
            // 
            resources.ApplyResources(this.btnDelete, "btnDelete");
            this.btnDelete.AutoWidthInLayoutControl = true;
            this.btnDelete.CausesValidation = false;
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnAdd
            // 
            resources.ApplyResources(this.btnAdd, "btnAdd");
            this.btnAdd.AutoWidthInLayoutControl = true;
            this.btnAdd.CausesValidation = false;
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // btnModify
            // 
            resources.ApplyResources(this.btnModify, "btnModify");
            this.btnModify.AutoWidthInLayoutControl = true;
            this.btnModify.CausesValidation = false;
            this.btnModify.Name = "btnModify";
            this.btnModify.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            this.btnModify.Click += new System.EventHandler(this.btnModify_Click);
            // 
            // lstPredefinedProperties
            // 
            resources.ApplyResources(this.lstPredefinedProperties, "lstPredefinedProperties");
            this.lstPredefinedProperties.HotTrackSelectMode = CYMENEX.XtraEditors.HotTrackSelectMode.SelectItemOnHotTrackEx;
            this.lstPredefinedProperties.Name = "lstPredefinedProperties";
            this.lstPredefinedProperties.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            this.lstPredefinedProperties.TabStop = false;
            this.lstPredefinedProperties.SelectedIndexChanged += new System.EventHandler(this.lstPredefinedProperties_SelectedIndexChanged);
            // 
            // edtName
            // 
            resources.ApplyResources(this.edtName, "edtName");
            this.edtName.Name = "edtName";
            this.edtName.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.Name = "lblName";
            this.lblName.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // chkSystem
            // 
            this.chkSystem.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.chkSystem, "chkSystem");
            this.chkSystem.Name = "chkSystem";
            this.chkSystem.Properties.AutoWidth = true;
            this.chkSystem.Properties.Caption = resources.GetString("chkSystem.Properties.Caption");
            this.chkSystem.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // chkHidden
            // 
            this.chkHidden.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.chkHidden, "chkHidden");
            this.chkHidden.Name = "chkHidden";
            this.chkHidden.Properties.AutoWidth = true;
            this.chkHidden.Properties.Caption = resources.GetString("chkHidden.Properties.Caption");
            this.chkHidden.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // chkArchive
            // 
            this.chkArchive.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.chkArchive, "chkArchive");
            this.chkArchive.Name = "chkArchive";
            this.chkArchive.Properties.AutoWidth = true;
            this.chkArchive.Properties.Caption = resources.GetString("chkArchive.Properties.Caption");
            this.chkArchive.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // chkReadOnly
            // 
            this.chkReadOnly.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.chkReadOnly, "chkReadOnly");
            this.chkReadOnly.Name = "chkReadOnly";
            this.chkReadOnly.Properties.AutoWidth = true;
            this.chkReadOnly.Properties.Caption = resources.GetString("chkReadOnly.Properties.Caption");
            this.chkReadOnly.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblAttributes
            // 
            resources.ApplyResources(this.lblAttributes, "lblAttributes");
            this.lblAttributes.Name = "lblAttributes";
            this.lblAttributes.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblFileName
            // 
            resources.ApplyResources(this.lblFileName, "lblFileName");
            this.lblFileName.Name = "lblFileName";
            this.lblFileName.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // labelControl11
            // 
            resources.ApplyResources(this.labelControl11, "labelControl11");
            this.labelControl11.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.labelControl11.LineVisible = true;
            this.labelControl11.Name = "labelControl11";
            this.labelControl11.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtFileAccessed
            // 
            resources.ApplyResources(this.edtFileAccessed, "edtFileAccessed");
            this.edtFileAccessed.Name = "edtFileAccessed";
            this.edtFileAccessed.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtFileAccessed.Properties.ReadOnly = true;
            this.edtFileAccessed.Properties.UseReadOnlyAppearance = false;
            this.edtFileAccessed.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtFileName
            // 
            resources.ApplyResources(this.edtFileName, "edtFileName");
            this.edtFileName.Name = "edtFileName";
            this.edtFileName.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtFileName.Properties.ReadOnly = true;
            this.edtFileName.Properties.UseReadOnlyAppearance = false;
            this.edtFileName.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblFileAccessed
            // 
            resources.ApplyResources(this.lblFileAccessed, "lblFileAccessed");
            this.lblFileAccessed.Name = "lblFileAccessed";
            this.lblFileAccessed.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // labelControl13
            // 
            resources.ApplyResources(this.labelControl13, "labelControl13");
            this.labelControl13.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.labelControl13.LineVisible = true;
            this.labelControl13.Name = "labelControl13";
            this.labelControl13.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtFileModified
            // 
            resources.ApplyResources(this.edtFileModified, "edtFileModified");
            this.edtFileModified.Name = "edtFileModified";
            this.edtFileModified.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtFileModified.Properties.ReadOnly = true;
            this.edtFileModified.Properties.UseReadOnlyAppearance = false;
            this.edtFileModified.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblLocation
            // 
            resources.ApplyResources(this.lblLocation, "lblLocation");
            this.lblLocation.Name = "lblLocation";
            this.lblLocation.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblFileModified
            // 
            resources.ApplyResources(this.lblFileModified, "lblFileModified");
            this.lblFileModified.Name = "lblFileModified";
            this.lblFileModified.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtLocation
            // 
            resources.ApplyResources(this.edtLocation, "edtLocation");
            this.edtLocation.Name = "edtLocation";
            this.edtLocation.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtLocation.Properties.ReadOnly = true;
            this.edtLocation.Properties.UseReadOnlyAppearance = false;
            this.edtLocation.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtFileCreated
            // 
            resources.ApplyResources(this.edtFileCreated, "edtFileCreated");
            this.edtFileCreated.Name = "edtFileCreated";
            this.edtFileCreated.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtFileCreated.Properties.ReadOnly = true;
            this.edtFileCreated.Properties.UseReadOnlyAppearance = false;
            this.edtFileCreated.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblSize
            // 
            resources.ApplyResources(this.lblSize, "lblSize");
            this.lblSize.Name = "lblSize";
            this.lblSize.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblFileCreated
            // 
            resources.ApplyResources(this.lblFileCreated, "lblFileCreated");
            this.lblFileCreated.Name = "lblFileCreated";
            this.lblFileCreated.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtSize
            // 
            resources.ApplyResources(this.edtSize, "edtSize");
            this.edtSize.Name = "edtSize";
            this.edtSize.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtSize.Properties.ReadOnly = true;
            this.edtSize.Properties.UseReadOnlyAppearance = false;
            this.edtSize.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtShortName
            // 
            resources.ApplyResources(this.edtShortName, "edtShortName");
            this.edtShortName.Name = "edtShortName";
            this.edtShortName.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtShortName.Properties.ReadOnly = true;
            this.edtShortName.Properties.UseReadOnlyAppearance = false;
            this.edtShortName.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // labelControl6
            // 
            resources.ApplyResources(this.labelControl6, "labelControl6");
            this.labelControl6.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.labelControl6.LineVisible = true;
            this.labelControl6.Name = "labelControl6";
            this.labelControl6.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblShortName
            // 
            resources.ApplyResources(this.lblShortName, "lblShortName");
            this.lblShortName.Name = "lblShortName";
            this.lblShortName.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtRevision
            // 
            resources.ApplyResources(this.edtRevision, "edtRevision");
            this.edtRevision.Name = "edtRevision";
            this.edtRevision.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtRevision.Properties.ReadOnly = true;
            this.edtRevision.Properties.UseReadOnlyAppearance = false;
            this.edtRevision.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblRevision
            // 
            resources.ApplyResources(this.lblRevision, "lblRevision");
            this.lblRevision.Name = "lblRevision";
            this.lblRevision.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtLastSavedBy
            // 
            resources.ApplyResources(this.edtLastSavedBy, "edtLastSavedBy");
            this.edtLastSavedBy.Name = "edtLastSavedBy";
            this.edtLastSavedBy.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtLastSavedBy.Properties.ReadOnly = true;
            this.edtLastSavedBy.Properties.UseReadOnlyAppearance = false;
            this.edtLastSavedBy.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtKeywords
            // 
            resources.ApplyResources(this.edtKeywords, "edtKeywords");
            this.edtKeywords.Name = "edtKeywords";
            this.edtKeywords.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblLastSavedBy
            // 
            resources.ApplyResources(this.lblLastSavedBy, "lblLastSavedBy");
            this.lblLastSavedBy.Name = "lblLastSavedBy";
            this.lblLastSavedBy.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // labelControl4
            // 
            resources.ApplyResources(this.labelControl4, "labelControl4");
            this.labelControl4.AccessibleRole = System.Windows.Forms.AccessibleRole.StaticText;
            this.labelControl4.LineVisible = true;
            this.labelControl4.Name = "labelControl4";
            this.labelControl4.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtPrinted
            // 
            resources.ApplyResources(this.edtPrinted, "edtPrinted");
            this.edtPrinted.Name = "edtPrinted";
            this.edtPrinted.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtPrinted.Properties.ReadOnly = true;
            this.edtPrinted.Properties.UseReadOnlyAppearance = false;
            this.edtPrinted.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblPrinted
            // 
            resources.ApplyResources(this.lblPrinted, "lblPrinted");
            this.lblPrinted.Name = "lblPrinted";
            this.lblPrinted.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtTemplate
            // 
            resources.ApplyResources(this.edtTemplate, "edtTemplate");
            this.edtTemplate.Name = "edtTemplate";
            this.edtTemplate.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtTemplate.Properties.ReadOnly = true;
            this.edtTemplate.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtAccessed
            // 
            resources.ApplyResources(this.edtAccessed, "edtAccessed");
            this.edtAccessed.Name = "edtAccessed";
            this.edtAccessed.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtAccessed.Properties.ReadOnly = true;
            this.edtAccessed.Properties.UseReadOnlyAppearance = false;
            this.edtAccessed.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblTemplate
            // 
            resources.ApplyResources(this.lblTemplate, "lblTemplate");
            this.lblTemplate.Name = "lblTemplate";
            this.lblTemplate.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblAccessed
            // 
            resources.ApplyResources(this.lblAccessed, "lblAccessed");
            this.lblAccessed.Name = "lblAccessed";
            this.lblAccessed.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtModified
            // 
            resources.ApplyResources(this.edtModified, "edtModified");
            this.edtModified.Name = "edtModified";
            this.edtModified.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtModified.Properties.ReadOnly = true;
            this.edtModified.Properties.UseReadOnlyAppearance = false;
            this.edtModified.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtComments
            // 
            resources.ApplyResources(this.edtComments, "edtComments");
            this.edtComments.Name = "edtComments";
            this.edtComments.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblModified
            // 
            resources.ApplyResources(this.lblModified, "lblModified");
            this.lblModified.Name = "lblModified";
            this.lblModified.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblComments
            // 
            resources.ApplyResources(this.lblComments, "lblComments");
            this.lblComments.Name = "lblComments";
            this.lblComments.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtCreated
            // 
            resources.ApplyResources(this.edtCreated, "edtCreated");
            this.edtCreated.Name = "edtCreated";
            this.edtCreated.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
            this.edtCreated.Properties.ReadOnly = true;
            this.edtCreated.Properties.UseReadOnlyAppearance = false;
            this.edtCreated.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtCompany
            // 
            resources.ApplyResources(this.edtCompany, "edtCompany");
            this.edtCompany.Name = "edtCompany";
            this.edtCompany.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblCompany
            // 
            resources.ApplyResources(this.lblCompany, "lblCompany");
            this.lblCompany.Name = "lblCompany";
            this.lblCompany.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblCreated
            // 
            resources.ApplyResources(this.lblCreated, "lblCreated");
            this.lblCreated.Name = "lblCreated";
            this.lblCreated.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblKeywords
            // 
            resources.ApplyResources(this.lblKeywords, "lblKeywords");
            this.lblKeywords.Name = "lblKeywords";
            this.lblKeywords.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblTitle
            // 
            resources.ApplyResources(this.lblTitle, "lblTitle");
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtCategory
            // 
            resources.ApplyResources(this.edtCategory, "edtCategory");
            this.edtCategory.Name = "edtCategory";
            this.edtCategory.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblCategory
            // 
            resources.ApplyResources(this.lblCategory, "lblCategory");
            this.lblCategory.Name = "lblCategory";
            this.lblCategory.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtManager
            // 
            resources.ApplyResources(this.edtManager, "edtManager");
            this.edtManager.Name = "edtManager";
            this.edtManager.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblManager
            // 
            resources.ApplyResources(this.lblManager, "lblManager");
            this.lblManager.Name = "lblManager";
            this.lblManager.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtAuthor
            // 
            resources.ApplyResources(this.edtAuthor, "edtAuthor");
            this.edtAuthor.Name = "edtAuthor";
            this.edtAuthor.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblAuthor
            // 
            resources.ApplyResources(this.lblAuthor, "lblAuthor");
            this.lblAuthor.Name = "lblAuthor";
            this.lblAuthor.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtSubject
            // 
            resources.ApplyResources(this.edtSubject, "edtSubject");
            this.edtSubject.Name = "edtSubject";
            this.edtSubject.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // lblSubject
            // 
            resources.ApplyResources(this.lblSubject, "lblSubject");
            this.lblSubject.Name = "lblSubject";
            this.lblSubject.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // edtTitle
            // 
            resources.ApplyResources(this.edtTitle, "edtTitle");
            this.edtTitle.Name = "edtTitle";
            this.edtTitle.StyleController = this.richEditDocumentPropertiesFormLayoutControl;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.tabControlGroup,
            this.buttonsLayoutControlGroup});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(820, 436);
            this.Root.TextVisible = false;
            // 
            // tabControlGroup
            // 
            this.tabControlGroup.Location = new System.Drawing.Point(0, 0);
            this.tabControlGroup.Name = "tabControlGroup";
            this.tabControlGroup.SelectedTabPage = this.pageGeneral;
            this.tabControlGroup.Size = new System.Drawing.Size(800, 389);
            this.tabControlGroup.TabPages.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.pageGeneral,
            this.pageSummary,
            this.pageStatistics,
            this.tabCustom});
            this.tabControlGroup.SelectedPageChanged += new CYMENEX.XtraLayout.LayoutTabPageChangedEventHandler(this.TabControlGroup_SelectedPageChanged);
            this.tabControlGroup.SelectedPageChanging += new CYMENEX.XtraLayout.LayoutTabPageChangingEventHandler(this.TabControlGroup_SelectedPageChanging);
            // 
            // pageGeneral
            // 
            this.pageGeneral.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblFileNameLayoutControlItem,
            this.edtFileNameLayoutControlItem,
            this.labelControl13LayoutControlItem,
            this.lblLocationLayoutControlItem,
            this.edtLocationLayoutControlItem,
            this.lblSizeLayoutControlItem,
            this.edtSizeLayoutControlItem,
            this.labelControl6LayoutControlItem,
            this.lblShortNameLayoutControlItem,
            this.edtShortNameLayoutControlItem,
            this.lblFileCreatedLayoutControlItem,
            this.edtFileCreatedLayoutControlItem,
            this.lblFileModifiedLayoutControlItem,
            this.edtFileModifiedLayoutControlItem,
            this.lblFileAccessedLayoutControlItem,
            this.edtFileAccessedLayoutControlItem,
            this.labelControl11LayoutControlItem,
            this.lblAttributesLayoutControlItem,
            this.chkReadOnlyLayoutControlItem,
            this.chkHiddenLayoutControlItem,
            this.chkArchiveLayoutControlItem,
            this.chkSystemLayoutControlItem,
            this.emptySpaceItem2});
            this.pageGeneral.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.pageGeneral.Location = new System.Drawing.Point(0, 0);
            this.pageGeneral.Name = "pageGeneral";
            this.pageGeneral.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 76D},
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 350D},
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 350D}});
            this.pageGeneral.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            new CYMENEX.XtraLayout.RowDefinition() { Height = 22D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 17D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 22D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 22D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 17D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 22D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 22D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 22D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 22D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 17D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 24D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 24D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 89D, SizeType = System.Windows.Forms.SizeType.AutoSize}});
            this.pageGeneral.Size = new System.Drawing.Size(776, 342);
            resources.ApplyResources(this.pageGeneral, "pageGeneral");
            // 
            // lblFileNameLayoutControlItem
            // 
            this.lblFileNameLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblFileNameLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblFileNameLayoutControlItem.Control = this.lblFileName;
            this.lblFileNameLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblFileNameLayoutControlItem.Name = "lblFileNameLayoutControlItem";
            this.lblFileNameLayoutControlItem.Size = new System.Drawing.Size(76, 22);
            this.lblFileNameLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblFileNameLayoutControlItem.TextVisible = false;
            // 
            // edtFileNameLayoutControlItem
            // 
            this.edtFileNameLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtFileNameLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtFileNameLayoutControlItem.Control = this.edtFileName;
            this.edtFileNameLayoutControlItem.Location = new System.Drawing.Point(76, 0);
            this.edtFileNameLayoutControlItem.Name = "edtFileNameLayoutControlItem";
            this.edtFileNameLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtFileNameLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.edtFileNameLayoutControlItem.Size = new System.Drawing.Size(700, 22);
            this.edtFileNameLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtFileNameLayoutControlItem.TextVisible = false;
            // 
            // labelControl13LayoutControlItem
            // 
            this.labelControl13LayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl13LayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl13LayoutControlItem.Control = this.labelControl13;
            this.labelControl13LayoutControlItem.Location = new System.Drawing.Point(0, 22);
            this.labelControl13LayoutControlItem.Name = "labelControl13LayoutControlItem";
            this.labelControl13LayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 3;
            this.labelControl13LayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.labelControl13LayoutControlItem.Size = new System.Drawing.Size(776, 17);
            this.labelControl13LayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.labelControl13LayoutControlItem.TextVisible = false;
            // 
            // lblLocationLayoutControlItem
            // 
            this.lblLocationLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblLocationLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblLocationLayoutControlItem.Control = this.lblLocation;
            this.lblLocationLayoutControlItem.Location = new System.Drawing.Point(0, 39);
            this.lblLocationLayoutControlItem.Name = "lblLocationLayoutControlItem";
            this.lblLocationLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.lblLocationLayoutControlItem.Size = new System.Drawing.Size(76, 22);
            this.lblLocationLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblLocationLayoutControlItem.TextVisible = false;
            // 
            // edtLocationLayoutControlItem
            // 
            this.edtLocationLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtLocationLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtLocationLayoutControlItem.Control = this.edtLocation;
            this.edtLocationLayoutControlItem.Location = new System.Drawing.Point(76, 39);
            this.edtLocationLayoutControlItem.Name = "edtLocationLayoutControlItem";
            this.edtLocationLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtLocationLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.edtLocationLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.edtLocationLayoutControlItem.Size = new System.Drawing.Size(700, 22);
            this.edtLocationLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtLocationLayoutControlItem.TextVisible = false;
            // 
            // lblSizeLayoutControlItem
            // 
            this.lblSizeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblSizeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblSizeLayoutControlItem.Control = this.lblSize;
            this.lblSizeLayoutControlItem.Location = new System.Drawing.Point(0, 61);
            this.lblSizeLayoutControlItem.Name = "lblSizeLayoutControlItem";
            this.lblSizeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 3;
            this.lblSizeLayoutControlItem.Size = new System.Drawing.Size(76, 22);
            this.lblSizeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblSizeLayoutControlItem.TextVisible = false;
            // 
            // edtSizeLayoutControlItem
            // 
            this.edtSizeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtSizeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtSizeLayoutControlItem.Control = this.edtSize;
            this.edtSizeLayoutControlItem.Location = new System.Drawing.Point(76, 61);
            this.edtSizeLayoutControlItem.Name = "edtSizeLayoutControlItem";
            this.edtSizeLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtSizeLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.edtSizeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 3;
            this.edtSizeLayoutControlItem.Size = new System.Drawing.Size(700, 22);
            this.edtSizeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtSizeLayoutControlItem.TextVisible = false;
            // 
            // labelControl6LayoutControlItem
            // 
            this.labelControl6LayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl6LayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl6LayoutControlItem.Control = this.labelControl6;
            this.labelControl6LayoutControlItem.Location = new System.Drawing.Point(0, 83);
            this.labelControl6LayoutControlItem.Name = "labelControl6LayoutControlItem";
            this.labelControl6LayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 3;
            this.labelControl6LayoutControlItem.OptionsTableLayoutItem.RowIndex = 4;
            this.labelControl6LayoutControlItem.Size = new System.Drawing.Size(776, 17);
            this.labelControl6LayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.labelControl6LayoutControlItem.TextVisible = false;
            // 
            // lblShortNameLayoutControlItem
            // 
            this.lblShortNameLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblShortNameLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblShortNameLayoutControlItem.Control = this.lblShortName;
            this.lblShortNameLayoutControlItem.Location = new System.Drawing.Point(0, 100);
            this.lblShortNameLayoutControlItem.Name = "lblShortNameLayoutControlItem";
            this.lblShortNameLayoutControlItem.OptionsTableLayoutItem.RowIndex = 5;
            this.lblShortNameLayoutControlItem.Size = new System.Drawing.Size(76, 22);
            this.lblShortNameLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblShortNameLayoutControlItem.TextVisible = false;
            // 
            // edtShortNameLayoutControlItem
            // 
            this.edtShortNameLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtShortNameLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtShortNameLayoutControlItem.Control = this.edtShortName;
            this.edtShortNameLayoutControlItem.Location = new System.Drawing.Point(76, 100);
            this.edtShortNameLayoutControlItem.Name = "edtShortNameLayoutControlItem";
            this.edtShortNameLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtShortNameLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.edtShortNameLayoutControlItem.OptionsTableLayoutItem.RowIndex = 5;
            this.edtShortNameLayoutControlItem.Size = new System.Drawing.Size(700, 22);
            this.edtShortNameLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtShortNameLayoutControlItem.TextVisible = false;
            // 
            // lblFileCreatedLayoutControlItem
            // 
            this.lblFileCreatedLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblFileCreatedLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblFileCreatedLayoutControlItem.Control = this.lblFileCreated;
            this.lblFileCreatedLayoutControlItem.Location = new System.Drawing.Point(0, 122);
            this.lblFileCreatedLayoutControlItem.Name = "lblFileCreatedLayoutControlItem";
            this.lblFileCreatedLayoutControlItem.OptionsTableLayoutItem.RowIndex = 6;
            this.lblFileCreatedLayoutControlItem.Size = new System.Drawing.Size(76, 22);
            this.lblFileCreatedLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblFileCreatedLayoutControlItem.TextVisible = false;
            // 
            // edtFileCreatedLayoutControlItem
            // 
            this.edtFileCreatedLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtFileCreatedLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtFileCreatedLayoutControlItem.Control = this.edtFileCreated;
            this.edtFileCreatedLayoutControlItem.Location = new System.Drawing.Point(76, 122);
            this.edtFileCreatedLayoutControlItem.Name = "edtFileCreatedLayoutControlItem";
            this.edtFileCreatedLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtFileCreatedLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.edtFileCreatedLayoutControlItem.OptionsTableLayoutItem.RowIndex = 6;
            this.edtFileCreatedLayoutControlItem.Size = new System.Drawing.Size(700, 22);
            this.edtFileCreatedLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtFileCreatedLayoutControlItem.TextVisible = false;
            // 
            // lblFileModifiedLayoutControlItem
            // 
            this.lblFileModifiedLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblFileModifiedLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblFileModifiedLayoutControlItem.Control = this.lblFileModified;
            this.lblFileModifiedLayoutControlItem.Location = new System.Drawing.Point(0, 144);
            this.lblFileModifiedLayoutControlItem.Name = "lblFileModifiedLayoutControlItem";
            this.lblFileModifiedLayoutControlItem.OptionsTableLayoutItem.RowIndex = 7;
            this.lblFileModifiedLayoutControlItem.Size = new System.Drawing.Size(76, 22);
            this.lblFileModifiedLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblFileModifiedLayoutControlItem.TextVisible = false;
            // 
            // edtFileModifiedLayoutControlItem
            // 
            this.edtFileModifiedLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtFileModifiedLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtFileModifiedLayoutControlItem.Control = this.edtFileModified;
            this.edtFileModifiedLayoutControlItem.Location = new System.Drawing.Point(76, 144);
            this.edtFileModifiedLayoutControlItem.Name = "edtFileModifiedLayoutControlItem";
            this.edtFileModifiedLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtFileModifiedLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.edtFileModifiedLayoutControlItem.OptionsTableLayoutItem.RowIndex = 7;
            this.edtFileModifiedLayoutControlItem.Size = new System.Drawing.Size(700, 22);
            this.edtFileModifiedLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtFileModifiedLayoutControlItem.TextVisible = false;
            // 
            // lblFileAccessedLayoutControlItem
            // 
            this.lblFileAccessedLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblFileAccessedLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblFileAccessedLayoutControlItem.Control = this.lblFileAccessed;
            this.lblFileAccessedLayoutControlItem.Location = new System.Drawing.Point(0, 166);
            this.lblFileAccessedLayoutControlItem.Name = "lblFileAccessedLayoutControlItem";
            this.lblFileAccessedLayoutControlItem.OptionsTableLayoutItem.RowIndex = 8;
            this.lblFileAccessedLayoutControlItem.Size = new System.Drawing.Size(76, 22);
            this.lblFileAccessedLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblFileAccessedLayoutControlItem.TextVisible = false;
            // 
            // edtFileAccessedLayoutControlItem
            // 
            this.edtFileAccessedLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtFileAccessedLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtFileAccessedLayoutControlItem.Control = this.edtFileAccessed;
            this.edtFileAccessedLayoutControlItem.Location = new System.Drawing.Point(76, 166);
            this.edtFileAccessedLayoutControlItem.Name = "edtFileAccessedLayoutControlItem";
            this.edtFileAccessedLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtFileAccessedLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.edtFileAccessedLayoutControlItem.OptionsTableLayoutItem.RowIndex = 8;
            this.edtFileAccessedLayoutControlItem.Size = new System.Drawing.Size(700, 22);
            this.edtFileAccessedLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtFileAccessedLayoutControlItem.TextVisible = false;
            // 
            // labelControl11LayoutControlItem
            // 
            this.labelControl11LayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl11LayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl11LayoutControlItem.Control = this.labelControl11;
            this.labelControl11LayoutControlItem.Location = new System.Drawing.Point(0, 188);
            this.labelControl11LayoutControlItem.Name = "labelControl11LayoutControlItem";
            this.labelControl11LayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 3;
            this.labelControl11LayoutControlItem.OptionsTableLayoutItem.RowIndex = 9;
            this.labelControl11LayoutControlItem.Size = new System.Drawing.Size(776, 17);
            this.labelControl11LayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.labelControl11LayoutControlItem.TextVisible = false;
            // 
            // lblAttributesLayoutControlItem
            // 
            this.lblAttributesLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblAttributesLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblAttributesLayoutControlItem.Control = this.lblAttributes;
            this.lblAttributesLayoutControlItem.Location = new System.Drawing.Point(0, 205);
            this.lblAttributesLayoutControlItem.Name = "lblAttributesLayoutControlItem";
            this.lblAttributesLayoutControlItem.OptionsTableLayoutItem.RowIndex = 10;
            this.lblAttributesLayoutControlItem.Size = new System.Drawing.Size(76, 24);
            this.lblAttributesLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblAttributesLayoutControlItem.TextVisible = false;
            // 
            // chkReadOnlyLayoutControlItem
            // 
            this.chkReadOnlyLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.chkReadOnlyLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.chkReadOnlyLayoutControlItem.Control = this.chkReadOnly;
            this.chkReadOnlyLayoutControlItem.Location = new System.Drawing.Point(76, 205);
            this.chkReadOnlyLayoutControlItem.Name = "chkReadOnlyLayoutControlItem";
            this.chkReadOnlyLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.chkReadOnlyLayoutControlItem.OptionsTableLayoutItem.RowIndex = 10;
            this.chkReadOnlyLayoutControlItem.Size = new System.Drawing.Size(350, 24);
            this.chkReadOnlyLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.chkReadOnlyLayoutControlItem.TextVisible = false;
            // 
            // chkHiddenLayoutControlItem
            // 
            this.chkHiddenLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.chkHiddenLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.chkHiddenLayoutControlItem.Control = this.chkHidden;
            this.chkHiddenLayoutControlItem.Location = new System.Drawing.Point(426, 205);
            this.chkHiddenLayoutControlItem.Name = "chkHiddenLayoutControlItem";
            this.chkHiddenLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.chkHiddenLayoutControlItem.OptionsTableLayoutItem.RowIndex = 10;
            this.chkHiddenLayoutControlItem.Size = new System.Drawing.Size(350, 24);
            this.chkHiddenLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.chkHiddenLayoutControlItem.TextVisible = false;
            // 
            // chkArchiveLayoutControlItem
            // 
            this.chkArchiveLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.chkArchiveLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.chkArchiveLayoutControlItem.Control = this.chkArchive;
            this.chkArchiveLayoutControlItem.Location = new System.Drawing.Point(76, 229);
            this.chkArchiveLayoutControlItem.Name = "chkArchiveLayoutControlItem";
            this.chkArchiveLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.chkArchiveLayoutControlItem.OptionsTableLayoutItem.RowIndex = 11;
            this.chkArchiveLayoutControlItem.Size = new System.Drawing.Size(350, 24);
            this.chkArchiveLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.chkArchiveLayoutControlItem.TextVisible = false;
            // 
            // chkSystemLayoutControlItem
            // 
            this.chkSystemLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.chkSystemLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.chkSystemLayoutControlItem.Control = this.chkSystem;
            this.chkSystemLayoutControlItem.Location = new System.Drawing.Point(426, 229);
            this.chkSystemLayoutControlItem.Name = "chkSystemLayoutControlItem";
            this.chkSystemLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.chkSystemLayoutControlItem.OptionsTableLayoutItem.RowIndex = 11;
            this.chkSystemLayoutControlItem.Size = new System.Drawing.Size(350, 24);
            this.chkSystemLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.chkSystemLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(426, 253);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.OptionsTableLayoutItem.ColumnIndex = 2;
            this.emptySpaceItem2.OptionsTableLayoutItem.RowIndex = 12;
            this.emptySpaceItem2.Size = new System.Drawing.Size(350, 89);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // pageSummary
            // 
            this.pageSummary.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblTitleLayoutControlItem,
            this.edtTitleLayoutControlItem,
            this.lblSubjectLayoutControlItem,
            this.edtSubjectLayoutControlItem,
            this.lblAuthorLayoutControlItem,
            this.edtAuthorLayoutControlItem,
            this.lblManagerLayoutControlItem,
            this.edtManagerLayoutControlItem,
            this.lblCompanyLayoutControlItem,
            this.edtCompanyLayoutControlItem,
            this.lblCategoryLayoutControlItem,
            this.edtCategoryLayoutControlItem,
            this.lblCommentsLayoutControlItem,
            this.edtCommentsLayoutControlItem,
            this.lblTemplateLayoutControlItem,
            this.edtTemplateLayoutControlItem,
            this.lblKeywordsLayoutControlItem,
            this.edtKeywordsLayoutControlItem});
            this.pageSummary.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.pageSummary.Location = new System.Drawing.Point(0, 0);
            this.pageSummary.Name = "pageSummary";
            this.pageSummary.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 58D},
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 718D}});
            this.pageSummary.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            new CYMENEX.XtraLayout.RowDefinition() { Height = 100D, SizeType = System.Windows.Forms.SizeType.Percent},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 100D, SizeType = System.Windows.Forms.SizeType.Percent},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 24D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 24D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 24D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 24D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 24D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 122D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 24D, SizeType = System.Windows.Forms.SizeType.AutoSize}});
            this.pageSummary.Size = new System.Drawing.Size(776, 342);
            resources.ApplyResources(this.pageSummary, "pageSummary");
            // 
            // lblTitleLayoutControlItem
            // 
            this.lblTitleLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblTitleLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblTitleLayoutControlItem.Control = this.lblTitle;
            this.lblTitleLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblTitleLayoutControlItem.Name = "lblTitleLayoutControlItem";
            this.lblTitleLayoutControlItem.Size = new System.Drawing.Size(58, 38);
            this.lblTitleLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblTitleLayoutControlItem.TextVisible = false;
            // 
            // edtTitleLayoutControlItem
            // 
            this.edtTitleLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtTitleLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtTitleLayoutControlItem.Control = this.edtTitle;
            this.edtTitleLayoutControlItem.Location = new System.Drawing.Point(58, 0);
            this.edtTitleLayoutControlItem.Name = "edtTitleLayoutControlItem";
            this.edtTitleLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtTitleLayoutControlItem.Size = new System.Drawing.Size(718, 38);
            this.edtTitleLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtTitleLayoutControlItem.TextVisible = false;
            // 
            // lblSubjectLayoutControlItem
            // 
            this.lblSubjectLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblSubjectLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblSubjectLayoutControlItem.Control = this.lblSubject;
            this.lblSubjectLayoutControlItem.Location = new System.Drawing.Point(0, 38);
            this.lblSubjectLayoutControlItem.Name = "lblSubjectLayoutControlItem";
            this.lblSubjectLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.lblSubjectLayoutControlItem.Size = new System.Drawing.Size(58, 38);
            this.lblSubjectLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblSubjectLayoutControlItem.TextVisible = false;
            // 
            // edtSubjectLayoutControlItem
            // 
            this.edtSubjectLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtSubjectLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtSubjectLayoutControlItem.Control = this.edtSubject;
            this.edtSubjectLayoutControlItem.Location = new System.Drawing.Point(58, 38);
            this.edtSubjectLayoutControlItem.Name = "edtSubjectLayoutControlItem";
            this.edtSubjectLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtSubjectLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.edtSubjectLayoutControlItem.Size = new System.Drawing.Size(718, 38);
            this.edtSubjectLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtSubjectLayoutControlItem.TextVisible = false;
            // 
            // lblAuthorLayoutControlItem
            // 
            this.lblAuthorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblAuthorLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblAuthorLayoutControlItem.Control = this.lblAuthor;
            this.lblAuthorLayoutControlItem.Location = new System.Drawing.Point(0, 76);
            this.lblAuthorLayoutControlItem.Name = "lblAuthorLayoutControlItem";
            this.lblAuthorLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.lblAuthorLayoutControlItem.Size = new System.Drawing.Size(58, 24);
            this.lblAuthorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblAuthorLayoutControlItem.TextVisible = false;
            // 
            // edtAuthorLayoutControlItem
            // 
            this.edtAuthorLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtAuthorLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtAuthorLayoutControlItem.Control = this.edtAuthor;
            this.edtAuthorLayoutControlItem.Location = new System.Drawing.Point(58, 76);
            this.edtAuthorLayoutControlItem.Name = "edtAuthorLayoutControlItem";
            this.edtAuthorLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtAuthorLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.edtAuthorLayoutControlItem.Size = new System.Drawing.Size(718, 24);
            this.edtAuthorLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtAuthorLayoutControlItem.TextVisible = false;
            // 
            // lblManagerLayoutControlItem
            // 
            this.lblManagerLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblManagerLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblManagerLayoutControlItem.Control = this.lblManager;
            this.lblManagerLayoutControlItem.Location = new System.Drawing.Point(0, 100);
            this.lblManagerLayoutControlItem.Name = "lblManagerLayoutControlItem";
            this.lblManagerLayoutControlItem.OptionsTableLayoutItem.RowIndex = 3;
            this.lblManagerLayoutControlItem.Size = new System.Drawing.Size(58, 24);
            this.lblManagerLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblManagerLayoutControlItem.TextVisible = false;
            // 
            // edtManagerLayoutControlItem
            // 
            this.edtManagerLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtManagerLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtManagerLayoutControlItem.Control = this.edtManager;
            this.edtManagerLayoutControlItem.Location = new System.Drawing.Point(58, 100);
            this.edtManagerLayoutControlItem.Name = "edtManagerLayoutControlItem";
            this.edtManagerLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtManagerLayoutControlItem.OptionsTableLayoutItem.RowIndex = 3;
            this.edtManagerLayoutControlItem.Size = new System.Drawing.Size(718, 24);
            this.edtManagerLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtManagerLayoutControlItem.TextVisible = false;
            // 
            // lblCompanyLayoutControlItem
            // 
            this.lblCompanyLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblCompanyLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblCompanyLayoutControlItem.Control = this.lblCompany;
            this.lblCompanyLayoutControlItem.Location = new System.Drawing.Point(0, 124);
            this.lblCompanyLayoutControlItem.Name = "lblCompanyLayoutControlItem";
            this.lblCompanyLayoutControlItem.OptionsTableLayoutItem.RowIndex = 4;
            this.lblCompanyLayoutControlItem.Size = new System.Drawing.Size(58, 24);
            this.lblCompanyLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblCompanyLayoutControlItem.TextVisible = false;
            // 
            // edtCompanyLayoutControlItem
            // 
            this.edtCompanyLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtCompanyLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtCompanyLayoutControlItem.Control = this.edtCompany;
            this.edtCompanyLayoutControlItem.Location = new System.Drawing.Point(58, 124);
            this.edtCompanyLayoutControlItem.Name = "edtCompanyLayoutControlItem";
            this.edtCompanyLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtCompanyLayoutControlItem.OptionsTableLayoutItem.RowIndex = 4;
            this.edtCompanyLayoutControlItem.Size = new System.Drawing.Size(718, 24);
            this.edtCompanyLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtCompanyLayoutControlItem.TextVisible = false;
            // 
            // lblCategoryLayoutControlItem
            // 
            this.lblCategoryLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblCategoryLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblCategoryLayoutControlItem.Control = this.lblCategory;
            this.lblCategoryLayoutControlItem.Location = new System.Drawing.Point(0, 148);
            this.lblCategoryLayoutControlItem.Name = "lblCategoryLayoutControlItem";
            this.lblCategoryLayoutControlItem.OptionsTableLayoutItem.RowIndex = 5;
            this.lblCategoryLayoutControlItem.Size = new System.Drawing.Size(58, 24);
            this.lblCategoryLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblCategoryLayoutControlItem.TextVisible = false;
            // 
            // edtCategoryLayoutControlItem
            // 
            this.edtCategoryLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtCategoryLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtCategoryLayoutControlItem.Control = this.edtCategory;
            this.edtCategoryLayoutControlItem.Location = new System.Drawing.Point(58, 148);
            this.edtCategoryLayoutControlItem.Name = "edtCategoryLayoutControlItem";
            this.edtCategoryLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtCategoryLayoutControlItem.OptionsTableLayoutItem.RowIndex = 5;
            this.edtCategoryLayoutControlItem.Size = new System.Drawing.Size(718, 24);
            this.edtCategoryLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtCategoryLayoutControlItem.TextVisible = false;
            // 
            // lblCommentsLayoutControlItem
            // 
            this.lblCommentsLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblCommentsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Top;
            this.lblCommentsLayoutControlItem.Control = this.lblComments;
            this.lblCommentsLayoutControlItem.Location = new System.Drawing.Point(0, 196);
            this.lblCommentsLayoutControlItem.Name = "lblCommentsLayoutControlItem";
            this.lblCommentsLayoutControlItem.OptionsTableLayoutItem.RowIndex = 7;
            this.lblCommentsLayoutControlItem.Size = new System.Drawing.Size(58, 122);
            this.lblCommentsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblCommentsLayoutControlItem.TextVisible = false;
            // 
            // edtCommentsLayoutControlItem
            // 
            this.edtCommentsLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtCommentsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtCommentsLayoutControlItem.Control = this.edtComments;
            this.edtCommentsLayoutControlItem.Location = new System.Drawing.Point(58, 196);
            this.edtCommentsLayoutControlItem.Name = "edtCommentsLayoutControlItem";
            this.edtCommentsLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtCommentsLayoutControlItem.OptionsTableLayoutItem.RowIndex = 7;
            this.edtCommentsLayoutControlItem.Size = new System.Drawing.Size(718, 122);
            this.edtCommentsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtCommentsLayoutControlItem.TextVisible = false;
            // 
            // lblTemplateLayoutControlItem
            // 
            this.lblTemplateLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblTemplateLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblTemplateLayoutControlItem.Control = this.lblTemplate;
            this.lblTemplateLayoutControlItem.Location = new System.Drawing.Point(0, 318);
            this.lblTemplateLayoutControlItem.Name = "lblTemplateLayoutControlItem";
            this.lblTemplateLayoutControlItem.OptionsTableLayoutItem.RowIndex = 8;
            this.lblTemplateLayoutControlItem.Size = new System.Drawing.Size(58, 24);
            this.lblTemplateLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblTemplateLayoutControlItem.TextVisible = false;
            // 
            // edtTemplateLayoutControlItem
            // 
            this.edtTemplateLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtTemplateLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtTemplateLayoutControlItem.Control = this.edtTemplate;
            this.edtTemplateLayoutControlItem.Location = new System.Drawing.Point(58, 318);
            this.edtTemplateLayoutControlItem.Name = "edtTemplateLayoutControlItem";
            this.edtTemplateLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtTemplateLayoutControlItem.OptionsTableLayoutItem.RowIndex = 8;
            this.edtTemplateLayoutControlItem.Size = new System.Drawing.Size(718, 24);
            this.edtTemplateLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtTemplateLayoutControlItem.TextVisible = false;
            // 
            // lblKeywordsLayoutControlItem
            // 
            this.lblKeywordsLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblKeywordsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblKeywordsLayoutControlItem.Control = this.lblKeywords;
            this.lblKeywordsLayoutControlItem.Location = new System.Drawing.Point(0, 172);
            this.lblKeywordsLayoutControlItem.Name = "lblKeywordsLayoutControlItem";
            this.lblKeywordsLayoutControlItem.OptionsTableLayoutItem.RowIndex = 6;
            this.lblKeywordsLayoutControlItem.Size = new System.Drawing.Size(58, 24);
            this.lblKeywordsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblKeywordsLayoutControlItem.TextVisible = false;
            // 
            // edtKeywordsLayoutControlItem
            // 
            this.edtKeywordsLayoutControlItem.Control = this.edtKeywords;
            this.edtKeywordsLayoutControlItem.Location = new System.Drawing.Point(58, 172);
            this.edtKeywordsLayoutControlItem.Name = "edtKeywordsLayoutControlItem";
            this.edtKeywordsLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtKeywordsLayoutControlItem.OptionsTableLayoutItem.RowIndex = 6;
            this.edtKeywordsLayoutControlItem.Size = new System.Drawing.Size(718, 24);
            this.edtKeywordsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtKeywordsLayoutControlItem.TextVisible = false;
            // 
            // pageStatistics
            // 
            this.pageStatistics.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblCreatedLayoutControlItem,
            this.edtCreatedLayoutControlItem,
            this.lblModifiedLayoutControlItem,
            this.edtModifiedLayoutControlItem,
            this.lblAccessedLayoutControlItem,
            this.edtAccessedLayoutControlItem,
            this.lblPrintedLayoutControlItem,
            this.edtPrintedLayoutControlItem,
            this.labelControl4LayoutControlItem,
            this.lblLastSavedByLayoutControlItem,
            this.edtLastSavedByLayoutControlItem,
            this.lblRevisionLayoutControlItem,
            this.edtRevisionLayoutControlItem});
            this.pageStatistics.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.pageStatistics.Location = new System.Drawing.Point(0, 0);
            this.pageStatistics.Name = "pageStatistics";
            this.pageStatistics.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 87D},
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 689D}});
            this.pageStatistics.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            new CYMENEX.XtraLayout.RowDefinition() { Height = 22D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 22D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 22D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 22D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 17D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 22D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 22D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 100D, SizeType = System.Windows.Forms.SizeType.Percent}});
            this.pageStatistics.Size = new System.Drawing.Size(776, 342);
            resources.ApplyResources(this.pageStatistics, "pageStatistics");
            // 
            // lblCreatedLayoutControlItem
            // 
            this.lblCreatedLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblCreatedLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblCreatedLayoutControlItem.Control = this.lblCreated;
            this.lblCreatedLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblCreatedLayoutControlItem.Name = "lblCreatedLayoutControlItem";
            this.lblCreatedLayoutControlItem.Size = new System.Drawing.Size(87, 22);
            this.lblCreatedLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblCreatedLayoutControlItem.TextVisible = false;
            // 
            // edtCreatedLayoutControlItem
            // 
            this.edtCreatedLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtCreatedLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtCreatedLayoutControlItem.Control = this.edtCreated;
            this.edtCreatedLayoutControlItem.Location = new System.Drawing.Point(87, 0);
            this.edtCreatedLayoutControlItem.Name = "edtCreatedLayoutControlItem";
            this.edtCreatedLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtCreatedLayoutControlItem.Size = new System.Drawing.Size(689, 22);
            this.edtCreatedLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtCreatedLayoutControlItem.TextVisible = false;
            // 
            // lblModifiedLayoutControlItem
            // 
            this.lblModifiedLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblModifiedLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblModifiedLayoutControlItem.Control = this.lblModified;
            this.lblModifiedLayoutControlItem.Location = new System.Drawing.Point(0, 22);
            this.lblModifiedLayoutControlItem.Name = "lblModifiedLayoutControlItem";
            this.lblModifiedLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.lblModifiedLayoutControlItem.Size = new System.Drawing.Size(87, 22);
            this.lblModifiedLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblModifiedLayoutControlItem.TextVisible = false;
            // 
            // edtModifiedLayoutControlItem
            // 
            this.edtModifiedLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtModifiedLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtModifiedLayoutControlItem.Control = this.edtModified;
            this.edtModifiedLayoutControlItem.Location = new System.Drawing.Point(87, 22);
            this.edtModifiedLayoutControlItem.Name = "edtModifiedLayoutControlItem";
            this.edtModifiedLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtModifiedLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.edtModifiedLayoutControlItem.Size = new System.Drawing.Size(689, 22);
            this.edtModifiedLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtModifiedLayoutControlItem.TextVisible = false;
            // 
            // lblAccessedLayoutControlItem
            // 
            this.lblAccessedLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblAccessedLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblAccessedLayoutControlItem.Control = this.lblAccessed;
            this.lblAccessedLayoutControlItem.Location = new System.Drawing.Point(0, 44);
            this.lblAccessedLayoutControlItem.Name = "lblAccessedLayoutControlItem";
            this.lblAccessedLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.lblAccessedLayoutControlItem.Size = new System.Drawing.Size(87, 22);
            this.lblAccessedLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblAccessedLayoutControlItem.TextVisible = false;
            // 
            // edtAccessedLayoutControlItem
            // 
            this.edtAccessedLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtAccessedLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtAccessedLayoutControlItem.Control = this.edtAccessed;
            this.edtAccessedLayoutControlItem.Location = new System.Drawing.Point(87, 44);
            this.edtAccessedLayoutControlItem.Name = "edtAccessedLayoutControlItem";
            this.edtAccessedLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtAccessedLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.edtAccessedLayoutControlItem.Size = new System.Drawing.Size(689, 22);
            this.edtAccessedLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtAccessedLayoutControlItem.TextVisible = false;
            // 
            // lblPrintedLayoutControlItem
            // 
            this.lblPrintedLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblPrintedLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblPrintedLayoutControlItem.Control = this.lblPrinted;
            this.lblPrintedLayoutControlItem.Location = new System.Drawing.Point(0, 66);
            this.lblPrintedLayoutControlItem.Name = "lblPrintedLayoutControlItem";
            this.lblPrintedLayoutControlItem.OptionsTableLayoutItem.RowIndex = 3;
            this.lblPrintedLayoutControlItem.Size = new System.Drawing.Size(87, 22);
            this.lblPrintedLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblPrintedLayoutControlItem.TextVisible = false;
            // 
            // edtPrintedLayoutControlItem
            // 
            this.edtPrintedLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtPrintedLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtPrintedLayoutControlItem.Control = this.edtPrinted;
            this.edtPrintedLayoutControlItem.Location = new System.Drawing.Point(87, 66);
            this.edtPrintedLayoutControlItem.Name = "edtPrintedLayoutControlItem";
            this.edtPrintedLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtPrintedLayoutControlItem.OptionsTableLayoutItem.RowIndex = 3;
            this.edtPrintedLayoutControlItem.Size = new System.Drawing.Size(689, 22);
            this.edtPrintedLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtPrintedLayoutControlItem.TextVisible = false;
            // 
            // labelControl4LayoutControlItem
            // 
            this.labelControl4LayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.labelControl4LayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.labelControl4LayoutControlItem.Control = this.labelControl4;
            this.labelControl4LayoutControlItem.Location = new System.Drawing.Point(0, 88);
            this.labelControl4LayoutControlItem.Name = "labelControl4LayoutControlItem";
            this.labelControl4LayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.labelControl4LayoutControlItem.OptionsTableLayoutItem.RowIndex = 4;
            this.labelControl4LayoutControlItem.Size = new System.Drawing.Size(776, 17);
            this.labelControl4LayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.labelControl4LayoutControlItem.TextVisible = false;
            // 
            // lblLastSavedByLayoutControlItem
            // 
            this.lblLastSavedByLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblLastSavedByLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblLastSavedByLayoutControlItem.Control = this.lblLastSavedBy;
            this.lblLastSavedByLayoutControlItem.Location = new System.Drawing.Point(0, 105);
            this.lblLastSavedByLayoutControlItem.Name = "lblLastSavedByLayoutControlItem";
            this.lblLastSavedByLayoutControlItem.OptionsTableLayoutItem.RowIndex = 5;
            this.lblLastSavedByLayoutControlItem.Size = new System.Drawing.Size(87, 22);
            this.lblLastSavedByLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblLastSavedByLayoutControlItem.TextVisible = false;
            // 
            // edtLastSavedByLayoutControlItem
            // 
            this.edtLastSavedByLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtLastSavedByLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtLastSavedByLayoutControlItem.Control = this.edtLastSavedBy;
            this.edtLastSavedByLayoutControlItem.Location = new System.Drawing.Point(87, 105);
            this.edtLastSavedByLayoutControlItem.Name = "edtLastSavedByLayoutControlItem";
            this.edtLastSavedByLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtLastSavedByLayoutControlItem.OptionsTableLayoutItem.RowIndex = 5;
            this.edtLastSavedByLayoutControlItem.Size = new System.Drawing.Size(689, 22);
            this.edtLastSavedByLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtLastSavedByLayoutControlItem.TextVisible = false;
            // 
            // lblRevisionLayoutControlItem
            // 
            this.lblRevisionLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblRevisionLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblRevisionLayoutControlItem.Control = this.lblRevision;
            this.lblRevisionLayoutControlItem.Location = new System.Drawing.Point(0, 127);
            this.lblRevisionLayoutControlItem.Name = "lblRevisionLayoutControlItem";
            this.lblRevisionLayoutControlItem.OptionsTableLayoutItem.RowIndex = 6;
            this.lblRevisionLayoutControlItem.Size = new System.Drawing.Size(87, 22);
            this.lblRevisionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblRevisionLayoutControlItem.TextVisible = false;
            // 
            // edtRevisionLayoutControlItem
            // 
            this.edtRevisionLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
            this.edtRevisionLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtRevisionLayoutControlItem.Control = this.edtRevision;
            this.edtRevisionLayoutControlItem.Location = new System.Drawing.Point(87, 127);
            this.edtRevisionLayoutControlItem.Name = "edtRevisionLayoutControlItem";
            this.edtRevisionLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtRevisionLayoutControlItem.OptionsTableLayoutItem.RowIndex = 6;
            this.edtRevisionLayoutControlItem.Size = new System.Drawing.Size(689, 22);
            this.edtRevisionLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtRevisionLayoutControlItem.TextVisible = false;
            // 
            // tabCustom
            // 
            this.tabCustom.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblNameLayoutControlItem,
            this.edtNameLayoutControlItem,
            this.lstPredefinedPropertiesLayoutControlItem,
            this.modifyAddButtonslayoutControlGroup,
            this.btnDeleteLayoutControlItem,
            this.lblTypeLayoutControlItem,
            this.chkLinkLayoutControlItem,
            this.sourceValueLayoutControlGroup,
            this.editRadioGroupLayoutControlGroup,
            this.typeLinkLayoutControlGroup,
            this.lblPropertiesLayoutControlItem,
            this.gridLayoutControlItem});
            this.tabCustom.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.tabCustom.Location = new System.Drawing.Point(0, 0);
            this.tabCustom.Name = "tabCustom";
            this.tabCustom.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 75D},
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 450D},
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 93D},
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 158D}});
            this.tabCustom.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            new CYMENEX.XtraLayout.RowDefinition() { Height = 27D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 80D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 24D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 36D, SizeType = System.Windows.Forms.SizeType.AutoSize},
            new CYMENEX.XtraLayout.RowDefinition() { Height = 175D, SizeType = System.Windows.Forms.SizeType.AutoSize}});
            this.tabCustom.Size = new System.Drawing.Size(776, 342);
            resources.ApplyResources(this.tabCustom, "tabCustom");
            // 
            // lblNameLayoutControlItem
            // 
            this.lblNameLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblNameLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblNameLayoutControlItem.Control = this.lblName;
            this.lblNameLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblNameLayoutControlItem.Name = "lblNameLayoutControlItem";
            this.lblNameLayoutControlItem.Size = new System.Drawing.Size(75, 27);
            this.lblNameLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblNameLayoutControlItem.TextVisible = false;
            // 
            // edtNameLayoutControlItem
            // 
            this.edtNameLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.edtNameLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.edtNameLayoutControlItem.Control = this.edtName;
            this.edtNameLayoutControlItem.Location = new System.Drawing.Point(75, 0);
            this.edtNameLayoutControlItem.Name = "edtNameLayoutControlItem";
            this.edtNameLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtNameLayoutControlItem.Size = new System.Drawing.Size(450, 27);
            this.edtNameLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtNameLayoutControlItem.TextVisible = false;
            // 
            // lstPredefinedPropertiesLayoutControlItem
            // 
            this.lstPredefinedPropertiesLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lstPredefinedPropertiesLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lstPredefinedPropertiesLayoutControlItem.Control = this.lstPredefinedProperties;
            this.lstPredefinedPropertiesLayoutControlItem.Location = new System.Drawing.Point(75, 27);
            this.lstPredefinedPropertiesLayoutControlItem.Name = "lstPredefinedPropertiesLayoutControlItem";
            this.lstPredefinedPropertiesLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lstPredefinedPropertiesLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.lstPredefinedPropertiesLayoutControlItem.Size = new System.Drawing.Size(450, 80);
            this.lstPredefinedPropertiesLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lstPredefinedPropertiesLayoutControlItem.TextVisible = false;
            //  
            // modifyAddButtonslayoutControlGroup
            // 
            this.modifyAddButtonslayoutControlGroup.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.False;
            this.modifyAddButtonslayoutControlGroup.GroupBordersVisible = false;
            this.modifyAddButtonslayoutControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.btnModifyLayoutControlItem,
            this.btnAddLayoutControlItem});
            this.modifyAddButtonslayoutControlGroup.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.modifyAddButtonslayoutControlGroup.Location = new System.Drawing.Point(618, 0);
            this.modifyAddButtonslayoutControlGroup.Name = "modifyAddButtonslayoutControlGroup";
            this.modifyAddButtonslayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 79D},
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 79D}});
            this.modifyAddButtonslayoutControlGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            new CYMENEX.XtraLayout.RowDefinition() { Height = 27D, SizeType = System.Windows.Forms.SizeType.AutoSize}});
            this.modifyAddButtonslayoutControlGroup.OptionsTableLayoutItem.ColumnIndex = 3;
            this.modifyAddButtonslayoutControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.modifyAddButtonslayoutControlGroup.Size = new System.Drawing.Size(158, 27);
            this.modifyAddButtonslayoutControlGroup.TextVisible = false;
            // 
            // btnModifyLayoutControlItem
            // 
            this.btnModifyLayoutControlItem.Control = this.btnModify;
            this.btnModifyLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.btnModifyLayoutControlItem.Name = "btnModifyLayoutControlItem";
            this.btnModifyLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnModifyLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnModifyLayoutControlItem.TextVisible = false;
            // 
            // btnAddLayoutControlItem
            // 
            this.btnAddLayoutControlItem.Control = this.btnAdd;
            this.btnAddLayoutControlItem.Location = new System.Drawing.Point(79, 0);
            this.btnAddLayoutControlItem.Name = "btnAddLayoutControlItem";
            this.btnAddLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.btnAddLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnAddLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnAddLayoutControlItem.TextVisible = false;
            // 
            // btnDeleteLayoutControlItem
            // 
            this.btnDeleteLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.btnDeleteLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Top;
            this.btnDeleteLayoutControlItem.Control = this.btnDelete;
            this.btnDeleteLayoutControlItem.Location = new System.Drawing.Point(618, 27);
            this.btnDeleteLayoutControlItem.Name = "btnDeleteLayoutControlItem";
            this.btnDeleteLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 3;
            this.btnDeleteLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
            this.btnDeleteLayoutControlItem.Size = new System.Drawing.Size(158, 80);
            this.btnDeleteLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnDeleteLayoutControlItem.TextVisible = false;
            // 
            // lblTypeLayoutControlItem
            // 
            this.lblTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.lblTypeLayoutControlItem.Control = this.lblType;
            this.lblTypeLayoutControlItem.Location = new System.Drawing.Point(0, 107);
            this.lblTypeLayoutControlItem.Name = "lblTypeLayoutControlItem";
            this.lblTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.lblTypeLayoutControlItem.Size = new System.Drawing.Size(75, 24);
            this.lblTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblTypeLayoutControlItem.TextVisible = false;
            // 
            // chkLinkLayoutControlItem
            // 
            this.chkLinkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.chkLinkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.chkLinkLayoutControlItem.Control = this.chkLink;
            this.chkLinkLayoutControlItem.Location = new System.Drawing.Point(525, 131);
            this.chkLinkLayoutControlItem.Name = "chkLinkLayoutControlItem";
            this.chkLinkLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.chkLinkLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
            this.chkLinkLayoutControlItem.OptionsTableLayoutItem.RowIndex = 3;
            this.chkLinkLayoutControlItem.Size = new System.Drawing.Size(251, 36);
            this.chkLinkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.chkLinkLayoutControlItem.TextVisible = false;
            // 
            // sourceValueLayoutControlGroup
            // 
            this.sourceValueLayoutControlGroup.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.False;
            this.sourceValueLayoutControlGroup.GroupBordersVisible = false;
            this.sourceValueLayoutControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblValueLayoutControlItem,
            this.lblSourceLayoutControlItem});
            this.sourceValueLayoutControlGroup.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.sourceValueLayoutControlGroup.Location = new System.Drawing.Point(0, 131);
            this.sourceValueLayoutControlGroup.Name = "sourceValueLayoutControlGroup";
            this.sourceValueLayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 34D},
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 41D}});
            this.sourceValueLayoutControlGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            new CYMENEX.XtraLayout.RowDefinition() { Height = 36D, SizeType = System.Windows.Forms.SizeType.AutoSize}});
            this.sourceValueLayoutControlGroup.OptionsTableLayoutItem.RowIndex = 3;
            this.sourceValueLayoutControlGroup.Size = new System.Drawing.Size(75, 36);
            this.sourceValueLayoutControlGroup.TextVisible = false;
            // 
            // lblValueLayoutControlItem
            // 
            this.lblValueLayoutControlItem.Control = this.lblValue;
            this.lblValueLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.lblValueLayoutControlItem.Name = "lblValueLayoutControlItem";
            this.lblValueLayoutControlItem.Size = new System.Drawing.Size(34, 36);
            this.lblValueLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblValueLayoutControlItem.TextVisible = false;
            // 
            // lblSourceLayoutControlItem
            // 
            this.lblSourceLayoutControlItem.Control = this.lblSource;
            this.lblSourceLayoutControlItem.Location = new System.Drawing.Point(34, 0);
            this.lblSourceLayoutControlItem.Name = "lblSourceLayoutControlItem";
            this.lblSourceLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.lblSourceLayoutControlItem.Size = new System.Drawing.Size(41, 36);
            this.lblSourceLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblSourceLayoutControlItem.TextVisible = false;
            //   
            // editRadioGroupLayoutControlGroup
            // 
            this.editRadioGroupLayoutControlGroup.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.False;
            this.editRadioGroupLayoutControlGroup.GroupBordersVisible = false;
            this.editRadioGroupLayoutControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.edtLinkNameLayoutControlItem,
            this.rgrpYesNoLayoutControlItem,
            this.edtValueLayoutControlItem});
            this.editRadioGroupLayoutControlGroup.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
            this.editRadioGroupLayoutControlGroup.Location = new System.Drawing.Point(75, 131);
            this.editRadioGroupLayoutControlGroup.Name = "editRadioGroupLayoutControlGroup";
            this.editRadioGroupLayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 150D},
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 150D},
            new CYMENEX.XtraLayout.ColumnDefinition() { SizeType = System.Windows.Forms.SizeType.AutoSize, Width = 150D}});
            this.editRadioGroupLayoutControlGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            new CYMENEX.XtraLayout.RowDefinition() { Height = 36D, SizeType = System.Windows.Forms.SizeType.AutoSize}});
            this.editRadioGroupLayoutControlGroup.OptionsTableLayoutItem.ColumnIndex = 1;
            this.editRadioGroupLayoutControlGroup.OptionsTableLayoutItem.RowIndex = 3;
            this.editRadioGroupLayoutControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.editRadioGroupLayoutControlGroup.Size = new System.Drawing.Size(450, 36);
            this.editRadioGroupLayoutControlGroup.TextVisible = false;
            // 
            // edtLinkNameLayoutControlItem
            // 
            this.edtLinkNameLayoutControlItem.Control = this.edtLinkName;
            this.edtLinkNameLayoutControlItem.Location = new System.Drawing.Point(300, 0);
            this.edtLinkNameLayoutControlItem.Name = "edtLinkNameLayoutControlItem";
            this.edtLinkNameLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
            this.edtLinkNameLayoutControlItem.Size = new System.Drawing.Size(150, 36);
            this.edtLinkNameLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtLinkNameLayoutControlItem.TextVisible = false;
            // 
            // rgrpYesNoLayoutControlItem
            // 
            this.rgrpYesNoLayoutControlItem.Control = this.rgrpYesNo;
            this.rgrpYesNoLayoutControlItem.Location = new System.Drawing.Point(150, 0);
            this.rgrpYesNoLayoutControlItem.Name = "rgrpYesNoLayoutControlItem";
            this.rgrpYesNoLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.rgrpYesNoLayoutControlItem.Size = new System.Drawing.Size(150, 36);
            this.rgrpYesNoLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.rgrpYesNoLayoutControlItem.TextVisible = false;
            // 
            // edtValueLayoutControlItem
            // 
            this.edtValueLayoutControlItem.Control = this.edtValue;
            this.edtValueLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.edtValueLayoutControlItem.Name = "edtValueLayoutControlItem";
            this.edtValueLayoutControlItem.Size = new System.Drawing.Size(150, 36);
            this.edtValueLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtValueLayoutControlItem.TextVisible = false;
            // 
            // typeLinkLayoutControlGroup
            // 
            this.typeLinkLayoutControlGroup.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.False;
            this.typeLinkLayoutControlGroup.GroupBordersVisible = false;
            this.typeLinkLayoutControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.edtTypeLayoutControlItem});
            this.typeLinkLayoutControlGroup.Location = new System.Drawing.Point(75, 107);
            this.typeLinkLayoutControlGroup.Name = "typeLinkLayoutControlGroup";
            this.typeLinkLayoutControlGroup.OptionsTableLayoutItem.ColumnIndex = 1;
            this.typeLinkLayoutControlGroup.OptionsTableLayoutItem.RowIndex = 2;
            this.typeLinkLayoutControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.typeLinkLayoutControlGroup.Size = new System.Drawing.Size(450, 24);
            this.typeLinkLayoutControlGroup.TextVisible = false;
            // 
            // edtTypeLayoutControlItem
            // 
            this.edtTypeLayoutControlItem.Control = this.edtType;
            this.edtTypeLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.edtTypeLayoutControlItem.Name = "edtTypeLayoutControlItem";
            this.edtTypeLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.edtTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
            this.edtTypeLayoutControlItem.Size = new System.Drawing.Size(450, 24);
            this.edtTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.edtTypeLayoutControlItem.TextVisible = false;
            // 
            // lblPropertiesLayoutControlItem
            // 
            this.lblPropertiesLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.lblPropertiesLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Top;
            this.lblPropertiesLayoutControlItem.Control = this.lblProperties;
            this.lblPropertiesLayoutControlItem.Location = new System.Drawing.Point(0, 167);
            this.lblPropertiesLayoutControlItem.Name = "lblPropertiesLayoutControlItem";
            this.lblPropertiesLayoutControlItem.OptionsTableLayoutItem.RowIndex = 4;
            this.lblPropertiesLayoutControlItem.Size = new System.Drawing.Size(75, 175);
            this.lblPropertiesLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.lblPropertiesLayoutControlItem.TextVisible = false;
            // 
            // gridLayoutControlItem
            // 
            this.gridLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.gridLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.gridLayoutControlItem.Control = this.grid;
            this.gridLayoutControlItem.Location = new System.Drawing.Point(75, 167);
            this.gridLayoutControlItem.Name = "gridLayoutControlItem";
            this.gridLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
            this.gridLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 3;
            this.gridLayoutControlItem.OptionsTableLayoutItem.RowIndex = 4;
            this.gridLayoutControlItem.Size = new System.Drawing.Size(701, 175);
            this.gridLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.gridLayoutControlItem.TextVisible = false;
            // 
            // buttonsLayoutControlGroup
            // 
            this.buttonsLayoutControlGroup.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.False;
            this.buttonsLayoutControlGroup.GroupBordersVisible = false;
            this.buttonsLayoutControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
            this.buttonsLayoutControlGroup.Location = new System.Drawing.Point(0, 389);
            this.buttonsLayoutControlGroup.Name = "buttonsLayoutControlGroup";
            this.buttonsLayoutControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.buttonsLayoutControlGroup.Size = new System.Drawing.Size(800, 27);
            this.buttonsLayoutControlGroup.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            this.btnOkLayoutControlItem.Location = new System.Drawing.Point(642, 0);
            this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
            this.btnOkLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnOkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnOkLayoutControlItem.TextVisible = false;
            // 
            // btnCancelLayoutControlItem
            // 
            this.btnCancelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.btnCancelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnCancelLayoutControlItem.Control = this.btnCancel;
            this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(721, 0);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(642, 27);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // RichEditDocumentPropertiesForm
            // 
            this.AcceptButton = this.btnOk;
            this.AccessibleRole = System.Windows.Forms.AccessibleRole.Window;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.richEditDocumentPropertiesFormLayoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RichEditDocumentPropertiesForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.richEditDocumentPropertiesFormLayoutControl)).EndInit();
            this.richEditDocumentPropertiesFormLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLink.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLinkName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgrpYesNo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValue.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstPredefinedProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSystem.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHidden.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkArchive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReadOnly.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileAccessed.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLocation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtShortName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRevision.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLastSavedBy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtKeywords.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPrinted.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtTemplate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAccessed.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtModified.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtComments.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCreated.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCompany.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCategory.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtManager.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAuthor.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageGeneral)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFileNameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileNameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelControl13LayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLocationLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLocationLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSizeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSizeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelControl6LayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblShortNameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtShortNameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFileCreatedLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileCreatedLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFileModifiedLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileModifiedLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFileAccessedLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtFileAccessedLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelControl11LayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAttributesLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkReadOnlyLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkHiddenLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkArchiveLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkSystemLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTitleLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtTitleLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSubjectLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtSubjectLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAuthorLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAuthorLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblManagerLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtManagerLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCompanyLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCompanyLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCategoryLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCategoryLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCommentsLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCommentsLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTemplateLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtTemplateLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblKeywordsLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtKeywordsLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pageStatistics)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblCreatedLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtCreatedLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblModifiedLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtModifiedLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblAccessedLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtAccessedLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPrintedLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtPrintedLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelControl4LayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblLastSavedByLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLastSavedByLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblRevisionLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRevisionLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabCustom)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblNameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtNameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lstPredefinedPropertiesLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.modifyAddButtonslayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnModifyLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnAddLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnDeleteLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkLinkLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sourceValueLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblValueLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblSourceLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.editRadioGroupLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtLinkNameLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.rgrpYesNoLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtValueLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.typeLinkLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtTypeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblPropertiesLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.buttonsLayoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
