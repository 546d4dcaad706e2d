/*
 * Dialog for defining a custom mask specifier: a name, an expression built from placeholders, and
 * a live preview. Setting ViewModel installs it in the MVVMContext and then binds the controls,
 * the list's PlaceholderClick command and the Save command. A HasError trigger switches the
 * preview between the error message and the masked test input.
 */
#region Using namespaces

using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

using CYMENEX.Data.Mask.MaskManager.ManagerInfo;
using CYMENEX.Data.Utils;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Layout;
using CYMENEX.Utils.MVVM;
using CYMENEX.XtraEditors.Repository;
#endregion Using namespaces

namespace CYMENEX.XtraEditors.Mask.Design {
	/// <summary>
	/// Provides a form used in runtime to configure custom mask specifiers.
	/// </summary>
	[ToolboxItem(false)]
	[DXBrowsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public partial class CustomMaskSpecifiersEditor : XtraForm {
		private IPropertyBinding maskExpressionBinding;
		private System.ComponentModel.IContainer components;
		private TablePanel rootPanel;
		private LabelControl lblName;
		private LabelControl lblPlaceholders;
		private PlaceholdersListBox lbPlaceholders;
		private HyperlinkLabelControl lnkDetails;
		private System.Windows.Forms.BindingSource bsPlaceholders;
		private MVVMContext mvvmContext;
		private LabelControl lblExpression;
		private NameBox nbName;
		private PlaceholdersBox pbExpression;
		private TextEdit teTestInput;
		private SimpleButton btnCreate;
		private SimpleButton btnCancel;

		#region Initi(s)

		/// <summary>
		/// Creates the new instance of designer form.
		/// </summary>
		public CustomMaskSpecifiersEditor() {
			this.InitializeComponent();
		}

		#endregion Initi(s)

		#region Overrides

		/// <summary>
		/// Outside design mode it returns the base value. In design mode it returns true only on
		/// Windows 11.
		/// </summary>
		protected override bool GetAllowRoundedWindowCorners() {
			bool superValue = base.GetAllowRoundedWindowCorners();
			if (!DesignTimeTools.IsDesignMode)
				return superValue;
			return WindowsVersionProvider.IsWindows11;
		}

		protected override bool ShouldShowShadowInDesignMode {
			get { return DesignTimeTools.IsDesignMode; }
		}

		protected override bool ForceShowThickBorder {
			get { return DesignTimeTools.IsDesignMode; }
		}

		protected override FormShowMode ShowMode {
			get { return FormShowMode.AfterInitialization; }
		}

		#endregion Overrides

		#region Properties

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CustomMaskSpecifiersEditorViewModel ViewModel {
			// Null until the MVVMContext has created its view model.
			get {
				if (!this.mvvmContext.IsViewModelCreated) return null;
				return this.mvvmContext.GetViewModel<CustomMaskSpecifiersEditorViewModel>();
			}
			// Ignored in design mode. The view model has to be in the context before
			// InitializeBindings asks for it.
			set {
				if (this.mvvmContext.IsDesignMode) return;
				this.InitializeViewModel(value);
				this.InitializeBindings();
			}
		}

		#endregion Properties

		#region Events

		/// <summary>
		/// Called when the details link is clicked; opens the link.
		/// </summary>
		/// <param name="sender">The details hyperlink label.</param>
		/// <param name="e">The event <see cref="HyperlinkClickEventArgs"/>.</param>
		void OnHyperLinkDetailsClick(object sender, HyperlinkClickEventArgs e) {
			SafeProcess.Start(e.Link);
		}

		#endregion Events

		#region Methods

		void InitializeViewModel(CustomMaskSpecifiersEditorViewModel value)
			=> this.mvvmContext.SetViewModel(typeof(CustomMaskSpecifiersEditorViewModel), value);

		private void InitializeBindings() {
			MVVMContextFluentAPI<CustomMaskSpecifiersEditorViewModel> fluentApi = this.mvvmContext.OfType<CustomMaskSpecifiersEditorViewModel>();
			fluentApi.SetBinding(this, frm => frm.Text, x => x.Title);
			fluentApi.SetBinding(btnCreate, btn => btn.Text, x => x.CreateButtonTitle);
			fluentApi.SetBinding(nbName, te => te.ReadOnly, x => x.NameReadOnly);
			fluentApi.SetBinding(nbName, te => te.EditValue, x => x.Name);
			fluentApi.SetBinding(pbExpression, pb => pb.Placeholders, x => x.Placeholders);
			fluentApi.SetBinding(pbExpression, pb => pb.SelectedSpecifier, x => x.SelectedSpecifier);
			fluentApi.SetBinding(pbExpression, pb => pb.CursorPosition, x => x.CursorPosition);
			fluentApi.SetBinding(pbExpression, pb => pb.EditValue, x => x.MaskExpression);
			fluentApi.SetBinding(bsPlaceholders, bs => bs.DataSource, x => x.Placeholders);
			fluentApi.SetBinding(lnkDetails, lnk => lnk.Text, x => x.HelpLink);

			// The mask settings are copied once before the expression binding is made. The binding
			// is kept so OnHasErrorChanged can push the expression again.
			this.teTestInput.Properties.MaskSettings.Assign(fluentApi.ViewModel.MaskSettings);
			fluentApi.SetBinding(teTestInput, te => te.Text, x => x.Preview);
			this.maskExpressionBinding = fluentApi.SetBinding(teTestInput.Properties.MaskSettings as MaskSettings, ms => ms.MaskExpression, x => x.TestInputMaskExpression);
			fluentApi.SetBinding(teTestInput, te => te.EditValue, x => x.InitialValue);

			// A click on a list token, or a double-click elsewhere on a row, runs
			// AddPlaceholderToExpression with the clicked placeholder.
			fluentApi
				.WithEvent<PlaceholdersListBox.PlaceholderClickEventArgs>(this.lbPlaceholders, "PlaceholderClick")
				.EventToCommand(x => x.AddPlaceholderToExpression, args => args.Placeholder);

			fluentApi.BindCommand(this.btnCreate, x => x.Save);
			fluentApi.SetTrigger(x => x.HasError, this.OnHasErrorChanged);
		}

		/// <summary>
		/// On error, the preview is read-only, drops its mask and shows the error text in the
		/// critical color. On recovery it copies the settings again and calls UpdateTarget to
		/// reapply TestInputMaskExpression. Begin/EndUpdate group the changes into one update.
		/// </summary>
		void OnHasErrorChanged(bool hasError) {
			MVVMContextFluentAPI<CustomMaskSpecifiersEditorViewModel> fluentApi = this.mvvmContext.OfType<CustomMaskSpecifiersEditorViewModel>();

			this.teTestInput.Properties.BeginUpdate();
			this.teTestInput.Properties.ReadOnly = hasError;
			if (hasError) {
				this.teTestInput.Properties.MaskSettings.Reset();
				this.teTestInput.EditValue = fluentApi.ViewModel.Error;

				this.teTestInput.Properties.Appearance.ForeColor = DXSkinColors.ForeColors.Critical;
			}
			else {
				this.teTestInput.Properties.MaskSettings.Assign(fluentApi.ViewModel.MaskSettings);
				this.maskExpressionBinding.UpdateTarget();

				this.teTestInput.Properties.Appearance.ForeColor = DXSkinColors.ForeColors.ControlText;
			}
			this.teTestInput.Properties.EndUpdate();
		}

		/// <summary>
		/// Invalid preview input is not raised as an error; only its message is kept in ErrorText.
		/// </summary>
		void teTestInput_InvalidValue(object sender, XtraEditors.Controls.InvalidValueExceptionEventArgs e) {
			e.ExceptionMode = XtraEditors.Controls.ExceptionMode.Ignore;
			this.teTestInput.ErrorText = e.ErrorText;
		}

		#endregion Methods

		#region IDisposable Members

		protected override void Dispose(bool disposing) {
			if (disposing && this.components != null)
				this.components.Dispose();
			base.Dispose(disposing);
		}

		#endregion IDisposable Members

		#region Windows Form Designer generated code

		/// <summary>
		/// An eight-row, three-column table. Create and Cancel share row 7 in columns 1 and 2.
		/// Braced texts are initial values, and bindings later replace the title, the Create text
		/// and the link text.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.bsPlaceholders = new System.Windows.Forms.BindingSource(this.components);
			this.rootPanel = new TablePanel();
			this.btnCreate = new SimpleButton();
			this.teTestInput = new TextEdit();
			this.lnkDetails = new HyperlinkLabelControl();
			this.lbPlaceholders = new PlaceholdersListBox();
			this.lblName = new LabelControl();
			this.nbName = new NameBox();
			this.lblPlaceholders = new LabelControl();
			this.lblExpression = new LabelControl();
			this.pbExpression = new PlaceholdersBox();
			this.btnCancel = new SimpleButton();
			this.mvvmContext = new MVVMContext(this.components);
			((System.ComponentModel.ISupportInitialize)(this.bsPlaceholders)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rootPanel)).BeginInit();
			this.rootPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.teTestInput.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nbName.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pbExpression.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.mvvmContext)).BeginInit();
			this.SuspendLayout();
			// 
			// bsPlaceholders
			// 
			this.bsPlaceholders.DataSource = typeof(CYMENEX.Data.Mask.MaskManager.ManagerInfo.CustomPlaceholder);
			// 
			// rootPanel
			// 
			this.rootPanel.Columns.AddRange(new CYMENEX.Utils.Layout.TablePanelColumn[] {
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 1F),
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 1F),
            new CYMENEX.Utils.Layout.TablePanelColumn(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 1F)});
			this.rootPanel.Controls.Add(this.btnCreate);
			this.rootPanel.Controls.Add(this.teTestInput);
			this.rootPanel.Controls.Add(this.lnkDetails);
			this.rootPanel.Controls.Add(this.lbPlaceholders);
			this.rootPanel.Controls.Add(this.lblName);
			this.rootPanel.Controls.Add(this.nbName);
			this.rootPanel.Controls.Add(this.lblPlaceholders);
			this.rootPanel.Controls.Add(this.lblExpression);
			this.rootPanel.Controls.Add(this.pbExpression);
			this.rootPanel.Controls.Add(this.btnCancel);
			this.rootPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.rootPanel.Location = new System.Drawing.Point(0, 0);
			this.rootPanel.Margin = new System.Windows.Forms.Padding(0);
			this.rootPanel.MinimumSize = new System.Drawing.Size(75, 25);
			this.rootPanel.Name = "rootPanel";
			this.rootPanel.Rows.AddRange(new CYMENEX.Utils.Layout.TablePanelRow[] {
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 1F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 1F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 1F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 1F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 1F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 1F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Absolute, 7F),
            new CYMENEX.Utils.Layout.TablePanelRow(CYMENEX.Utils.Layout.TablePanelEntityStyle.Relative, 1F)});
			this.rootPanel.Size = new System.Drawing.Size(438, 516);
			this.rootPanel.TabIndex = 0;
			// 
			// btnCreate
			// 
			this.rootPanel.SetColumn(this.btnCreate, 1);
			this.btnCreate.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnCreate.Location = new System.Drawing.Point(283, 487);
			this.btnCreate.Margin = new System.Windows.Forms.Padding(0, 0, 5, 0);
			this.btnCreate.MinimumSize = new System.Drawing.Size(75, 28);
			this.btnCreate.Name = "btnCreate";
			this.rootPanel.SetRow(this.btnCreate, 7);
			this.btnCreate.Size = new System.Drawing.Size(75, 29);
			this.btnCreate.TabIndex = 5;
			this.btnCreate.Text = "{Create}";
			// 
			// teTestInput
			// 
			this.rootPanel.SetColumn(this.teTestInput, 0);
			this.rootPanel.SetColumnSpan(this.teTestInput, 3);
			this.teTestInput.Dock = System.Windows.Forms.DockStyle.Top;
			this.teTestInput.Location = new System.Drawing.Point(0, 110);
			this.teTestInput.Margin = new System.Windows.Forms.Padding(0);
			this.teTestInput.Name = "teTestInput";
			this.teTestInput.Properties.Appearance.FontSizeDelta = 2;
			this.teTestInput.Properties.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
			this.teTestInput.Properties.Appearance.Options.UseFont = true;
			this.teTestInput.Properties.Appearance.Options.UseTextOptions = true;
			this.teTestInput.Properties.Appearance.TextOptions.HAlignment = CYMENEX.Utils.HorzAlignment.Center;
			this.teTestInput.Properties.Appearance.TextOptions.VAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.teTestInput.Properties.AutoHeight = false;
			this.teTestInput.Properties.MaskSettings.HidePromptOnLeave = CYMENEX.Utils.DefaultBoolean.True;
			this.teTestInput.Properties.MaskSettings.PlaceHolder = ' ';
			this.teTestInput.Properties.NullValuePrompt = "{Preview}";
			this.teTestInput.Properties.NullValuePromptShowForEmptyValue = true;
			this.teTestInput.Properties.UseMaskAsDisplayFormat = true;
			this.rootPanel.SetRow(this.teTestInput, 4);
			this.teTestInput.Size = new System.Drawing.Size(438, 44);
			this.teTestInput.TabIndex = 4;
			this.teTestInput.InvalidValue += teTestInput_InvalidValue;
			// 
			// lnkDetails
			// 
			this.rootPanel.SetColumn(this.lnkDetails, 0);
			this.lnkDetails.Location = new System.Drawing.Point(0, 495);
			this.lnkDetails.Margin = new System.Windows.Forms.Padding(0);
			this.lnkDetails.Name = "lnkDetails";
			this.rootPanel.SetRow(this.lnkDetails, 7);
			this.lnkDetails.Size = new System.Drawing.Size(55, 13);
			this.lnkDetails.TabIndex = 3;
			this.lnkDetails.Text = "{See more}";
			this.lnkDetails.HyperlinkClick += OnHyperLinkDetailsClick;
			// 
			// lbPlaceholders
			// 
			this.rootPanel.SetColumn(this.lbPlaceholders, 0);
			this.rootPanel.SetColumnSpan(this.lbPlaceholders, 3);
			this.lbPlaceholders.Properties.Columns.AddRange(new CYMENEX.XtraEditors.Controls.LookUpColumnInfo[] {
            new MultiColumnListBoxColumnInfo("Placeholder") { FixedWidth = true },
            new MultiColumnListBoxColumnInfo("Name")});
			this.lbPlaceholders.Properties.DataSource = this.bsPlaceholders;
			this.lbPlaceholders.Properties.DisplayMember = "Name";
			this.lbPlaceholders.Properties.ShowHeader = false;
			this.lbPlaceholders.Properties.ShowLines = false;
			this.lbPlaceholders.Properties.DropDownItemHeight = 20;
			this.lbPlaceholders.Dock = System.Windows.Forms.DockStyle.Top;
			this.lbPlaceholders.Location = new System.Drawing.Point(0, 182);
			this.lbPlaceholders.Margin = new System.Windows.Forms.Padding(0, 0, 0, 20);
			this.lbPlaceholders.Name = "lbPlaceholders";
			this.lbPlaceholders.PrimaryColumnIndex = 0;
			this.rootPanel.SetRow(this.lbPlaceholders, 6);
			this.lbPlaceholders.ShowToolTipForTrimmedText = CYMENEX.Utils.DefaultBoolean.False;
			this.lbPlaceholders.Size = new System.Drawing.Size(438, 285);
			this.lbPlaceholders.TabIndex = 2;
			this.lbPlaceholders.TabStop = false;
			this.lbPlaceholders.TopIndex = 0;
			// 
			// lblName
			// 
			this.rootPanel.SetColumn(this.lblName, 0);
			this.lblName.Location = new System.Drawing.Point(0, 10);
			this.lblName.Margin = new System.Windows.Forms.Padding(0, 10, 0, 2);
			this.lblName.Name = "lblName";
			this.rootPanel.SetRow(this.lblName, 0);
			this.lblName.Size = new System.Drawing.Size(27, 13);
			this.lblName.TabIndex = 1;
			this.lblName.Text = "{Name}";
			// 
			// nbName
			// 
			this.rootPanel.SetColumn(this.nbName, 0);
			this.rootPanel.SetColumnSpan(this.nbName, 3);
			this.nbName.Location = new System.Drawing.Point(0, 25);
			this.nbName.Margin = new System.Windows.Forms.Padding(0);
			this.nbName.Name = "nbName";
			this.nbName.Properties.AutoHeight = false;
			this.nbName.Properties.MaxLength = 75;
			this.nbName.Properties.NullValuePrompt = "{Enter mask name}";
			this.rootPanel.SetRow(this.nbName, 1);
			this.nbName.Size = new System.Drawing.Size(438, 28);
			this.nbName.TabIndex = 0;
			// 
			// lblPlaceholders
			// 
			this.rootPanel.SetColumn(this.lblPlaceholders, 0);
			this.rootPanel.SetColumnSpan(this.lblPlaceholders, 3);
			this.lblPlaceholders.Location = new System.Drawing.Point(0, 167);
			this.lblPlaceholders.Margin = new System.Windows.Forms.Padding(0, 13, 0, 2);
			this.lblPlaceholders.Name = "lblPlaceholders";
			this.rootPanel.SetRow(this.lblPlaceholders, 5);
			this.lblPlaceholders.Size = new System.Drawing.Size(379, 13);
			this.lblPlaceholders.TabIndex = 1;
			this.lblPlaceholders.Text = "{Click on placeholder/metacharacter in the list below to add it to the expression." +
	"}";
			// 
			// lblExpression
			// 
			this.rootPanel.SetColumn(this.lblExpression, 0);
			this.lblExpression.Location = new System.Drawing.Point(0, 63);
			this.lblExpression.Margin = new System.Windows.Forms.Padding(0, 10, 0, 2);
			this.lblExpression.Name = "lblExpression";
			this.rootPanel.SetRow(this.lblExpression, 2);
			this.lblExpression.Size = new System.Drawing.Size(52, 13);
			this.lblExpression.TabIndex = 1;
			this.lblExpression.Text = "{Expression}";
			// 
			// pbExpression
			// 
			this.rootPanel.SetColumn(this.pbExpression, 0);
			this.rootPanel.SetColumnSpan(this.pbExpression, 3);
			this.pbExpression.Dock = System.Windows.Forms.DockStyle.Top;
			this.pbExpression.Location = new System.Drawing.Point(0, 78);
			this.pbExpression.Margin = new System.Windows.Forms.Padding(0, 0, 0, 4);
			this.pbExpression.Name = "pbExpression";
			this.rootPanel.SetRow(this.pbExpression, 3);
			this.pbExpression.Size = new System.Drawing.Size(438, 28);
			this.pbExpression.TabIndex = 0;
			// 
			// btnCancel
			// 
			this.rootPanel.SetColumn(this.btnCancel, 2);
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(363, 487);
			this.btnCancel.Margin = new System.Windows.Forms.Padding(0);
			this.btnCancel.MinimumSize = new System.Drawing.Size(75, 28);
			this.btnCancel.Name = "btnCancel";
			this.rootPanel.SetRow(this.btnCancel, 7);
			this.btnCancel.Size = new System.Drawing.Size(75, 29);
			this.btnCancel.TabIndex = 5;
			this.btnCancel.Text = "{Cancel}";
			// 
			// mvvmContext
			// 
			this.mvvmContext.ContainerControl = this;
			this.mvvmContext.ViewModelType = typeof(CustomMaskSpecifiersEditorViewModel);
			// 
			// CustomMaskSpecifiersEditor
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(438, 516);
			this.Controls.Add(this.rootPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CustomMaskSpecifiersEditor";
			this.Padding = new System.Windows.Forms.Padding(20, 0, 20, 20);
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "{Title}";
			((System.ComponentModel.ISupportInitialize)(this.bsPlaceholders)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rootPanel)).EndInit();
			this.rootPanel.ResumeLayout(false);
			this.rootPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.teTestInput.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nbName.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pbExpression.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.mvvmContext)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion Windows Form Designer generated code
	}
}
