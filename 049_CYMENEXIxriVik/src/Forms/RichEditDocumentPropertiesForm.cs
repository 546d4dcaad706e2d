/*
 * Shows and edits a rich-edit document's properties through a DocumentPropertiesFormController:
 * summary and statistics fields, file details and attributes, and a custom-property tab with a
 * grid, a predefined-name list and Add/Modify/Delete buttons. The parameterized constructor builds
 * the layout, creates the controller, binds the editors' values, Enabled and grid source to
 * controller properties, runs the first layout-group updates and then subscribes VisibleChanged
 * handlers that rerun them. Visible bindings for the custom tab exist only while that tab is
 * selected: they are added after it opens and removed when another page is about to open. Button,
 * list and grid handlers forward to the controller, and OK applies the changes and closes the
 * dialog.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraGrid.Views.Base;
using CYMENEX.XtraGrid.Views.Grid;
using CYMENEX.XtraGrid.Views.Grid.ViewInfo;
using CYMENEX.XtraLayout;
using CYMENEX.IxriVik.Localization;
using CYMENEX.XtraEditors;
namespace CYMENEX.IxriVik.Forms {
	public partial class RichEditDocumentPropertiesForm : XtraForm, CYMENEX.Utils.Menu.IDXMenuManagerProvider {
		/// <summary>
		/// The editor the dialog was opened for; ShowWarningDialog uses it as message-box owner and
		/// look-and-feel source, and the MenuManager property reads its menu manager.
		/// </summary>
		readonly IRichEditControl control;
		/// <summary>
		/// Created once in the parameterized constructor and the source of every binding; it stays
		/// null when the parameterless constructor is used.
		/// </summary>
		readonly DocumentPropertiesFormController controller;
		/// <summary>
		/// The custom-tab controls whose Visible bindings are torn down on leaving that tab;
		/// edtType is listed although it never gets a Visible binding, so it contributes nothing to
		/// the clear loop.
		/// </summary>
		readonly List<Control> customVisibilityControls;
		IContainer components;
		protected CYMENEX.XtraLayout.LayoutControl richEditDocumentPropertiesFormLayoutControl;
		SimpleButton btnCancel;
		SimpleButton btnOk;
		CheckEdit chkSystem;
		CheckEdit chkHidden;
		CheckEdit chkArchive;
		CheckEdit chkReadOnly;
		LabelControl lblAttributes;
		TextEdit edtFileAccessed;
		LabelControl lblFileAccessed;
		TextEdit edtFileModified;
		LabelControl lblFileModified;
		TextEdit edtFileCreated;
		LabelControl lblFileCreated;
		LabelControl labelControl6;
		LabelControl labelControl13;
		TextEdit edtShortName;
		LabelControl lblShortName;
		TextEdit edtSize;
		LabelControl lblSize;
		TextEdit edtLocation;
		LabelControl lblLocation;
		TextEdit edtFileName;
		LabelControl labelControl11;
		LabelControl lblFileName;
		LabelControl lblComments;
		CYMENEX.XtraEditors.MemoEdit edtComments;
		LabelControl lblKeywords;
		TextEdit edtKeywords;
		LabelControl lblCategory;
		TextEdit edtCategory;
		LabelControl lblAuthor;
		TextEdit edtAuthor;
		LabelControl lblTitle;
		TextEdit edtTitle;
		LabelControl lblSubject;
		TextEdit edtSubject;
		TextEdit edtRevision;
		LabelControl lblRevision;
		TextEdit edtLastSavedBy;
		LabelControl lblLastSavedBy;
		TextEdit edtPrinted;
		LabelControl lblPrinted;
		TextEdit edtAccessed;
		LabelControl lblAccessed;
		TextEdit edtModified;
		LabelControl lblModified;
		TextEdit edtCreated;
		LabelControl labelControl4;
		LabelControl lblCreated;
		LabelControl lblSource;
		CYMENEX.XtraGrid.GridControl grid;
		CYMENEX.XtraGrid.Views.Grid.GridView gridView;
		CYMENEX.XtraGrid.Columns.GridColumn colName;
		CYMENEX.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
		CYMENEX.XtraGrid.Columns.GridColumn colValue;
		CYMENEX.XtraGrid.Columns.GridColumn colType;
		CYMENEX.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
		CYMENEX.XtraEditors.CheckEdit chkLink;
		LabelControl lblProperties;
		LabelControl lblValue;
		TextEdit edtValue;
		LabelControl lblType;
		SimpleButton btnDelete;
		SimpleButton btnModify;
		SimpleButton btnAdd;
		ListBoxControl lstPredefinedProperties;
		LabelControl lblName;
		TextEdit edtName;
		RadioGroup rgrpYesNo;
		ComboBoxEdit edtLinkName;
		ComboBoxEdit edtType;
		LabelControl lblCompany;
		TextEdit edtCompany;
		LabelControl lblManager;
		TextEdit edtManager;
		LabelControl lblTemplate;
		TextEdit edtTemplate;
		CYMENEX.XtraLayout.LayoutControlGroup Root;
		CYMENEX.XtraLayout.TabbedControlGroup tabControlGroup;
		CYMENEX.XtraLayout.LayoutControlGroup pageGeneral;
		CYMENEX.XtraLayout.LayoutControlItem lblFileNameLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtFileNameLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem labelControl13LayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblLocationLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtLocationLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblSizeLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtSizeLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem labelControl6LayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblShortNameLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtShortNameLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblFileCreatedLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtFileCreatedLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblFileModifiedLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtFileModifiedLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblFileAccessedLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtFileAccessedLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem labelControl11LayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblAttributesLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem chkReadOnlyLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem chkHiddenLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem chkArchiveLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem chkSystemLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlGroup buttonsLayoutControlGroup;
		CYMENEX.XtraLayout.LayoutControlItem btnOkLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
		CYMENEX.XtraLayout.LayoutControlGroup pageSummary;
		CYMENEX.XtraLayout.LayoutControlItem lblTitleLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtTitleLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblSubjectLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtSubjectLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblAuthorLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtAuthorLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblManagerLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtManagerLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblCompanyLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtCompanyLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblCategoryLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtCategoryLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblKeywordsLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblCommentsLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtCommentsLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblTemplateLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtTemplateLayoutControlItem;
		CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem2;
		CYMENEX.XtraLayout.LayoutControlGroup pageStatistics;
		CYMENEX.XtraLayout.LayoutControlItem edtKeywordsLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblCreatedLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtCreatedLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblModifiedLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtModifiedLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblAccessedLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtAccessedLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblPrintedLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtPrintedLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem labelControl4LayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblLastSavedByLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtLastSavedByLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblRevisionLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtRevisionLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlGroup tabCustom;
		CYMENEX.XtraLayout.LayoutControlItem lblNameLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtNameLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lstPredefinedPropertiesLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlGroup modifyAddButtonslayoutControlGroup;
		CYMENEX.XtraLayout.LayoutControlItem btnModifyLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnAddLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem btnDeleteLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblTypeLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem chkLinkLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlGroup sourceValueLayoutControlGroup;
		CYMENEX.XtraLayout.LayoutControlItem lblSourceLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblValueLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlGroup editRadioGroupLayoutControlGroup;
		CYMENEX.XtraLayout.LayoutControlItem edtValueLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem rgrpYesNoLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlGroup typeLinkLayoutControlGroup;
		CYMENEX.XtraLayout.LayoutControlItem edtTypeLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem edtLinkNameLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem lblPropertiesLayoutControlItem;
		CYMENEX.XtraLayout.LayoutControlItem gridLayoutControlItem;
		/// <summary>
		/// Leaves control, controller and customVisibilityControls null, so no bindings, title
		/// change or visibility handlers are set up.
		/// </summary>
		public RichEditDocumentPropertiesForm() {
			InitializeComponent();
		}
		/// <summary>
		/// Order matters: the controls must exist before SetBindings uses them, and the controller
		/// must exist before bindings, the title and the visibility updates read it.
		/// </summary>
		public RichEditDocumentPropertiesForm(DocumentPropertiesFormControllerParameters controllerParameters) {
			// Throws before any field is set or control created when the parameters are null.
			CYMENEX.Utils.Guard.ArgumentNotNull(controllerParameters, "controllerParameters");
			this.control = controllerParameters.Control;
			InitializeComponent();
			// Tab leaves the grid instead of moving between cells, and the focused row is kept
			// when the bound list changes.
			gridView.OptionsBehavior.FocusLeaveOnTab = true;
			gridView.OptionsBehavior.KeepFocusedRowOnUpdate = true;
			// Created through the virtual factory so a derived form can supply its own controller.
			this.controller = CreateController(controllerParameters);
			SetBindings();
			// Prefixes the existing caption only when a file name exists, e.g. "Report.rtf" and
			// "Properties" give "Report.rtf Properties"; an unsaved document keeps the plain
			// caption.
			if(!string.IsNullOrEmpty(controller.FileName))
				this.Text = controller.FileName + " " + this.Text;
			customVisibilityControls = new List<Control>();
			FillCustomVisibilityControls();
			// Runs the three group updates once by hand; handlers are attached only afterwards, so
			// this first pass does not trigger them again.
			SetVisibility();
			SubscribeControlsEvents();
		}
		/// <summary>
		/// Must run before ClearCustomTabBindingsToVisibilityProperty can find anything to remove,
		/// since that method walks only this list.
		/// </summary>
		void FillCustomVisibilityControls() {
			customVisibilityControls.Add(lblSource);
			customVisibilityControls.Add(lblValue);
			customVisibilityControls.Add(edtValue);
			customVisibilityControls.Add(rgrpYesNo);
			customVisibilityControls.Add(btnAdd);
			customVisibilityControls.Add(btnModify);
			customVisibilityControls.Add(edtLinkName);
			customVisibilityControls.Add(edtType);
		}
		/// <summary>
		/// The same three updates the VisibleChanged handlers call, so the groups start in step
		/// with the controls' initial visibility.
		/// </summary>
		void SetVisibility() {
			UpdateModifyAddButtonslayoutControlGroup();
			UpdateEditRadioGroupLayoutControlGroup();
			UpdateSourceValueLayoutControlGroup();
		}
		/// <summary>
		/// Buttons route to the add/modify group, value, yes/no and link editors to the edit group,
		/// and the two labels to the source/value group.
		/// </summary>
		void SubscribeControlsEvents() {
			btnModify.VisibleChanged += new EventHandler(this.btnModify_VisibleChanged);
			btnAdd.VisibleChanged += new EventHandler(this.btnAdd_VisibleChanged);
			rgrpYesNo.VisibleChanged += new EventHandler(this.rgrpYesNo_VisibleChanged);
			edtLinkName.VisibleChanged += new EventHandler(this.edtLinkName_VisibleChanged);
			edtValue.VisibleChanged += new EventHandler(this.edtValue_VisibleChanged);
			lblSource.VisibleChanged += new EventHandler(this.lblSource_VisibleChanged);
			lblValue.VisibleChanged += new EventHandler(this.lblValue_VisibleChanged);
		}
		/// <summary>
		/// Called from the base constructor, so an override runs before any derived constructor
		/// body has set its own fields.
		/// </summary>
		protected virtual DocumentPropertiesFormController CreateController(DocumentPropertiesFormControllerParameters controllerParameters) {
			return new DocumentPropertiesFormController(controllerParameters);
		}
		/// <summary>
		/// Calling this a second time would add a second binding to the same control property,
		/// which WinForms data binding rejects with an exception.
		/// </summary>
		protected internal void SetBindings() {
			// These use the short Add overload: no formatting, and the controller is updated when
			// the editor validates rather than on every keystroke.
			edtTitle.DataBindings.Add("EditValue", controller, "Title");
			edtSubject.DataBindings.Add("EditValue", controller, "Subject");
			edtAuthor.DataBindings.Add("EditValue", controller, "Creator");
			edtCategory.DataBindings.Add("EditValue", controller, "Category");
			edtKeywords.DataBindings.Add("EditValue", controller, "Keywords");
			edtComments.DataBindings.Add("EditValue", controller, "Description");
			edtManager.DataBindings.Add("EditValue", controller, "Manager");
			edtCompany.DataBindings.Add("EditValue", controller, "Company");
			edtTemplate.DataBindings.Add("EditValue", controller, "Template");
			edtRevision.DataBindings.Add("EditValue", controller, "Revision");
			edtCreated.DataBindings.Add("EditValue", controller, "Created");
			edtModified.DataBindings.Add("EditValue", controller, "Modified");
			edtAccessed.DataBindings.Add("EditValue", controller, "Accessed");
			edtPrinted.DataBindings.Add("EditValue", controller, "Printed");
			edtLastSavedBy.DataBindings.Add("EditValue", controller, "LastModifiedBy");
			edtFileName.DataBindings.Add("EditValue", controller, "FileName");
			edtLocation.DataBindings.Add("EditValue", controller, "FilePath");
			edtSize.DataBindings.Add("EditValue", controller, "FileSize");
			edtShortName.DataBindings.Add("EditValue", controller, "FileShortName");
			edtFileCreated.DataBindings.Add("EditValue", controller, "FileCreated");
			edtFileModified.DataBindings.Add("EditValue", controller, "FileModified");
			edtFileAccessed.DataBindings.Add("EditValue", controller, "FileAccessed");
			chkReadOnly.DataBindings.Add("EditValue", controller, "IsFileAttributeReadonly");
			chkArchive.DataBindings.Add("EditValue", controller, "IsFileAttributeArchive");
			chkHidden.DataBindings.Add("EditValue", controller, "IsFileAttributeHidden");
			chkSystem.DataBindings.Add("EditValue", controller, "IsFileAttributeSystem");
			// The custom-tab editors push each change to the controller at once, so the
			// controller's Can... flags can update Enabled and Visible while the user types.
			edtName.DataBindings.Add("EditValue", controller, "PropertyName", true, DataSourceUpdateMode.OnPropertyChanged);
			edtType.DataBindings.Add("EditValue", controller, "PropertyType", true, DataSourceUpdateMode.OnPropertyChanged);
			edtType.Properties.Items.AddRange(controller.PropertyTypesDataSource.ToList());
			// edtValue and edtLinkName both write PropertyValue; whichever is shown edits the same
			// controller value.
			edtValue.DataBindings.Add("EditValue", controller, "PropertyValue", true, DataSourceUpdateMode.OnPropertyChanged);
			edtLinkName.Properties.Items.AddRange(controller.LinkContentDataSource);
			edtLinkName.DataBindings.Add("EditValue", controller, "PropertyValue", true, DataSourceUpdateMode.OnPropertyChanged);
			chkLink.DataBindings.Add("Checked", controller, "IsLink", true, DataSourceUpdateMode.OnPropertyChanged);
			lstPredefinedProperties.Items.AddRange(controller.PredefinedCustomPropertiesDataSource.ToArray());
			rgrpYesNo.DataBindings.Add("EditValue", controller, "PropertyBooleanValue", true, DataSourceUpdateMode.OnPropertyChanged);
			// Setting the source and clearing focus inside BeginInit/EndInit gives the grid no
			// focused row at first; the negative handle is also skipped by the cell-draw handler.
			gridView.BeginInit();
			grid.DataSource = controller.CustomPropertiesDataSource;
			gridView.FocusedRowHandle = -1;
			gridView.EndInit();
			// Binding DataSource as well lets the grid take a replacement list whenever the
			// controller reports that CustomPropertiesDataSource changed.
			grid.DataBindings.Add("DataSource", controller, "CustomPropertiesDataSource", true, DataSourceUpdateMode.OnPropertyChanged);
			// Enabled bindings are added last, after every value binding exists.
			SetBindingsToEnabledProperty();
		}
		/// <summary>
		/// Returns early on a null controller, the case after the parameterless constructor. Each
		/// call adds seven new bindings, so it relies on the clear method having removed the
		/// previous set first.
		/// </summary>
		void SetCustomTabBindingsToVisibilityProperty() {
			if(controller == null)
				return;
			lblSource.DataBindings.Add("Visible", controller, "IsLink");
			lblValue.DataBindings.Add("Visible", controller, "IsValue");
			edtValue.DataBindings.Add("Visible", controller, "CanShowValueProperty", true, DataSourceUpdateMode.OnPropertyChanged);
			rgrpYesNo.DataBindings.Add("Visible", controller, "CanShowBooleanProperty", true, DataSourceUpdateMode.OnPropertyChanged);
			btnAdd.DataBindings.Add("Visible", controller, "CanShowAddProperty", true, DataSourceUpdateMode.OnPropertyChanged);
			btnModify.DataBindings.Add("Visible", controller, "CanShowModifyProperty", true, DataSourceUpdateMode.OnPropertyChanged);
			edtLinkName.DataBindings.Add("Visible", controller, "CanShowLinkProperty", true, DataSourceUpdateMode.OnPropertyChanged);
		}
		/// <summary>
		/// Only the editors and buttons listed here follow controller flags; the remaining summary,
		/// statistics and file fields keep their designer Enabled state.
		/// </summary>
		void SetBindingsToEnabledProperty() {
			edtTitle.DataBindings.Add("Enabled", controller, "CanEdit", true, DataSourceUpdateMode.OnPropertyChanged);
			edtSubject.DataBindings.Add("Enabled", controller, "CanEdit", true, DataSourceUpdateMode.OnPropertyChanged);
			edtAuthor.DataBindings.Add("Enabled", controller, "CanEdit", true, DataSourceUpdateMode.OnPropertyChanged);
			edtCategory.DataBindings.Add("Enabled", controller, "CanEdit", true, DataSourceUpdateMode.OnPropertyChanged);
			edtKeywords.DataBindings.Add("Enabled", controller, "CanEdit", true, DataSourceUpdateMode.OnPropertyChanged);
			edtComments.DataBindings.Add("Enabled", controller, "CanEdit", true, DataSourceUpdateMode.OnPropertyChanged);
			lstPredefinedProperties.DataBindings.Add("Enabled", controller, "CanEdit", true, DataSourceUpdateMode.OnPropertyChanged);
			edtName.DataBindings.Add("Enabled", controller, "CanEdit", true, DataSourceUpdateMode.OnPropertyChanged);
			edtLinkName.DataBindings.Add("Enabled", controller, "CanEdit", true, DataSourceUpdateMode.OnPropertyChanged);
			btnAdd.DataBindings.Add("Enabled", controller, "CanAddProperty", true, DataSourceUpdateMode.OnPropertyChanged);
			btnModify.DataBindings.Add("Enabled", controller, "CanModifyProperty", true, DataSourceUpdateMode.OnPropertyChanged);
			btnDelete.DataBindings.Add("Enabled", controller, "CanDeleteProperty", true, DataSourceUpdateMode.OnPropertyChanged);
			edtType.DataBindings.Add("Enabled", controller, "CanModifyPropertyType", true, DataSourceUpdateMode.OnPropertyChanged);
			chkLink.DataBindings.Add("Enabled", controller, "CanModifyIsLinkProperty", true, DataSourceUpdateMode.OnPropertyChanged);
			edtValue.DataBindings.Add("Enabled", controller, "CanModifyPropertyValue", true, DataSourceUpdateMode.OnPropertyChanged);
		}
		/// <summary>
		/// Removes only bindings on Visible, leaving value and Enabled bindings in place.
		/// </summary>
		void ClearCustomTabBindingsToVisibilityProperty() {
			foreach(Control item in customVisibilityControls) {
				var bindingsCollection = item.DataBindings;
				// Walks backwards so removing an item does not shift the indexes still to be
				// visited.
				for(var i = bindingsCollection.Count - 1; i >= 0; i--) {
					var binding = bindingsCollection[i];
					if(binding.PropertyName == "Visible")
						bindingsCollection.Remove(binding);
				}
			}
		}
		/// <summary>
		/// ApplyChanges runs first; if it throws, DialogResult is never set and the modal dialog
		/// stays open.
		/// </summary>
		void btnOk_Click(object sender, EventArgs e) {
			controller.ApplyChanges();
			DialogResult = DialogResult.OK;
		}
		void btnAdd_Click(object sender, EventArgs e) {
			// The controller decides when to call the callback; it returns true only when the user
			// answers Yes.
			controller.AddProperty(() => ShowWarningDialog() == DialogResult.Yes);
			edtName.Focus();
		}
		void btnModify_Click(object sender, EventArgs e) {
			controller.ModifyProperty(() => ShowWarningDialog() == DialogResult.Yes);
			edtName.Focus();
		}
		void btnDelete_Click(object sender, EventArgs e) {
			// Deletes without asking, unlike Add and Modify.
			controller.DeleteProperty();
			edtName.Focus();
		}
		/// <summary>
		/// Setting EditValue in code still fires edtName's OnPropertyChanged binding, so the chosen
		/// name reaches PropertyName.
		/// </summary>
		void lstPredefinedProperties_SelectedIndexChanged(object sender, EventArgs e) {
			edtName.EditValue = lstPredefinedProperties.SelectedItem;
			edtName.Select();
		}
		/// <summary>
		/// Requires control to be a RichEditControl because of the direct cast. Virtual and
		/// protected internal, so a derived form can replace the prompt without showing a dialog.
		/// </summary>
		protected internal virtual DialogResult ShowWarningDialog() {
			string text = IxriVikLocalizer.GetString(IxriVikStringId.AreYouSureYouWantToReplacePropertyText);
			var ctrl = (RichEditControl)control;
			return XtraMessageBox.Show(ctrl.LookAndFeel, ctrl, text, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
		}
		/// <summary>
		/// Fires after the switch, so the Visible bindings are added only once the custom page is
		/// current.
		/// </summary>
		void TabControlGroup_SelectedPageChanged(object sender, LayoutTabPageChangedEventArgs e) {
			if(e.Page == tabCustom)
				SetCustomTabBindingsToVisibilityProperty();
		}
		/// <summary>
		/// Fires before the switch; moving between two other pages clears nothing because no
		/// Visible bindings exist then.
		/// </summary>
		void TabControlGroup_SelectedPageChanging(object sender, LayoutTabPageChangingEventArgs e) {
			if(e.Page != tabCustom)
				ClearCustomTabBindingsToVisibilityProperty();
		}
		/// <summary>
		/// Draws each item's image in the name column only; the row handle is used directly as the
		/// list index, and handles outside 0..Count-1 are skipped.
		/// </summary>
		void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e) {
			if((e.Column.Name != "colName") || e.RowHandle < 0 || e.RowHandle >= controller.CustomPropertiesDataSource.Count)
				return;
			// Any step that yields an unexpected cell or view-info type ends the handler with no
			// image set.
			var cell = e.Cell as GridCellInfo;
			if(cell == null)
				return;
			var editViewInfo = cell.ViewInfo as CYMENEX.XtraEditors.ViewInfo.TextEditViewInfo;
			if(editViewInfo == null)
				return;
			var item = controller.CustomPropertiesDataSource[e.RowHandle];
			editViewInfo.ContextImage = item.Image;
		}
		/// <summary>
		/// Also sets the index when the row clicked is the one already focused, which raises no
		/// FocusedRowChanged.
		/// </summary>
		void gridView_RowCellClick(object sender, RowCellClickEventArgs e) {
			controller.PropertyIndex = e.RowHandle;
		}
		/// <summary>
		/// Ignores focus changes while the grid is hidden, so they do not overwrite the
		/// controller's current index.
		/// </summary>
		void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
			if (grid.Visible) 
				controller.PropertyIndex = e.FocusedRowHandle;
		}
		/// <summary>
		/// Returns null when the control is not a RichEditControl, including when it is null.
		/// </summary>
		CYMENEX.Utils.Menu.IDXMenuManager CYMENEX.Utils.Menu.IDXMenuManagerProvider.MenuManager { get { return (control as RichEditControl) == null ? null : ((RichEditControl)control).MenuManager; } }
		/// <summary>
		/// Each VisibleChanged handler reruns the update for the group that holds its control, and
		/// SetVisibility uses the same updates at startup.
		/// </summary>
		void btnModify_VisibleChanged(object sender, EventArgs e) {
			UpdateModifyAddButtonslayoutControlGroup();
		}
		void btnAdd_VisibleChanged(object sender, EventArgs e) {
			UpdateModifyAddButtonslayoutControlGroup();
		}
		void edtValue_VisibleChanged(object sender, EventArgs e) {
			UpdateEditRadioGroupLayoutControlGroup();
		}
		void rgrpYesNo_VisibleChanged(object sender, EventArgs e) {
			UpdateEditRadioGroupLayoutControlGroup();
		}
		void edtLinkName_VisibleChanged(object sender, EventArgs e) {
			UpdateEditRadioGroupLayoutControlGroup();
		}
		void lblSource_VisibleChanged(object sender, EventArgs e) {
			UpdateSourceValueLayoutControlGroup();
		}
		void lblValue_VisibleChanged(object sender, EventArgs e) {
			UpdateSourceValueLayoutControlGroup();
		}
	}
}
