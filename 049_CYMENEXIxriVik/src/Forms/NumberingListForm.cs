/*
 * Shows three gallery tabs of list styles (bulleted, simple numbered and multilevel) and passes
 * the user's pick to a NumberingListFormController, which applies it when OK is clicked or an item
 * is double-clicked. The constructor creates the controller, builds the designer controls,
 * preselects a tab and item from the current selection, and then binds the two check edits to
 * controller properties. Each tab's Tag holds its gallery, so tab-change handlers can move the
 * double-click and index handlers to the shown gallery and carry the selected index across.
 * Customize opens a bulleted or numbering dialog through controller callbacks, chosen by the
 * current tab.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using CYMENEX.IxriVik.Design;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.XtraEditors;
using CYMENEX.XtraLayout;
using CYMENEX.Utils.Menu;
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.Internal;
using CYMENEX.Utils;
using CYMENEX.Office.Utils;
using CYMENEX.Office;
using CYMENEX.Office.Model;
namespace CYMENEX.IxriVik.Forms {
    public class NumberingListForm : XtraForm, IFormOwner, IDXMenuManagerProvider {
        /// <summary>
        /// Set once from the constructor parameters; the casts below expect it to be a
        /// RichEditControl whose InnerControl is an InnerRichEditDocumentServer.
        /// </summary>
        readonly IRichEditControl control;
        readonly NumberingListFormController controller;
        IContainer components;
        protected SimpleButton btnOk;
        protected LayoutControl numberingListFormLayoutControl;
        protected SimpleButton btnCancel;
        protected CheckEdit continuePreviousListCheckEdit;
        protected CheckEdit restartNumberingCheckEdit;
        protected SimpleButton btnCustomize;
        protected NumberingListBox bulletedListBox;
        protected NumberingListBox outlineNumberedListBox;
        protected NumberingListBox numberedListBox;
        LayoutControlGroup Root;
        protected TabbedControlGroup tabControlGroup;
        protected LayoutControlGroup tabBulleted;
        LayoutControlItem bulletedListBoxLayoutControlItem;
        protected LayoutControlGroup tabNumbered;
        LayoutControlItem numberedListBoxLayoutControlItem;
        protected LayoutControlGroup tabOutlineNumbered;
        LayoutControlItem tabOutlineNumberedLayoutControlItem;
        LayoutControlItem btnCustomizeLayoutControlItem;
        LayoutControlItem restartNumberingCheckEditLayoutControlItem;
        LayoutControlItem continuePreviousListCheckEditLayoutControlItem;
        LayoutControlItem btnOkLayoutControlItem;
        LayoutControlItem btnCancelLayoutControlItem;
        EmptySpaceItem emptySpaceItem1;
        /// <summary>
        /// Only builds the designer controls, so control and controller stay null and any member
        /// that uses them would fail.
        /// </summary>
        NumberingListForm() {
            InitializeComponent();
        }
        public NumberingListForm(NumberingListFormControllerParameters controllerParameters) {
            Guard.ArgumentNotNull(controllerParameters, "controllerParameters");
            this.control = controllerParameters.Control;
            this.controller = CreateController(controllerParameters);
            // The order matters here: InitializeTabs and the data bindings below reach controls
            // that exist only after InitializeComponent has run.
            InitializeComponent();
            InitializeTabs();
            // Both check edits take Enabled from RestartAndContinueEnabled and Checked from their
            // own controller property, bound by name. The designer gives both RadioGroupIndex 1.
            restartNumberingCheckEdit.DataBindings.Add("Enabled", this.controller, "RestartAndContinueEnabled");
            restartNumberingCheckEdit.DataBindings.Add("Checked", this.controller, "RestartNumbering");
            continuePreviousListCheckEdit.DataBindings.Add("Enabled", this.controller, "RestartAndContinueEnabled");
            continuePreviousListCheckEdit.DataBindings.Add("Checked", this.controller, "ContinuePreviousList");
        }
        public CYMENEX.IxriVik.Model.ParagraphList Paragraphs { get { return Controller.Paragraphs; } }
        public NumberingListFormController Controller { get { return controller; } }
        /// <summary>
        /// Reads the gallery that InitializeTabsCore stored in the selected tab's Tag, so it needs
        /// a selected tab and a Tag that is a NumberingListBox.
        /// </summary>
        protected internal NumberingListBox ActiveGallery { get { return (NumberingListBox)tabControlGroup.SelectedTabPage.Tag; } }
        public IRichEditControl Control { get { return control; } }
        public DocumentModelUnitConverter UnitConverter { get { return ((InnerRichEditDocumentServer)Control.InnerControl).DocumentModel.UnitConverter; } }
        protected internal NumberingListFormController CreateController(NumberingListFormControllerParameters controllerParameters) {
            return new NumberingListFormController(controllerParameters);
        }
        /// <summary>
        /// If the selection's list type is not allowed, the tab for the allowed type is shown, and
        /// abstractList is set to null so that gallery starts with no preselected list. With no
        /// list in the selection, the bulleted tab opens.
        /// </summary>
        protected internal virtual void InitializeTabs() {
            InitializeTabsCore();
            // The designer-chosen tab is cleared before the handlers are attached. The selection
            // made below is then a change from no page, which OnSelectedPageChanged treats as
            // starting at index 0.
            tabControlGroup.SelectedTabPage = null;
            tabControlGroup.SelectedPageChanging += OnSelectedPageChanging;
            tabControlGroup.SelectedPageChanged += OnSelectedPageChanged;
            numberedListBox.SelectedIndexChanged += NumberedListBox_SelectedIndexChanged;
            outlineNumberedListBox.SelectedIndexChanged += OutlineNumberedListBox_SelectedIndexChanged;
            bulletedListBox.SelectedIndexChanged += BulletedListBox_SelectedIndexChanged;
            AbstractNumberingList abstractList = Controller.GetSelectedAbstractNumberingList();
            if (abstractList != null) {
                NumberingType type = Controller.GetNumberingType(abstractList);
                NumberingType lastValidType = Controller.GetAllowedNumberingType(type);
                if (lastValidType != type)
                    abstractList = null;
                tabControlGroup.SelectedTabPage = GetTabPage(lastValidType);
            }
            else
                tabControlGroup.SelectedTabPage = tabBulleted;
            // Runs after the tab is chosen, so ActiveGallery is the gallery of that tab.
            ActiveGallery.SelectedAbstractList = abstractList;
        }
        /// <summary>
        /// Each of the three galleries reports its current list to Controller.NewAbstractList,
        /// whether or not its tab is shown.
        /// </summary>
        void BulletedListBox_SelectedIndexChanged(object sender, EventArgs e) {
            Controller.NewAbstractList = bulletedListBox.SelectedAbstractList;
        }
        void OutlineNumberedListBox_SelectedIndexChanged(object sender, EventArgs e) {
            Controller.NewAbstractList = outlineNumberedListBox.SelectedAbstractList;
        }
        void NumberedListBox_SelectedIndexChanged(object sender, EventArgs e) {
            Controller.NewAbstractList = numberedListBox.SelectedAbstractList;
        }
        protected internal void InitializeTabsCore() {
            // Tabs for list kinds that the document capabilities forbid are disabled. Their
            // galleries are still initialized and tagged.
            NumberingOptions capabilities = ((InnerRichEditDocumentServer)Control.InnerControl).Options.DocumentCapabilities.Numbering;
            tabBulleted.PageEnabled = capabilities.BulletedAllowed;
            tabNumbered.PageEnabled = capabilities.SimpleAllowed;
            tabOutlineNumbered.PageEnabled = capabilities.MultiLevelAllowed;
            bulletedListBox.InitializeControl((RichEditControl)control, NumberingType.Bullet, Controller.LevelIndex);
            numberedListBox.InitializeControl((RichEditControl)control, NumberingType.Simple, Controller.LevelIndex);
            outlineNumberedListBox.InitializeControl((RichEditControl)control, NumberingType.MultiLevel, Controller.LevelIndex);
            tabBulleted.Tag = bulletedListBox;
            tabNumbered.Tag = numberedListBox;
            tabOutlineNumbered.Tag = outlineNumberedListBox;
        }
        /// <summary>
        /// Values other than MultiLevel or Simple fall back to the bulleted tab.
        /// </summary>
        protected internal LayoutGroup GetTabPage(NumberingType type) {
            switch (type) {
                case NumberingType.MultiLevel:
                    return tabOutlineNumbered;
                case NumberingType.Simple:
                    return tabNumbered;
                case NumberingType.Bullet:
                default:
                    return tabBulleted;
            }
        }
        /// <summary>
        /// The reverse of GetTabPage. Any page that is neither bulleted nor numbered, null
        /// included, maps to MultiLevel.
        /// </summary>
        NumberingType GetNumberingType(LayoutGroup page) {
            if (page == tabBulleted)
                return NumberingType.Bullet;
            else if (page == tabNumbered)
                return NumberingType.Simple;
            else
                return NumberingType.MultiLevel;
        }
        void OnOkClick(object sender, EventArgs e) {
            // With nothing selected in the shown gallery, the dialog closes as Cancel and no
            // changes are applied. This overrides the OK result set on btnOk.
            if (ActiveGallery.SelectedIndex == -1) {
                DialogResult = DialogResult.Cancel;
                return;
            }
            Controller.ApplyChanges();
            DialogResult = DialogResult.OK;
        }
        /// <summary>
        /// Callers need a selection, because index -1 falls outside the control collection.
        /// </summary>
        protected internal SimpleRichEditControl GetSelectedSimpleControl() {
            return ActiveGallery.GetControls()[ActiveGallery.SelectedIndex];
        }
        /// <summary>
        /// The bulleted tab shows BulletedListForm directly. The numbered and outline tabs go
        /// through the controller, which calls back into ShowNumberingListForm.
        /// </summary>
        void OnCustomizeClick(object sender, EventArgs e) {
            Action<AbstractNumberingList, ListLevelCollection<ListLevel>> showNumberingListForm;
            if (IsBulletedTabSelected())
                showNumberingListForm = ShowBulletedListForm;
            else
                showNumberingListForm = ShowNumberingListForm;
            Controller.ShowCustomizeForm(showNumberingListForm);
        }
        void ShowBulletedListForm(AbstractNumberingList source, ListLevelCollection<ListLevel> levels) {
            using (BulletedListForm form = new BulletedListForm(levels, Controller.LevelIndex, (RichEditControl)control, this)) {
                form.LookAndFeel.ParentLookAndFeel = LookAndFeel;
                if (FormTouchUIAdapter.ShowDialog(form, this) == DialogResult.OK)
                    Controller.ApplyChanges();
            }
        }
        void ShowNumberingListForm(AbstractNumberingList source, ListLevelCollection<ListLevel> levels) {
            // The multilevel flag is true on every tab except the numbered one, so the outline tab
            // gets MultiLevelNumberingListForm.
            Controller.ShowNumberingListFormCore(source, levels, !IsNumberedTabSelected(), ShowNumberingListFormBase);
        }
        /// <summary>
        /// Returns true only when the dialog ends with OK. The using block disposes the form on
        /// both paths.
        /// </summary>
        bool ShowNumberingListFormBase(ListLevelCollection<ListLevel> listLevels, int firstParagraphStartIndex, bool multiLevels) {
            using (NumberingListFormsBase form = CreateNumberingListFormCore(listLevels, firstParagraphStartIndex, multiLevels)) {
                form.LookAndFeel.ParentLookAndFeel = LookAndFeel;
                if (FormTouchUIAdapter.ShowDialog(form, this) == DialogResult.OK)
                    return true;
            }
            return false;
        }
        NumberingListFormsBase CreateNumberingListFormCore(ListLevelCollection<ListLevel> listLevels, int firstParagraphStartIndex, bool multiLevels) {
            if (multiLevels)
                return new MultiLevelNumberingListForm(listLevels, Controller.LevelIndex, (RichEditControl)control, firstParagraphStartIndex, this);
            else
                return new SimpleNumberingListForm(listLevels, Controller.LevelIndex, (RichEditControl)control, firstParagraphStartIndex, this);
        }
        bool IsNumberedTabSelected() {
            return tabControlGroup.SelectedTabPage == tabNumbered;
        }
        bool IsOutlineNumberedTabSelected() {
            return tabControlGroup.SelectedTabPage == tabOutlineNumbered;
        }
        bool IsBulletedTabSelected() {
            return tabControlGroup.SelectedTabPage == tabBulleted;
        }
        /// <summary>
        /// Carries the index from the previous gallery to the new one, capped at the new gallery's
        /// last item. For example, index 5 moving to a gallery of 4 controls gives 3. With no
        /// previous page, the new gallery starts at 0. With 0 controls the cap is -1, so nothing is
        /// selected.
        /// </summary>
        void OnSelectedPageChanged(object sender, LayoutTabPageChangedEventArgs e) {
            Controller.NewListType = GetNumberingType(e.Page);
            NumberingListBox gallery = (NumberingListBox)e.Page.Tag;
            SubscribeGalleryEvents(gallery);
            int selectIndex;
            if (e.PrevPage != null)
                selectIndex = ((NumberingListBox)e.PrevPage.Tag).SelectedIndex;
            else
                selectIndex = 0;
            int maxChoiceVariants = gallery.GetControls().Count - 1;
            if (selectIndex > maxChoiceVariants)
                gallery.SelectedIndex = maxChoiceVariants;
            else
                gallery.SelectedIndex = selectIndex;
        }
        /// <summary>
        /// Handlers are removed from the gallery on e.Page before OnSelectedPageChanged adds them
        /// back to the new page. Removing a handler that was never added does nothing, so galleries
        /// do not collect duplicate handlers.
        /// </summary>
        void OnSelectedPageChanging(object sender, LayoutTabPageChangingEventArgs e) {
            UnsubscribeGalleryEvents((NumberingListBox)e.Page.Tag);
        }
        protected internal virtual void SubscribeGalleryEvents(NumberingListBox gallery) {
            gallery.MouseDoubleClick += OnActiveGalleryMouseDoubleClick;
            gallery.SelectedIndexChanged += OnSelectedIndexChanged;
        }
        protected internal virtual void UnsubscribeGalleryEvents(NumberingListBox gallery) {
            gallery.MouseDoubleClick -= OnActiveGalleryMouseDoubleClick;
            gallery.SelectedIndexChanged -= OnSelectedIndexChanged;
        }
        /// <summary>
        /// A double-click applies the change and closes with OK only when the gallery reports the
        /// click landed on its items. A click on empty space is ignored.
        /// </summary>
        void OnActiveGalleryMouseDoubleClick(object sender, MouseEventArgs e) {
            if (((NumberingListBox)sender).isMouseClickInItems) {
                Controller.ApplyChanges();
                DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// Customize is disabled when nothing is selected (-1) or the first item is selected. It is
        /// enabled from index 1 onward.
        /// </summary>
        void OnSelectedIndexChanged(object sender, EventArgs e) {
            if (((NumberingListBox)sender).SelectedIndex < 1)
                btnCustomize.Enabled = false;
            else
                btnCustomize.Enabled = true;
        }
        /// <summary>
        /// Only the shown tab's gallery holds the subscriptions, so only that one is detached. This
        /// assumes a tab is still selected.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                NumberingListBox gallery = tabControlGroup.SelectedTabPage.Tag as NumberingListBox;
                if (gallery != null)
                    UnsubscribeGalleryEvents(gallery);
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        void IFormOwner.Hide() {
            Hide();
        }
        void IFormOwner.Show() {
            Show();
        }
        void IFormOwner.Close() {
            Close();
        }
        /// <summary>
        /// Returns null when the control is not a RichEditControl.
        /// </summary>
        IDXMenuManager IDXMenuManagerProvider.MenuManager {
            get {
                RichEditControl editor = control as RichEditControl;
                if (editor != null)
                    return editor.MenuManager;
                else
                    return null;
            }
        }
        /// <summary>
        /// Designer layout. OK and Cancel are the dialog's accept and cancel buttons, and each
        /// gallery's items are 120 high. Captions and sizes come from the localized resources.
        /// </summary>
        void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(NumberingListForm));
            this.btnOk = new CYMENEX.XtraEditors.SimpleButton();
            this.numberingListFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
            this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
            this.continuePreviousListCheckEdit = new CYMENEX.XtraEditors.CheckEdit();
            this.restartNumberingCheckEdit = new CYMENEX.XtraEditors.CheckEdit();
            this.btnCustomize = new CYMENEX.XtraEditors.SimpleButton();
            this.bulletedListBox = new CYMENEX.IxriVik.Design.NumberingListBox();
            this.outlineNumberedListBox = new CYMENEX.IxriVik.Design.NumberingListBox();
            this.numberedListBox = new CYMENEX.IxriVik.Design.NumberingListBox();
            this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.tabControlGroup = new CYMENEX.XtraLayout.TabbedControlGroup();
            this.tabBulleted = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.bulletedListBoxLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.tabNumbered = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.numberedListBoxLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.tabOutlineNumbered = new CYMENEX.XtraLayout.LayoutControlGroup();
            this.tabOutlineNumberedLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnCustomizeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.restartNumberingCheckEditLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.continuePreviousListCheckEditLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnOkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.numberingListFormLayoutControl)).BeginInit();
            this.numberingListFormLayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.continuePreviousListCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.restartNumberingCheckEdit.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bulletedListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.outlineNumberedListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberedListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabBulleted)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bulletedListBoxLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabNumbered)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberedListBoxLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabOutlineNumbered)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabOutlineNumberedLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCustomizeLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.restartNumberingCheckEditLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.continuePreviousListCheckEditLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.AutoWidthInLayoutControl = true;
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.Name = "btnOk";
            this.btnOk.StyleController = this.numberingListFormLayoutControl;
            this.btnOk.Click += new System.EventHandler(this.OnOkClick);
            // 
            // numberingListFormLayoutControl
            // 
            this.numberingListFormLayoutControl.AllowCustomization = false;
            resources.ApplyResources(this.numberingListFormLayoutControl, "numberingListFormLayoutControl");
            this.numberingListFormLayoutControl.Controls.Add(this.btnCancel);
            this.numberingListFormLayoutControl.Controls.Add(this.continuePreviousListCheckEdit);
            this.numberingListFormLayoutControl.Controls.Add(this.btnOk);
            this.numberingListFormLayoutControl.Controls.Add(this.restartNumberingCheckEdit);
            this.numberingListFormLayoutControl.Controls.Add(this.btnCustomize);
            this.numberingListFormLayoutControl.Controls.Add(this.bulletedListBox);
            this.numberingListFormLayoutControl.Controls.Add(this.outlineNumberedListBox);
            this.numberingListFormLayoutControl.Controls.Add(this.numberedListBox);
            this.numberingListFormLayoutControl.Name = "numberingListFormLayoutControl";
            this.numberingListFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(726, 282, 650, 400);
            this.numberingListFormLayoutControl.Root = this.Root;
            // 
            // btnCancel
            // 
            this.btnCancel.AutoWidthInLayoutControl = true;
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.StyleController = this.numberingListFormLayoutControl;
            // 
            // continuePreviousListCheckEdit
            // 
            this.continuePreviousListCheckEdit.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.continuePreviousListCheckEdit, "continuePreviousListCheckEdit");
            this.continuePreviousListCheckEdit.Name = "continuePreviousListCheckEdit";
            this.continuePreviousListCheckEdit.Properties.AutoWidth = true;
            this.continuePreviousListCheckEdit.Properties.Caption = resources.GetString("continuePreviousListCheckEdit.Properties.Caption");
            this.continuePreviousListCheckEdit.Properties.CheckStyle = CYMENEX.XtraEditors.Controls.CheckStyles.Default;
            this.continuePreviousListCheckEdit.Properties.RadioGroupIndex = 1;
            this.continuePreviousListCheckEdit.StyleController = this.numberingListFormLayoutControl;
            this.continuePreviousListCheckEdit.TabStop = false;
            // 
            // restartNumberingCheckEdit
            // 
            this.restartNumberingCheckEdit.AutoSizeInLayoutControl = true;
            resources.ApplyResources(this.restartNumberingCheckEdit, "restartNumberingCheckEdit");
            this.restartNumberingCheckEdit.Name = "restartNumberingCheckEdit";
            this.restartNumberingCheckEdit.Properties.AutoWidth = true;
            this.restartNumberingCheckEdit.Properties.Caption = resources.GetString("restartNumberingCheckEdit.Properties.Caption");
            this.restartNumberingCheckEdit.Properties.CheckStyle = CYMENEX.XtraEditors.Controls.CheckStyles.Default;
            this.restartNumberingCheckEdit.Properties.RadioGroupIndex = 1;
            this.restartNumberingCheckEdit.StyleController = this.numberingListFormLayoutControl;
            this.restartNumberingCheckEdit.TabStop = false;
            // 
            // btnCustomize
            // 
            this.btnCustomize.AutoWidthInLayoutControl = true;
            resources.ApplyResources(this.btnCustomize, "btnCustomize");
            this.btnCustomize.Name = "btnCustomize";
            this.btnCustomize.StyleController = this.numberingListFormLayoutControl;
            this.btnCustomize.Click += new System.EventHandler(this.OnCustomizeClick);
            // 
            // bulletedListBox
            // 
            this.bulletedListBox.Cursor = System.Windows.Forms.Cursors.Default;
            this.bulletedListBox.ItemHeight = 120;
            resources.ApplyResources(this.bulletedListBox, "bulletedListBox");
            this.bulletedListBox.Name = "bulletedListBox";
            this.bulletedListBox.StyleController = this.numberingListFormLayoutControl;
            // 
            // outlineNumberedListBox
            // 
            this.outlineNumberedListBox.ItemHeight = 120;
            resources.ApplyResources(this.outlineNumberedListBox, "outlineNumberedListBox");
            this.outlineNumberedListBox.Name = "outlineNumberedListBox";
            this.outlineNumberedListBox.StyleController = this.numberingListFormLayoutControl;
            // 
            // numberedListBox
            // 
            this.numberedListBox.ItemHeight = 120;
            resources.ApplyResources(this.numberedListBox, "numberedListBox");
            this.numberedListBox.Name = "numberedListBox";
            this.numberedListBox.StyleController = this.numberingListFormLayoutControl;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.False;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.tabControlGroup,
            this.btnCustomizeLayoutControlItem,
            this.restartNumberingCheckEditLayoutControlItem,
            this.continuePreviousListCheckEditLayoutControlItem,
            this.btnOkLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.emptySpaceItem1});
            this.Root.Name = "Root";
            this.Root.Size = new System.Drawing.Size(610, 386);
            this.Root.TextVisible = false;
            // 
            // tabControlGroup
            // 
            this.tabControlGroup.Location = new System.Drawing.Point(0, 0);
            this.tabControlGroup.Name = "tabControlGroup";
            this.tabControlGroup.SelectedTabPage = this.tabBulleted;
            this.tabControlGroup.Size = new System.Drawing.Size(590, 339);
            this.tabControlGroup.TabPages.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.tabBulleted,
            this.tabNumbered,
            this.tabOutlineNumbered});
            // 
            // tabBulleted
            // 
            this.tabBulleted.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
            this.tabBulleted.GroupBordersVisible = false;
            this.tabBulleted.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.bulletedListBoxLayoutControlItem});
            this.tabBulleted.Location = new System.Drawing.Point(0, 0);
            this.tabBulleted.Name = "tabBulleted";
            this.tabBulleted.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.tabBulleted.Size = new System.Drawing.Size(566, 292);
            resources.ApplyResources(this.tabBulleted, "tabBulleted");
            // 
            // bulletedListBoxLayoutControlItem
            // 
            this.bulletedListBoxLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.bulletedListBoxLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.bulletedListBoxLayoutControlItem.Control = this.bulletedListBox;
            this.bulletedListBoxLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.bulletedListBoxLayoutControlItem.Name = "bulletedListBoxLayoutControlItem";
            this.bulletedListBoxLayoutControlItem.Size = new System.Drawing.Size(566, 292);
            this.bulletedListBoxLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.bulletedListBoxLayoutControlItem.TextVisible = false;
            // 
            // tabNumbered
            // 
            this.tabNumbered.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.numberedListBoxLayoutControlItem});
            this.tabNumbered.Location = new System.Drawing.Point(0, 0);
            this.tabNumbered.Name = "tabNumbered";
            this.tabNumbered.Size = new System.Drawing.Size(566, 292);
            resources.ApplyResources(this.tabNumbered, "tabNumbered");
            // 
            // numberedListBoxLayoutControlItem
            // 
            this.numberedListBoxLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.numberedListBoxLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.numberedListBoxLayoutControlItem.Control = this.numberedListBox;
            this.numberedListBoxLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.numberedListBoxLayoutControlItem.Name = "numberedListBoxLayoutControlItem";
            this.numberedListBoxLayoutControlItem.Size = new System.Drawing.Size(566, 292);
            this.numberedListBoxLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.numberedListBoxLayoutControlItem.TextVisible = false;
            // 
            // tabOutlineNumbered
            // 
            this.tabOutlineNumbered.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.tabOutlineNumberedLayoutControlItem});
            this.tabOutlineNumbered.Location = new System.Drawing.Point(0, 0);
            this.tabOutlineNumbered.Name = "tabOutlineNumbered";
            this.tabOutlineNumbered.Size = new System.Drawing.Size(566, 292);
            resources.ApplyResources(this.tabOutlineNumbered, "tabOutlineNumbered");
            // 
            // tabOutlineNumberedLayoutControlItem
            // 
            this.tabOutlineNumberedLayoutControlItem.Control = this.outlineNumberedListBox;
            this.tabOutlineNumberedLayoutControlItem.Location = new System.Drawing.Point(0, 0);
            this.tabOutlineNumberedLayoutControlItem.Name = "tabOutlineNumberedLayoutControlItem";
            this.tabOutlineNumberedLayoutControlItem.Size = new System.Drawing.Size(566, 292);
            this.tabOutlineNumberedLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.tabOutlineNumberedLayoutControlItem.TextVisible = false;
            // 
            // btnCustomizeLayoutControlItem
            // 
            this.btnCustomizeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.btnCustomizeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnCustomizeLayoutControlItem.Control = this.btnCustomize;
            this.btnCustomizeLayoutControlItem.Location = new System.Drawing.Point(338, 339);
            this.btnCustomizeLayoutControlItem.Name = "btnCustomizeLayoutControlItem";
            this.btnCustomizeLayoutControlItem.Size = new System.Drawing.Size(94, 27);
            this.btnCustomizeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCustomizeLayoutControlItem.TextVisible = false;
            // 
            // restartNumberingCheckEditLayoutControlItem
            // 
            this.restartNumberingCheckEditLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.restartNumberingCheckEditLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.restartNumberingCheckEditLayoutControlItem.Control = this.restartNumberingCheckEdit;
            this.restartNumberingCheckEditLayoutControlItem.Location = new System.Drawing.Point(0, 339);
            this.restartNumberingCheckEditLayoutControlItem.Name = "restartNumberingCheckEditLayoutControlItem";
            this.restartNumberingCheckEditLayoutControlItem.Size = new System.Drawing.Size(116, 27);
            this.restartNumberingCheckEditLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.restartNumberingCheckEditLayoutControlItem.TextVisible = false;
            // 
            // continuePreviousListCheckEditLayoutControlItem
            // 
            this.continuePreviousListCheckEditLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.continuePreviousListCheckEditLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.continuePreviousListCheckEditLayoutControlItem.Control = this.continuePreviousListCheckEdit;
            this.continuePreviousListCheckEditLayoutControlItem.Location = new System.Drawing.Point(116, 339);
            this.continuePreviousListCheckEditLayoutControlItem.Name = "continuePreviousListCheckEditLayoutControlItem";
            this.continuePreviousListCheckEditLayoutControlItem.Size = new System.Drawing.Size(130, 27);
            this.continuePreviousListCheckEditLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.continuePreviousListCheckEditLayoutControlItem.TextVisible = false;
            // 
            // btnOkLayoutControlItem
            // 
            this.btnOkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
            this.btnOkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
            this.btnOkLayoutControlItem.Control = this.btnOk;
            this.btnOkLayoutControlItem.Location = new System.Drawing.Point(432, 339);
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
            this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(511, 339);
            this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
            this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(79, 27);
            this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
            this.btnCancelLayoutControlItem.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(246, 339);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(92, 27);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // NumberingListForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.numberingListFormLayoutControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "NumberingListForm";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            ((System.ComponentModel.ISupportInitialize)(this.numberingListFormLayoutControl)).EndInit();
            this.numberingListFormLayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.continuePreviousListCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.restartNumberingCheckEdit.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bulletedListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.outlineNumberedListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberedListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabBulleted)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bulletedListBoxLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabNumbered)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numberedListBoxLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabOutlineNumbered)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabOutlineNumberedLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCustomizeLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.restartNumberingCheckEditLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.continuePreviousListCheckEditLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
