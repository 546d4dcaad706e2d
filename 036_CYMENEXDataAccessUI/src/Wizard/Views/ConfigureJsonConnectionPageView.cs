/*
 * Lets a wizard page edit the header parameters and basic HTTP authentication of a URI-based JSON
 * source. Initialize takes the source from the connection and wraps its header parameters in a
 * grid view model that the headers control displays. It also copies the stored user name and
 * password into the two text boxes. UserName, Password and HeaderParameters then read the current
 * edits back. The dependency properties must be set before the first Initialize, because that call
 * uses them to configure the headers control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CYMENEX.DataAccess.Json;
using CYMENEX.DataAccess.Native.ParametersGrid;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.UI.Native.ParametersGrid;
using CYMENEX.DataAccess.UI.Wizard.Native;
using CYMENEX.DataAccess.UI.Wizard.Services;
using CYMENEX.DataAccess.Wizard.Services;
using CYMENEX.DataAccess.Wizard.Views;
using CYMENEX.Utils.ComponentModel;
using CYMENEX.Utils.IoC;
using CYMENEX.XtraEditors;
using CYMENEX.XtraGrid.Columns;
using CYMENEX.XtraLayout;

namespace CYMENEX.DataAccess.UI.Wizard.Views
{
	[ToolboxItem(false)]
	public class ConfigureJsonConnectionPageView : WizardViewBase, IConfigureJsonConnectionPageView
	{
		/// <summary>
		/// This is null when the parameterless constructor is used; it is passed to both the grid
		/// view model and the headers control.
		/// </summary>
		readonly IParameterService parameterService;
		/// <summary>
		/// This is assigned only in Initialize, so HeaderParameters must not be read before
		/// Initialize has run.
		/// </summary>
		ParametersGridViewModel headerParametersGridViewModel;
		UriJsonSource jsonSource;
		/// <summary>
		/// This flag makes the headers control's one-time setup run once even if Initialize is
		/// called again.
		/// </summary>
		bool uiInitializedWithServices;

		#region Properties
		[Dependency]
		public IServiceProvider PropertyGridServices { get; set; }

		[Dependency]
		public IRepositoryItemsProvider RepositoryItemsProvider { get; set; }

		public override string HeaderDescription => DataAccessUILocalizer.GetString(DataAccessUIStringId.JsonQueryConfigureConnectionParametersTitle);

		public string UserName => editUserName.Text;

		public string Password => editPassword.Text;

		public HeaderParameterCollection HeaderParameters
		{
			get
			{
				// A new collection is built on every read, so adding or removing items in it does
				// not change the grid's rows.
				var result = new HeaderParameterCollection();
				result.AddRange(headerParametersGridViewModel.Records.Select(HeaderParameter.FromIParameter).ToArray());
				return result;
			}
		}
		#endregion

		#region parametience
		[EditorBrowsable(EditorBrowsableState.Never)]
		public ConfigureJsonConnectionPageView(): this(null) { }

		public ConfigureJsonConnectionPageView(IParameterService parameterService)
		{
			this.parameterService = parameterService;
			InitializeComponent();
			// This runs after InitializeComponent because the labels it sets are created there.
			LocalizeComponent();
		}

		void LocalizeComponent()
		{
			lbGroupBasicHttpAuth.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.JsonQueryConfigureConenctionBasicHttpAuthParameters);
			lbUserName.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.JsonQueryConfigureConenctionBasicHttpAuthUsernameParameter);
			lbPassword.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.JsonQueryConfigureConenctionBasicHttpAuthPasswordParameter);
		}

		public void Initialize(JsonDataConnection dataConnection)
		{
			// The headers control is configured before it receives the view model below.
			InitializeUIWithServices();

			// The as cast yields null for any other source type, which ends in the exception.
			jsonSource = dataConnection.GetJsonSource() as UriJsonSource;
			if (jsonSource == null)
			{
				throw new InvalidOperationException("UriJsonSource is expected here");
			}
			var parametersModel = new ParametersGridModel(jsonSource.HeaderParameters);
			headerParametersGridViewModel = new JsonParametersGridViewModel<HeaderParameter>(parametersModel, parameterService,
				new JsonParameterTypesService());

			headersControl.Initialize(headerParametersGridViewModel, this.PropertyGridServices, this.parameterService, false);
			
			// The credentials are copied in only here; later typing is read through UserName and
			// Password, not written to jsonSource by this class.
			this.editUserName.Text = jsonSource.AuthenticationInfo.Username;
			this.editPassword.Text = jsonSource.AuthenticationInfo.Password;
		}

		void InitializeUIWithServices()
		{
			if (uiInitializedWithServices)
			{
				return;
			}
			uiInitializedWithServices = true;

			headersControl.LookAndFeel.ParentLookAndFeel = this.LookAndFeel;
			headersControl.ParametersGridBorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			// The whole name must match: it starts with a letter, digit or underscore, then may
			// contain those or hyphens. For example, "X-Api-Key" passes, while "-X" and "a b"
			// fail.
			string headerParameterNameValidationRegex = @"\A[\w_][\w_\-\d]*\z";
			headersControl.ParameterNameValidationRule = headerParameterNameValidationRegex;
			headersControl.InitializeLogic(this.RepositoryItemsProvider, true);
			headersControl.NameColumnCaption = DataAccessUILocalizer.GetString(DataAccessUIStringId.JsonQueryConfigureConenctionHeadersParameterNameColumnHeader);
			headersControl.ValueColumnCaption = DataAccessUILocalizer.GetString(DataAccessUIStringId.JsonQueryConfigureConenctionHeadersParameterValueColumnHeader);
			headersControl.CaptionLabel.Text = DataAccessUILocalizer.GetString(DataAccessUIStringId.JsonQueryConfigureConenctionHeadersParameterParameters);
		}
		#endregion

		/// <summary>
		/// Only the designer container is disposed here; the base class handles the rest.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Root is a six-row table. Rows 1, 3 and 5 hold the caption, the user name and password
		/// group, and the headers grid. Rows 0, 2 and 4 are fixed spacers of 10, 2 and 15 pixels.
		/// </summary>
		private void InitializeComponent()
		{
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition1 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition2 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition1 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition2 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition3 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition4 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition5 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition6 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition3 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition4 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition7 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition8 = new CYMENEX.XtraLayout.RowDefinition();
			this.layoutControl1 = new CYMENEX.XtraLayout.LayoutControl();
			this.lbGroupBasicHttpAuth = new CYMENEX.XtraEditors.LabelControl();
			this.editPassword = new CYMENEX.XtraEditors.TextEdit();
			this.editUserName = new CYMENEX.XtraEditors.TextEdit();
			this.lbPassword = new CYMENEX.XtraEditors.LabelControl();
			this.lbUserName = new CYMENEX.XtraEditors.LabelControl();
			this.headersControl = new CYMENEX.DataAccess.UI.Native.ParametersGrid.ParametersGridControlWithNavigator();
			this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.groupBasicHttpAuthGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.layoutControlItem2 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem6 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem3 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem7 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.basicAuthenthicationCaption = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlItem5 = new CYMENEX.XtraLayout.LayoutControlItem();
			this.gridColumnQueryParameterIsExpression = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.repositoryItemCheckEditQueryValue = new CYMENEX.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.gridColumnHeaderParameterName = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.gridColumnHeaderParameterHasExpression = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.repositoryItemCheckEditQueryIsExpression = new CYMENEX.XtraEditors.Repository.RepositoryItemCheckEdit();
			this.gridColumnHeaderParameterValue = new CYMENEX.XtraGrid.Columns.GridColumn();
			this.repositoryItemComboBoxHeaderValue = new CYMENEX.XtraEditors.Repository.RepositoryItemComboBox();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlBase)).BeginInit();
			this.layoutControlBase.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutGroupBase)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemFinishButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemNextButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemHeaderLabel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemSeparatorTop)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemPreviousButton)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelBaseContent)).BeginInit();
			this.panelBaseContent.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemBaseContentPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemAdditionalButtons)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.panelAdditionalButtons)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
			this.layoutControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.editPassword.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.editUserName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBasicHttpAuthGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.basicAuthenthicationCaption)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditQueryValue)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditQueryIsExpression)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxHeaderValue)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControlBase
			// 
			this.layoutControlBase.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(345, 162, 749, 738);
			this.layoutControlBase.Controls.SetChildIndex(this.buttonFinish, 0);
			this.layoutControlBase.Controls.SetChildIndex(this.buttonNext, 0);
			this.layoutControlBase.Controls.SetChildIndex(this.buttonPrevious, 0);
			this.layoutControlBase.Controls.SetChildIndex(this.panelBaseContent, 0);
			this.layoutControlBase.Controls.SetChildIndex(this.labelHeader, 0);
			this.layoutControlBase.Controls.SetChildIndex(this.separatorTop, 0);
			this.layoutControlBase.Controls.SetChildIndex(this.panelAdditionalButtons, 0);
			// 
			// panelBaseContent
			// 
			this.panelBaseContent.Controls.Add(this.layoutControl1);
			// 
			// layoutControl1
			// 
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.lbGroupBasicHttpAuth);
			this.layoutControl1.Controls.Add(this.editPassword);
			this.layoutControl1.Controls.Add(this.editUserName);
			this.layoutControl1.Controls.Add(this.lbPassword);
			this.layoutControl1.Controls.Add(this.lbUserName);
			this.layoutControl1.Controls.Add(this.headersControl);
			this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl1.Location = new System.Drawing.Point(0, 0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(816, 132, 620, 595);
			this.layoutControl1.Root = this.Root;
			this.layoutControl1.Size = new System.Drawing.Size(776, 420);
			this.layoutControl1.TabIndex = 0;
			this.layoutControl1.Text = "button1";
			// 
			// lbGroupBasicHttpAuth
			// 
			this.lbGroupBasicHttpAuth.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
			this.lbGroupBasicHttpAuth.Appearance.Options.UseFont = true;
			this.lbGroupBasicHttpAuth.Location = new System.Drawing.Point(32, 27);
			this.lbGroupBasicHttpAuth.Name = "lbGroupBasicHttpAuth";
			this.lbGroupBasicHttpAuth.Padding = new System.Windows.Forms.Padding(5, 5, 5, 6);
			this.lbGroupBasicHttpAuth.Size = new System.Drawing.Size(158, 24);
			this.lbGroupBasicHttpAuth.StyleController = this.layoutControl1;
			this.lbGroupBasicHttpAuth.TabIndex = 14;
			this.lbGroupBasicHttpAuth.Text = "Basic HTTP Authentication";
			// 
			// editPassword
			// 
			this.editPassword.Location = new System.Drawing.Point(129, 85);
			this.editPassword.Name = "editPassword";
			this.editPassword.Properties.UseSystemPasswordChar = true;
			this.editPassword.Size = new System.Drawing.Size(613, 20);
			this.editPassword.StyleController = this.layoutControl1;
			this.editPassword.TabIndex = 11;
			// 
			// editUserName
			// 
			this.editUserName.Location = new System.Drawing.Point(129, 57);
			this.editUserName.Name = "editUserName";
			this.editUserName.Size = new System.Drawing.Size(613, 20);
			this.editUserName.StyleController = this.layoutControl1;
			this.editUserName.TabIndex = 10;
			// 
			// lbPassword
			// 
			this.lbPassword.Location = new System.Drawing.Point(32, 81);
			this.lbPassword.Name = "lbPassword";
			this.lbPassword.Padding = new System.Windows.Forms.Padding(5, 7, 15, 8);
			this.lbPassword.Size = new System.Drawing.Size(70, 28);
			this.lbPassword.StyleController = this.layoutControl1;
			this.lbPassword.TabIndex = 6;
			this.lbPassword.Text = "Password:";
			// 
			// lbUserName
			// 
			this.lbUserName.Location = new System.Drawing.Point(32, 53);
			this.lbUserName.Name = "lbUserName";
			this.lbUserName.Padding = new System.Windows.Forms.Padding(5, 7, 34, 8);
			this.lbUserName.Size = new System.Drawing.Size(95, 28);
			this.lbUserName.StyleController = this.layoutControl1;
			this.lbUserName.TabIndex = 5;
			this.lbUserName.Text = "User Name:";
			// 
			// headersControl
			// 
			this.headersControl.Location = new System.Drawing.Point(33, 125);
			this.headersControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			this.headersControl.Name = "headersControl";
			this.headersControl.NameColumnCaption = "Name";
			this.headersControl.Size = new System.Drawing.Size(710, 262);
			this.headersControl.TabIndex = 9;
			this.headersControl.ValueColumnCaption = "Value";
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
			this.groupBasicHttpAuthGroup,
			this.basicAuthenthicationCaption,
			this.layoutControlItem5});
			this.Root.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
			this.Root.Name = "Root";
			columnDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition1.Width = 100D;
			columnDefinition2.SizeType = System.Windows.Forms.SizeType.AutoSize;
			columnDefinition2.Width = 79D;
			this.Root.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
			columnDefinition1,
			columnDefinition2});
			rowDefinition1.Height = 10D;
			rowDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition2.Height = 24D;
			rowDefinition2.SizeType = System.Windows.Forms.SizeType.AutoSize;
			rowDefinition3.Height = 2D;
			rowDefinition3.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition4.Height = 56D;
			rowDefinition4.SizeType = System.Windows.Forms.SizeType.AutoSize;
			rowDefinition5.Height = 15D;
			rowDefinition5.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition6.Height = 264D;
			rowDefinition6.SizeType = System.Windows.Forms.SizeType.AutoSize;
			this.Root.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
			rowDefinition1,
			rowDefinition2,
			rowDefinition3,
			rowDefinition4,
			rowDefinition5,
			rowDefinition6});
			this.Root.Padding = new CYMENEX.XtraLayout.Utils.Padding(32, 32, 17, 32);
			this.Root.Size = new System.Drawing.Size(776, 420);
			// 
			// groupBasicHttpAuthGroup
			// 
			this.groupBasicHttpAuthGroup.GroupBordersVisible = false;
			this.groupBasicHttpAuthGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
			this.layoutControlItem2,
			this.layoutControlItem6,
			this.layoutControlItem3,
			this.layoutControlItem7});
			this.groupBasicHttpAuthGroup.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
			this.groupBasicHttpAuthGroup.Location = new System.Drawing.Point(0, 36);
			this.groupBasicHttpAuthGroup.Name = "groupBasicHttpAuth";
			columnDefinition3.SizeType = System.Windows.Forms.SizeType.AutoSize;
			columnDefinition3.Width = 95D;
			columnDefinition4.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition4.Width = 100D;
			this.groupBasicHttpAuthGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
			columnDefinition3,
			columnDefinition4});
			rowDefinition7.Height = 28D;
			rowDefinition7.SizeType = System.Windows.Forms.SizeType.AutoSize;
			rowDefinition8.Height = 28D;
			rowDefinition8.SizeType = System.Windows.Forms.SizeType.AutoSize;
			this.groupBasicHttpAuthGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
			rowDefinition7,
			rowDefinition8});
			this.groupBasicHttpAuthGroup.OptionsTableLayoutItem.ColumnSpan = 2;
			this.groupBasicHttpAuthGroup.OptionsTableLayoutItem.RowIndex = 3;
			this.groupBasicHttpAuthGroup.Size = new System.Drawing.Size(712, 56);
			this.groupBasicHttpAuthGroup.Text = "Basic HTTP Authentication";
			// 
			// layoutControlItem2
			// 
			this.layoutControlItem2.Control = this.lbUserName;
			this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem2.Name = "layoutControlItem2";
			this.layoutControlItem2.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItem2.Size = new System.Drawing.Size(95, 28);
			this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem2.TextVisible = false;
			// 
			// layoutControlItem6
			// 
			this.layoutControlItem6.Control = this.editUserName;
			this.layoutControlItem6.Location = new System.Drawing.Point(95, 0);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.OptionsTableLayoutItem.ColumnIndex = 1;
			this.layoutControlItem6.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 4, 4);
			this.layoutControlItem6.Size = new System.Drawing.Size(617, 28);
			this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			// 
			// layoutControlItem3
			// 
			this.layoutControlItem3.Control = this.lbPassword;
			this.layoutControlItem3.Location = new System.Drawing.Point(0, 28);
			this.layoutControlItem3.Name = "layoutControlItem3";
			this.layoutControlItem3.OptionsTableLayoutItem.RowIndex = 1;
			this.layoutControlItem3.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlItem3.Size = new System.Drawing.Size(95, 28);
			this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem3.TextVisible = false;
			// 
			// layoutControlItem7
			// 
			this.layoutControlItem7.Control = this.editPassword;
			this.layoutControlItem7.Location = new System.Drawing.Point(95, 28);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.OptionsTableLayoutItem.ColumnIndex = 1;
			this.layoutControlItem7.OptionsTableLayoutItem.RowIndex = 1;
			this.layoutControlItem7.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 4, 4);
			this.layoutControlItem7.Size = new System.Drawing.Size(617, 28);
			this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem7.TextVisible = false;
			// 
			// basicAuthenthicationCaption
			// 
			this.basicAuthenthicationCaption.Control = this.lbGroupBasicHttpAuth;
			this.basicAuthenthicationCaption.Location = new System.Drawing.Point(0, 10);
			this.basicAuthenthicationCaption.Name = "basicAuthenthicationCaption";
			this.basicAuthenthicationCaption.OptionsTableLayoutItem.ColumnSpan = 2;
			this.basicAuthenthicationCaption.OptionsTableLayoutItem.RowIndex = 1;
			this.basicAuthenthicationCaption.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.basicAuthenthicationCaption.Size = new System.Drawing.Size(712, 24);
			this.basicAuthenthicationCaption.TextSize = new System.Drawing.Size(0, 0);
			this.basicAuthenthicationCaption.TextVisible = false;
			// 
			// layoutControlItem5
			// 
			this.layoutControlItem5.Control = this.headersControl;
			this.layoutControlItem5.Location = new System.Drawing.Point(0, 107);
			this.layoutControlItem5.Name = "layoutControlItem5";
			this.layoutControlItem5.OptionsTableLayoutItem.ColumnSpan = 2;
			this.layoutControlItem5.OptionsTableLayoutItem.RowIndex = 5;
			this.layoutControlItem5.Padding = new CYMENEX.XtraLayout.Utils.Padding(1, 1, 1, 1);
			this.layoutControlItem5.Size = new System.Drawing.Size(712, 264);
			this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem5.TextVisible = false;
			// 
			// gridColumnQueryParameterIsExpression
			// 
			this.gridColumnQueryParameterIsExpression.Caption = "Expression";
			this.gridColumnQueryParameterIsExpression.ColumnEdit = this.repositoryItemCheckEditQueryValue;
			this.gridColumnQueryParameterIsExpression.FieldName = "IsExpression";
			this.gridColumnQueryParameterIsExpression.Name = "gridColumnQueryParameterIsExpression";
			this.gridColumnQueryParameterIsExpression.OptionsColumn.AllowSort = CYMENEX.Utils.DefaultBoolean.False;
			this.gridColumnQueryParameterIsExpression.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnQueryParameterIsExpression.OptionsFilter.AllowFilter = false;
			this.gridColumnQueryParameterIsExpression.Visible = true;
			this.gridColumnQueryParameterIsExpression.VisibleIndex = 1;
			// 
			// repositoryItemCheckEditQueryValue
			// 
			this.repositoryItemCheckEditQueryValue.AutoHeight = false;
			this.repositoryItemCheckEditQueryValue.Name = "repositoryItemCheckEditQueryValue";
			// 
			// gridColumnHeaderParameterName
			// 
			this.gridColumnHeaderParameterName.Caption = "Header Name";
			this.gridColumnHeaderParameterName.FieldName = "Name";
			this.gridColumnHeaderParameterName.Name = "gridColumnHeaderParameterName";
			this.gridColumnHeaderParameterName.OptionsColumn.AllowSort = CYMENEX.Utils.DefaultBoolean.False;
			this.gridColumnHeaderParameterName.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnHeaderParameterName.OptionsFilter.AllowFilter = false;
			this.gridColumnHeaderParameterName.Visible = true;
			this.gridColumnHeaderParameterName.VisibleIndex = 0;
			this.gridColumnHeaderParameterName.Width = 205;
			// 
			// gridColumnHeaderParameterHasExpression
			// 
			this.gridColumnHeaderParameterHasExpression.Caption = "Expression";
			this.gridColumnHeaderParameterHasExpression.ColumnEdit = this.repositoryItemCheckEditQueryIsExpression;
			this.gridColumnHeaderParameterHasExpression.FieldName = "IsExpression";
			this.gridColumnHeaderParameterHasExpression.Name = "gridColumnHeaderParameterHasExpression";
			this.gridColumnHeaderParameterHasExpression.OptionsColumn.AllowSort = CYMENEX.Utils.DefaultBoolean.False;
			this.gridColumnHeaderParameterHasExpression.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnHeaderParameterHasExpression.OptionsFilter.AllowFilter = false;
			this.gridColumnHeaderParameterHasExpression.Visible = true;
			this.gridColumnHeaderParameterHasExpression.VisibleIndex = 1;
			// 
			// repositoryItemCheckEditQueryIsExpression
			// 
			this.repositoryItemCheckEditQueryIsExpression.AutoHeight = false;
			this.repositoryItemCheckEditQueryIsExpression.Name = "repositoryItemCheckEditQueryIsExpression";
			// 
			// gridColumnHeaderParameterValue
			// 
			this.gridColumnHeaderParameterValue.Caption = "Header Value";
			this.gridColumnHeaderParameterValue.ColumnEdit = this.repositoryItemComboBoxHeaderValue;
			this.gridColumnHeaderParameterValue.FieldName = "Value";
			this.gridColumnHeaderParameterValue.Name = "gridColumnHeaderParameterValue";
			this.gridColumnHeaderParameterValue.OptionsColumn.AllowSort = CYMENEX.Utils.DefaultBoolean.False;
			this.gridColumnHeaderParameterValue.OptionsFilter.AllowAutoFilter = false;
			this.gridColumnHeaderParameterValue.OptionsFilter.AllowFilter = false;
			this.gridColumnHeaderParameterValue.Visible = true;
			this.gridColumnHeaderParameterValue.VisibleIndex = 2;
			this.gridColumnHeaderParameterValue.Width = 384;
			// 
			// repositoryItemComboBoxHeaderValue
			// 
			this.repositoryItemComboBoxHeaderValue.AutoHeight = false;
			this.repositoryItemComboBoxHeaderValue.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
			new CYMENEX.XtraEditors.Controls.EditorButton(CYMENEX.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.repositoryItemComboBoxHeaderValue.Name = "repositoryItemComboBoxHeaderValue";
			// 
			// ConfigureJsonConnectionPageView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ConfigureJsonConnectionPageView";
			((System.ComponentModel.ISupportInitialize)(this.layoutControlBase)).EndInit();
			this.layoutControlBase.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutGroupBase)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemFinishButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemNextButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemHeaderLabel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemSeparatorTop)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemPreviousButton)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelBaseContent)).EndInit();
			this.panelBaseContent.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.layoutItemBaseContentPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutItemAdditionalButtons)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.panelAdditionalButtons)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
			this.layoutControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.editPassword.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.editUserName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupBasicHttpAuthGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.basicAuthenthicationCaption)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditQueryValue)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemCheckEditQueryIsExpression)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.repositoryItemComboBoxHeaderValue)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		private System.ComponentModel.IContainer components;
		private CYMENEX.XtraLayout.LayoutControl layoutControl1;
		private CYMENEX.DataAccess.UI.Native.ParametersGrid.ParametersGridControlWithNavigator headersControl;
		private CYMENEX.XtraEditors.LabelControl lbPassword;
		private CYMENEX.XtraEditors.LabelControl lbUserName;
		private CYMENEX.XtraLayout.LayoutControlGroup Root;
		/// <summary>
		/// The two edit boxes are protected, unlike the other controls, so derived views can reach
		/// them.
		/// </summary>
		protected CYMENEX.XtraEditors.TextEdit editPassword;
		protected CYMENEX.XtraEditors.TextEdit editUserName;
		private CYMENEX.XtraGrid.Columns.GridColumn gridColumnHeaderParameterName;
		private CYMENEX.XtraGrid.Columns.GridColumn gridColumnHeaderParameterValue;
		private CYMENEX.XtraLayout.LayoutControlGroup groupBasicHttpAuthGroup;
		private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem2;
		private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem6;
		private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem3;
		private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem7;
		private CYMENEX.XtraEditors.LabelControl lbGroupBasicHttpAuth;
		private CYMENEX.XtraGrid.Columns.GridColumn gridColumnHeaderParameterHasExpression;
		private CYMENEX.XtraGrid.Columns.GridColumn gridColumnQueryParameterIsExpression;
		private CYMENEX.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditQueryValue;
		private CYMENEX.XtraEditors.Repository.RepositoryItemCheckEdit repositoryItemCheckEditQueryIsExpression;
		private CYMENEX.XtraEditors.Repository.RepositoryItemComboBox repositoryItemComboBoxHeaderValue;
		private CYMENEX.XtraLayout.LayoutControlItem basicAuthenthicationCaption;
		private CYMENEX.XtraLayout.LayoutControlItem layoutControlItem5;
	}
}
