/*
 * Runs a dialog for choosing a two-color gradient fill: two colors, a shading style, and one of
 * four gradient variants, with a live preview. The constructor builds the controls, binds the
 * editors two-way to the view model, and then hooks the events, in that order. Editor changes go
 * into the view model, and its PropertyChanged event brings control back to OnPropertyChanged,
 * which resets the gradient settings and repaints. A variant button click copies that variant's
 * settings into the view model. OK sets IsUpdateAllowed and closes with DialogResult.OK; Cancel
 * closes through the button's DialogResult and leaves the flag alone.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Forms.Design;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraLayout;
using CYMENEX.XtraLayout.Utils;

namespace CYMENEX.SyvoRia.Forms {
	public class FillEffectsFormatCellsForm : XtraForm {
		/// <summary>
		/// The only state the handlers share: each handler reads its colors and variants from here,
		/// and each click or style change writes its settings back here.
		/// </summary>
		readonly FillEffectsFormatCellsViewModel viewModel;
		System.ComponentModel.IContainer components;
		RadioGroup rgrpShadingStyles;
		LabelControl lblSecondColor;
		LabelControl lblFirstColor;
		ColorPickEdit edtSecondColor;
		ColorPickEdit edtFirstColor;
		SimpleButton btnFourthGradientVariant;
		SimpleButton btnThirdGradientVariant;
		SimpleButton btnSecondGradientVariant;
		SimpleButton btnFirstGradientVariant;
		PanelControl previewPanel;
		SimpleButton btnCancel;
		SimpleButton btnOk;
		LayoutControl fillEffectsFormatCellsFormLayoutControl;
		LayoutControlGroup Root;
		LayoutControlGroup layoutControlGroup;
		LayoutControlGroup shadingStylesLayoutControlGroup;
		LayoutControlItem rgrpShadingStylesLayoutControlItem;
		LayoutControlGroup variantsLayoutControlGroup;
		LayoutControlItem btnFirstGradientVariantLayoutControlItem;
		LayoutControlItem btnSecondGradientVariantLayoutControlItem;
		LayoutControlItem btnThirdGradientVariantLayoutControlItem;
		LayoutControlItem btnFourthGradientVariantLayoutControlItem;
		LayoutControlGroup sampleLayoutControlGroup;
		LayoutControlItem previewPanelLayoutControlItem;
		LayoutControlItem btnOkLayoutControlItem;
		LayoutControlItem btnCancelLayoutControlItem;
		EmptySpaceItem emptySpaceItem4;
		LayoutControlGroup colorsLayoutControlGroup;
		LayoutControlItem lblFirstColorLayoutControlItem;
		LayoutControlItem edtFirstColorLayoutControlItem;
		LayoutControlItem lblSecondColorLayoutControlItem;
		LayoutControlItem edtSecondColorLayoutControlItem;
		EmptySpaceItem emptySpaceItem2;
		EmptySpaceItem emptySpaceItem1;
		EmptySpaceItem emptySpaceItem3;
		public FillEffectsFormatCellsForm() {
		}
		/// <summary>
		/// InitializeComponent must run before SetBindings and SubscribeEvents, because both reach
		/// into the controls it creates. Guard rejects a null view model before anything is built.
		/// </summary>
		public FillEffectsFormatCellsForm(FillEffectsFormatCellsViewModel viewModel) {
			Guard.ArgumentNotNull(viewModel, "viewModel");
			this.viewModel = viewModel;
			InitializeComponent();
			SetBindings();
			SubscribeEvents();
		}
		/// <summary>
		/// DataSourceUpdateMode.OnPropertyChanged pushes every edit into the view model as soon as
		/// the control value changes, not when focus leaves. Each button's Visible and its layout
		/// item's Visibility both follow the same flag, so a hidden variant also gives up its table
		/// cell.
		/// </summary>
		void SetBindings() {
			this.edtFirstColor.DataBindings.Add("EditValue", viewModel, "FirstColor", false, DataSourceUpdateMode.OnPropertyChanged);
			this.edtSecondColor.DataBindings.Add("EditValue", viewModel, "SecondColor", false, DataSourceUpdateMode.OnPropertyChanged);
			this.rgrpShadingStyles.DataBindings.Add("EditValue", viewModel, "GradientIndex", false, DataSourceUpdateMode.OnPropertyChanged);
			this.btnFirstGradientVariant.DataBindings.Add("Visible", viewModel, "IsFirstGradientVariantVisible", false, DataSourceUpdateMode.OnPropertyChanged);
			this.btnSecondGradientVariant.DataBindings.Add("Visible", viewModel, "IsSecondGradientVariantVisible", false, DataSourceUpdateMode.OnPropertyChanged);
			this.btnThirdGradientVariant.DataBindings.Add("Visible", viewModel, "IsThirdGradientVariantVisible", false, DataSourceUpdateMode.OnPropertyChanged);
			this.btnFourthGradientVariant.DataBindings.Add("Visible", viewModel, "IsFourthGradientVariantVisible", false, DataSourceUpdateMode.OnPropertyChanged);
			// A new Binding is built for each layout item because a WinForms Binding can belong to
			// only one control. Format turns the bool flag into a LayoutVisibility, and Parse
			// turns it back.
			Binding bind = new Binding("Visibility", viewModel, "IsFirstGradientVariantVisible", false, DataSourceUpdateMode.OnPropertyChanged);
			bind.Format += new ConvertEventHandler(Bind_Format);
			bind.Parse += new ConvertEventHandler(Bind_Parse);
			this.btnFirstGradientVariantLayoutControlItem.DataBindings.Add(bind);
			bind = new Binding("Visibility", viewModel, "IsSecondGradientVariantVisible", false, DataSourceUpdateMode.OnPropertyChanged);
			bind.Format += new ConvertEventHandler(Bind_Format);
			bind.Parse += new ConvertEventHandler(Bind_Parse);
			this.btnSecondGradientVariantLayoutControlItem.DataBindings.Add(bind);
			bind = new Binding("Visibility", viewModel, "IsThirdGradientVariantVisible", false, DataSourceUpdateMode.OnPropertyChanged);
			bind.Format += new ConvertEventHandler(Bind_Format);
			bind.Parse += new ConvertEventHandler(Bind_Parse);
			this.btnThirdGradientVariantLayoutControlItem.DataBindings.Add(bind);
			bind = new Binding("Visibility", viewModel, "IsFourthGradientVariantVisible", false, DataSourceUpdateMode.OnPropertyChanged);
			bind.Format += new ConvertEventHandler(Bind_Format);
			bind.Parse += new ConvertEventHandler(Bind_Parse);
			this.btnFourthGradientVariantLayoutControlItem.DataBindings.Add(bind);
		}
		/// <summary>
		/// Paint handlers are attached so that the variant buttons and the preview draw gradients
		/// instead of their normal look.
		/// </summary>
		void SubscribeEvents() {
			this.viewModel.PropertyChanged += OnPropertyChanged;
			this.btnFirstGradientVariant.Click += OnBtnFirstGradientVariantClick;
			this.btnSecondGradientVariant.Click += OnBtnSecondGradientVariantClick;
			this.btnThirdGradientVariant.Click += OnBtnThirdGradientVariantClick;
			this.btnFourthGradientVariant.Click += OnBtnFourthGradientVariantClick;
			this.btnFirstGradientVariant.Paint += OnBtnFirstGradientVariantPaint;
			this.btnSecondGradientVariant.Paint += OnBtnSecondGradientVariantPaint;
			this.btnThirdGradientVariant.Paint += OnBtnThirdGradientVariantPaint;
			this.btnFourthGradientVariant.Paint += OnBtnFourthGradientVariantPaint;
			this.previewPanel.Paint += OnPreviewPanelPaint;
		}
		/// <summary>
		/// Only the preview is refreshed here, because the variant buttons draw their own fixed
		/// variants and colors, which a click does not change.
		/// </summary>
		void ApplyGradientVariant(GradientVariantInfo gradientVariant) {
			this.viewModel.Convergence = gradientVariant.Convergence;
			this.viewModel.GradientType = gradientVariant.GradientType;
			this.viewModel.Degree = gradientVariant.Degree;
			this.viewModel.IsSingleColorBothEnds = gradientVariant.IsSingleColorBothEnds;
			this.previewPanel.Refresh();
		}
		#region Events Handlers.
		/// <summary>
		/// Handles the gradient index and color changes. Updates the gradient settings
		/// and refreshes the variants and the preview.
		/// </summary>
		void OnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e) {
			// Picking a shading style resets Convergence, GradientType, Degree and
			// IsSingleColorBothEnds to the first variant of that style.
			if (e.PropertyName == "GradientIndex") {
				this.viewModel.Convergence = this.viewModel.FirstGradientVariant.Convergence;
				this.viewModel.GradientType = this.viewModel.FirstGradientVariant.GradientType;
				this.viewModel.Degree = this.viewModel.FirstGradientVariant.Degree;
				this.viewModel.IsSingleColorBothEnds = this.viewModel.FirstGradientVariant.IsSingleColorBothEnds;
			}
			// Every variant button draws with FirstColor and SecondColor, so a color change has to
			// repaint all four buttons as well as the preview.
			if (e.PropertyName == "GradientIndex" || e.PropertyName == "FirstColor" ||
				e.PropertyName == "SecondColor") {
				this.btnFirstGradientVariant.Refresh();
				this.btnSecondGradientVariant.Refresh();
				this.btnThirdGradientVariant.Refresh();
				this.btnFourthGradientVariant.Refresh();
				this.previewPanel.Refresh();
			}
		}
		void OnBtnFirstGradientVariantClick(object sender, EventArgs e) {
			ApplyGradientVariant(this.viewModel.FirstGradientVariant);
		}
		void OnBtnSecondGradientVariantClick(object sender, EventArgs e) {
			ApplyGradientVariant(this.viewModel.SecondGradientVariant);
		}
		void OnBtnThirdGradientVariantClick(object sender, EventArgs e) {
			ApplyGradientVariant(this.viewModel.ThirdGradientVariant);
		}
		void OnBtnFourthGradientVariantClick(object sender, EventArgs e) {
			ApplyGradientVariant(this.viewModel.FourthGradientVariant);
		}
		void OnBtnFirstGradientVariantPaint(object sender, PaintEventArgs e) {
			DrawGradientFill(e.Graphics, this.viewModel.FirstGradientVariant, this.btnFirstGradientVariant.ClientRectangle);
		}
		void OnBtnSecondGradientVariantPaint(object sender, PaintEventArgs e) {
			DrawGradientFill(e.Graphics, this.viewModel.SecondGradientVariant, this.btnSecondGradientVariant.ClientRectangle);
		}
		void OnBtnThirdGradientVariantPaint(object sender, PaintEventArgs e) {
			DrawGradientFill(e.Graphics, this.viewModel.ThirdGradientVariant, this.btnThirdGradientVariant.ClientRectangle);
		}
		void OnBtnFourthGradientVariantPaint(object sender, PaintEventArgs e) {
			DrawGradientFill(e.Graphics, this.viewModel.FourthGradientVariant, this.btnFourthGradientVariant.ClientRectangle);
		}
		void OnPreviewPanelPaint(object sender, PaintEventArgs e) {
			// The preview draws CreateGradientInfo(), built from the current view-model settings,
			// rather than one of the four stored variants.
			DrawGradientFill(e.Graphics, this.viewModel.CreateGradientInfo(), this.previewPanel.ClientRectangle);
		}
		void Bind_Format(object sender, ConvertEventArgs e) {
			// For example, IsThirdGradientVariantVisible = false becomes LayoutVisibility.Never,
			// so the third layout item drops out of the variants table.
			LayoutVisibility visibility = ((bool)e.Value) ? LayoutVisibility.Always : LayoutVisibility.Never;
			e.Value = visibility;
		}
		void Bind_Parse(object sender, ConvertEventArgs e) {
			// Only Always maps back to true. Any other LayoutVisibility value, such as Never,
			// becomes false.
			bool value = ((LayoutVisibility)e.Value) == LayoutVisibility.Always ? true : false;
			e.Value = value;
		}
		#endregion
		void DrawGradientFill(Graphics graphics, GradientVariantInfo gradientInfo, Rectangle drawingRectangle) {
			// Every gradient drawn in this form goes through this method, so all of them use the
			// view model's current pair of colors.
			FillPreviewPainter.DrawGradientFill(graphics, gradientInfo, drawingRectangle, this.viewModel.FirstColor, this.viewModel.SecondColor, true);
		}
		void btnOk_Click(object sender, EventArgs e) {
			// The flag is set before DialogResult, and setting DialogResult closes a modal form.
			// Cancel never sets the flag, so after the dialog closes the caller can tell an
			// accepted result from a dismissed one.
			this.viewModel.IsUpdateAllowed = true;
			DialogResult = DialogResult.OK;
		}
		/// <summary>
		/// components is disposed only on an explicit Dispose and only if it was created. The
		/// controls themselves are released by base.Dispose.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds a two-by-two table: colors top-left, shading styles top-right, the variants
		/// (itself a two-by-two table) bottom-left and the preview bottom-right, with OK and Cancel
		/// in a row beneath. Texts and radio items come from localized resources. Only btnOk's
		/// Click is wired here; the remaining handlers are attached in SubscribeEvents.
		/// </summary>
		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(FillEffectsFormatCellsForm));
			ColumnDefinition columnDefinition1 = new ColumnDefinition();
			ColumnDefinition columnDefinition2 = new ColumnDefinition();
			RowDefinition rowDefinition1 = new RowDefinition();
			RowDefinition rowDefinition2 = new RowDefinition();
			ColumnDefinition columnDefinition3 = new ColumnDefinition();
			ColumnDefinition columnDefinition4 = new ColumnDefinition();
			RowDefinition rowDefinition3 = new RowDefinition();
			RowDefinition rowDefinition4 = new RowDefinition();
			this.edtSecondColor = new ColorPickEdit();
			this.fillEffectsFormatCellsFormLayoutControl = new LayoutControl();
			this.btnCancel = new SimpleButton();
			this.previewPanel = new PanelControl();
			this.btnOk = new SimpleButton();
			this.btnFourthGradientVariant = new SimpleButton();
			this.btnThirdGradientVariant = new SimpleButton();
			this.rgrpShadingStyles = new RadioGroup();
			this.btnSecondGradientVariant = new SimpleButton();
			this.btnFirstGradientVariant = new SimpleButton();
			this.lblSecondColor = new LabelControl();
			this.edtFirstColor = new ColorPickEdit();
			this.lblFirstColor = new LabelControl();
			this.Root = new LayoutControlGroup();
			this.layoutControlGroup = new LayoutControlGroup();
			this.colorsLayoutControlGroup = new LayoutControlGroup();
			this.lblFirstColorLayoutControlItem = new LayoutControlItem();
			this.edtFirstColorLayoutControlItem = new LayoutControlItem();
			this.lblSecondColorLayoutControlItem = new LayoutControlItem();
			this.edtSecondColorLayoutControlItem = new LayoutControlItem();
			this.emptySpaceItem2 = new EmptySpaceItem();
			this.emptySpaceItem1 = new EmptySpaceItem();
			this.emptySpaceItem3 = new EmptySpaceItem();
			this.shadingStylesLayoutControlGroup = new LayoutControlGroup();
			this.rgrpShadingStylesLayoutControlItem = new LayoutControlItem();
			this.variantsLayoutControlGroup = new LayoutControlGroup();
			this.btnFirstGradientVariantLayoutControlItem = new LayoutControlItem();
			this.btnSecondGradientVariantLayoutControlItem = new LayoutControlItem();
			this.btnThirdGradientVariantLayoutControlItem = new LayoutControlItem();
			this.btnFourthGradientVariantLayoutControlItem = new LayoutControlItem();
			this.sampleLayoutControlGroup = new LayoutControlGroup();
			this.previewPanelLayoutControlItem = new LayoutControlItem();
			this.emptySpaceItem4 = new EmptySpaceItem();
			this.btnOkLayoutControlItem = new LayoutControlItem();
			this.btnCancelLayoutControlItem = new LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.edtSecondColor.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fillEffectsFormatCellsFormLayoutControl)).BeginInit();
			this.fillEffectsFormatCellsFormLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.previewPanel)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgrpShadingStyles.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtFirstColor.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorsLayoutControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblFirstColorLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtFirstColorLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblSecondColorLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtSecondColorLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.shadingStylesLayoutControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgrpShadingStylesLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.variantsLayoutControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnFirstGradientVariantLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSecondGradientVariantLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnThirdGradientVariantLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnFourthGradientVariantLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sampleLayoutControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.previewPanelLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
			this.SuspendLayout();
			// edtSecondColor
			resources.ApplyResources(this.edtSecondColor, "edtSecondColor");
			this.edtSecondColor.Name = "edtSecondColor";
			this.edtSecondColor.Properties.AccessibleName = resources.GetString("edtSecondColor.Properties.AccessibleName");
			this.edtSecondColor.Properties.AutomaticColor = Color.Black;
			this.edtSecondColor.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("edtSecondColor.Properties.Buttons"))});
			this.edtSecondColor.Properties.ColorAlignment = HorzAlignment.Center;
			this.edtSecondColor.Properties.ColorDialogOptions.AllowTransparency = false;
			this.edtSecondColor.Properties.ShowSystemColors = false;
			this.edtSecondColor.Properties.ShowWebColors = false;
			this.edtSecondColor.StyleController = this.fillEffectsFormatCellsFormLayoutControl;
			// fillEffectsFormatCellsFormLayoutControl
			this.fillEffectsFormatCellsFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.fillEffectsFormatCellsFormLayoutControl, "fillEffectsFormatCellsFormLayoutControl");
			this.fillEffectsFormatCellsFormLayoutControl.Controls.Add(this.btnCancel);
			this.fillEffectsFormatCellsFormLayoutControl.Controls.Add(this.previewPanel);
			this.fillEffectsFormatCellsFormLayoutControl.Controls.Add(this.btnOk);
			this.fillEffectsFormatCellsFormLayoutControl.Controls.Add(this.btnFourthGradientVariant);
			this.fillEffectsFormatCellsFormLayoutControl.Controls.Add(this.btnThirdGradientVariant);
			this.fillEffectsFormatCellsFormLayoutControl.Controls.Add(this.rgrpShadingStyles);
			this.fillEffectsFormatCellsFormLayoutControl.Controls.Add(this.btnSecondGradientVariant);
			this.fillEffectsFormatCellsFormLayoutControl.Controls.Add(this.edtSecondColor);
			this.fillEffectsFormatCellsFormLayoutControl.Controls.Add(this.btnFirstGradientVariant);
			this.fillEffectsFormatCellsFormLayoutControl.Controls.Add(this.lblSecondColor);
			this.fillEffectsFormatCellsFormLayoutControl.Controls.Add(this.edtFirstColor);
			this.fillEffectsFormatCellsFormLayoutControl.Controls.Add(this.lblFirstColor);
			this.fillEffectsFormatCellsFormLayoutControl.Name = "fillEffectsFormatCellsFormLayoutControl";
			this.fillEffectsFormatCellsFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(616, 179, 948, 493);
			this.fillEffectsFormatCellsFormLayoutControl.Root = this.Root;
			// btnCancel
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.fillEffectsFormatCellsFormLayoutControl;
			// previewPanel
			resources.ApplyResources(this.previewPanel, "previewPanel");
			this.previewPanel.Name = "previewPanel";
			// btnOk
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.AutoWidthInLayoutControl = true;
			this.btnOk.Name = "btnOk";
			this.btnOk.StyleController = this.fillEffectsFormatCellsFormLayoutControl;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			// btnFourthGradientVariant
			resources.ApplyResources(this.btnFourthGradientVariant, "btnFourthGradientVariant");
			this.btnFourthGradientVariant.AutoWidthInLayoutControl = true;
			this.btnFourthGradientVariant.Name = "btnFourthGradientVariant";
			this.btnFourthGradientVariant.StyleController = this.fillEffectsFormatCellsFormLayoutControl;
			// btnThirdGradientVariant
			resources.ApplyResources(this.btnThirdGradientVariant, "btnThirdGradientVariant");
			this.btnThirdGradientVariant.AutoWidthInLayoutControl = true;
			this.btnThirdGradientVariant.Name = "btnThirdGradientVariant";
			this.btnThirdGradientVariant.StyleController = this.fillEffectsFormatCellsFormLayoutControl;
			// rgrpShadingStyles
			resources.ApplyResources(this.rgrpShadingStyles, "rgrpShadingStyles");
			this.rgrpShadingStyles.Name = "rgrpShadingStyles";
			this.rgrpShadingStyles.Properties.AccessibleName = resources.GetString("rgrpShadingStyles.Properties.AccessibleName");
			this.rgrpShadingStyles.Properties.AccessibleRole = AccessibleRole.RadioButton;
			this.rgrpShadingStyles.Properties.Appearance.BackColor = Color.Transparent;
			this.rgrpShadingStyles.Properties.Appearance.Options.UseBackColor = true;
			this.rgrpShadingStyles.Properties.BorderStyle = BorderStyles.NoBorder;
			this.rgrpShadingStyles.Properties.Items.AddRange(new RadioGroupItem[] {
				new RadioGroupItem(resources.GetObject("rgrpShadingStyles.Properties.Items"), resources.GetString("rgrpShadingStyles.Properties.Items1")),
				new RadioGroupItem(resources.GetObject("rgrpShadingStyles.Properties.Items2"), resources.GetString("rgrpShadingStyles.Properties.Items3")),
				new RadioGroupItem(resources.GetObject("rgrpShadingStyles.Properties.Items4"), resources.GetString("rgrpShadingStyles.Properties.Items5")),
				new RadioGroupItem(resources.GetObject("rgrpShadingStyles.Properties.Items6"), resources.GetString("rgrpShadingStyles.Properties.Items7")),
				new RadioGroupItem(resources.GetObject("rgrpShadingStyles.Properties.Items8"), resources.GetString("rgrpShadingStyles.Properties.Items9")),
				new RadioGroupItem(resources.GetObject("rgrpShadingStyles.Properties.Items10"), resources.GetString("rgrpShadingStyles.Properties.Items11"))});
			this.rgrpShadingStyles.StyleController = this.fillEffectsFormatCellsFormLayoutControl;
			// btnSecondGradientVariant
			resources.ApplyResources(this.btnSecondGradientVariant, "btnSecondGradientVariant");
			this.btnSecondGradientVariant.AutoWidthInLayoutControl = true;
			this.btnSecondGradientVariant.Name = "btnSecondGradientVariant";
			this.btnSecondGradientVariant.StyleController = this.fillEffectsFormatCellsFormLayoutControl;
			// btnFirstGradientVariant
			resources.ApplyResources(this.btnFirstGradientVariant, "btnFirstGradientVariant");
			this.btnFirstGradientVariant.AutoWidthInLayoutControl = true;
			this.btnFirstGradientVariant.Name = "btnFirstGradientVariant";
			this.btnFirstGradientVariant.StyleController = this.fillEffectsFormatCellsFormLayoutControl;
			// lblSecondColor
			resources.ApplyResources(this.lblSecondColor, "lblSecondColor");
			this.lblSecondColor.AccessibleRole = AccessibleRole.StaticText;
			this.lblSecondColor.Name = "lblSecondColor";
			this.lblSecondColor.StyleController = this.fillEffectsFormatCellsFormLayoutControl;
			// edtFirstColor
			resources.ApplyResources(this.edtFirstColor, "edtFirstColor");
			this.edtFirstColor.Name = "edtFirstColor";
			this.edtFirstColor.Properties.AccessibleName = resources.GetString("edtFirstColor.Properties.AccessibleName");
			this.edtFirstColor.Properties.AutomaticColor = Color.Black;
			this.edtFirstColor.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("edtFirstColor.Properties.Buttons"))});
			this.edtFirstColor.Properties.ColorAlignment = HorzAlignment.Center;
			this.edtFirstColor.Properties.ColorDialogOptions.AllowTransparency = false;
			this.edtFirstColor.Properties.ShowSystemColors = false;
			this.edtFirstColor.Properties.ShowWebColors = false;
			this.edtFirstColor.StyleController = this.fillEffectsFormatCellsFormLayoutControl;
			// lblFirstColor
			resources.ApplyResources(this.lblFirstColor, "lblFirstColor");
			this.lblFirstColor.AccessibleRole = AccessibleRole.StaticText;
			this.lblFirstColor.Name = "lblFirstColor";
			this.lblFirstColor.StyleController = this.fillEffectsFormatCellsFormLayoutControl;
			// Root
			this.Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new BaseLayoutItem[] {
				this.layoutControlGroup,
				this.emptySpaceItem4,
				this.btnOkLayoutControlItem,
				this.btnCancelLayoutControlItem});
			this.Root.Name = "Root";
			this.Root.Size = new Size(348, 417);
			this.Root.TextVisible = false;
			// layoutControlGroup
			this.layoutControlGroup.GroupBordersVisible = false;
			this.layoutControlGroup.Items.AddRange(new BaseLayoutItem[] {
				this.colorsLayoutControlGroup,
				this.shadingStylesLayoutControlGroup,
				this.variantsLayoutControlGroup,
				this.sampleLayoutControlGroup});
			this.layoutControlGroup.LayoutMode = LayoutMode.Table;
			this.layoutControlGroup.Location = new Point(0, 0);
			this.layoutControlGroup.Name = "layoutControlGroup";
			columnDefinition1.SizeType = SizeType.Percent;
			columnDefinition1.Width = 100D;
			columnDefinition2.SizeType = SizeType.Percent;
			columnDefinition2.Width = 100D;
			this.layoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new ColumnDefinition[] {
				columnDefinition1,
				columnDefinition2});
			rowDefinition1.Height = 100D;
			rowDefinition1.SizeType = SizeType.Percent;
			rowDefinition2.Height = 100D;
			rowDefinition2.SizeType = SizeType.Percent;
			this.layoutControlGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new RowDefinition[] {
				rowDefinition1,
				rowDefinition2});
			this.layoutControlGroup.Size = new Size(328, 370);
			// colorsLayoutControlGroup
			this.colorsLayoutControlGroup.Items.AddRange(new BaseLayoutItem[] {
				this.lblFirstColorLayoutControlItem,
				this.edtFirstColorLayoutControlItem,
				this.lblSecondColorLayoutControlItem,
				this.edtSecondColorLayoutControlItem,
				this.emptySpaceItem2,
				this.emptySpaceItem1,
				this.emptySpaceItem3});
			this.colorsLayoutControlGroup.Location = new Point(0, 0);
			this.colorsLayoutControlGroup.Name = "colorsLayoutControlGroup";
			this.colorsLayoutControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.colorsLayoutControlGroup.Size = new Size(164, 185);
			resources.ApplyResources(this.colorsLayoutControlGroup, "colorsLayoutControlGroup");
			// lblFirstColorLayoutControlItem
			this.lblFirstColorLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.lblFirstColorLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.lblFirstColorLayoutControlItem.Control = this.lblFirstColor;
			this.lblFirstColorLayoutControlItem.Location = new Point(0, 30);
			this.lblFirstColorLayoutControlItem.Name = "lblFirstColorLayoutControlItem";
			this.lblFirstColorLayoutControlItem.Size = new Size(158, 17);
			this.lblFirstColorLayoutControlItem.TextSize = new Size(0, 0);
			this.lblFirstColorLayoutControlItem.TextVisible = false;
			// edtFirstColorLayoutControlItem
			this.edtFirstColorLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.edtFirstColorLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.edtFirstColorLayoutControlItem.Control = this.edtFirstColor;
			this.edtFirstColorLayoutControlItem.Location = new Point(0, 47);
			this.edtFirstColorLayoutControlItem.Name = "edtFirstColorLayoutControlItem";
			this.edtFirstColorLayoutControlItem.Size = new Size(158, 24);
			this.edtFirstColorLayoutControlItem.TextSize = new Size(0, 0);
			this.edtFirstColorLayoutControlItem.TextVisible = false;
			// lblSecondColorLayoutControlItem
			this.lblSecondColorLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.lblSecondColorLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.lblSecondColorLayoutControlItem.Control = this.lblSecondColor;
			this.lblSecondColorLayoutControlItem.Location = new Point(0, 87);
			this.lblSecondColorLayoutControlItem.Name = "lblSecondColorLayoutControlItem";
			this.lblSecondColorLayoutControlItem.Size = new Size(158, 17);
			this.lblSecondColorLayoutControlItem.TextSize = new Size(0, 0);
			this.lblSecondColorLayoutControlItem.TextVisible = false;
			// edtSecondColorLayoutControlItem
			this.edtSecondColorLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.edtSecondColorLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.edtSecondColorLayoutControlItem.Control = this.edtSecondColor;
			this.edtSecondColorLayoutControlItem.Location = new Point(0, 104);
			this.edtSecondColorLayoutControlItem.Name = "edtSecondColorLayoutControlItem";
			this.edtSecondColorLayoutControlItem.Size = new Size(158, 24);
			this.edtSecondColorLayoutControlItem.TextSize = new Size(0, 0);
			this.edtSecondColorLayoutControlItem.TextVisible = false;
			// emptySpaceItem2
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new Point(0, 71);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new Size(158, 16);
			this.emptySpaceItem2.TextSize = new Size(0, 0);
			// emptySpaceItem1
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new Point(0, 0);
			this.emptySpaceItem1.MinSize = new Size(10, 30);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.Size = new Size(158, 30);
			this.emptySpaceItem1.SizeConstraintsType = SizeConstraintsType.Custom;
			this.emptySpaceItem1.TextSize = new Size(0, 0);
			// emptySpaceItem3
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new Point(0, 128);
			this.emptySpaceItem3.MinSize = new Size(10, 30);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new Size(158, 30);
			this.emptySpaceItem3.SizeConstraintsType = SizeConstraintsType.Custom;
			this.emptySpaceItem3.TextSize = new Size(0, 0);
			// shadingStylesLayoutControlGroup
			this.shadingStylesLayoutControlGroup.Items.AddRange(new BaseLayoutItem[] {
				this.rgrpShadingStylesLayoutControlItem});
			this.shadingStylesLayoutControlGroup.Location = new Point(164, 0);
			this.shadingStylesLayoutControlGroup.Name = "shadingStylesLayoutControlGroup";
			this.shadingStylesLayoutControlGroup.OptionsTableLayoutItem.ColumnIndex = 1;
			this.shadingStylesLayoutControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.shadingStylesLayoutControlGroup.Size = new Size(164, 185);
			resources.ApplyResources(this.shadingStylesLayoutControlGroup, "shadingStylesLayoutControlGroup");
			// rgrpShadingStylesLayoutControlItem
			this.rgrpShadingStylesLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			this.rgrpShadingStylesLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.rgrpShadingStylesLayoutControlItem.Control = this.rgrpShadingStyles;
			this.rgrpShadingStylesLayoutControlItem.Location = new Point(0, 0);
			this.rgrpShadingStylesLayoutControlItem.Name = "rgrpShadingStylesLayoutControlItem";
			this.rgrpShadingStylesLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.rgrpShadingStylesLayoutControlItem.Size = new Size(158, 158);
			this.rgrpShadingStylesLayoutControlItem.TextSize = new Size(0, 0);
			this.rgrpShadingStylesLayoutControlItem.TextVisible = false;
			// variantsLayoutControlGroup
			this.variantsLayoutControlGroup.Items.AddRange(new BaseLayoutItem[] {
				this.btnFirstGradientVariantLayoutControlItem,
				this.btnSecondGradientVariantLayoutControlItem,
				this.btnThirdGradientVariantLayoutControlItem,
				this.btnFourthGradientVariantLayoutControlItem});
			this.variantsLayoutControlGroup.LayoutMode = LayoutMode.Table;
			this.variantsLayoutControlGroup.Location = new Point(0, 185);
			this.variantsLayoutControlGroup.Name = "variantsLayoutControlGroup";
			columnDefinition3.SizeType = SizeType.Percent;
			columnDefinition3.Width = 100D;
			columnDefinition4.SizeType = SizeType.Percent;
			columnDefinition4.Width = 100D;
			this.variantsLayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new ColumnDefinition[] {
				columnDefinition3,
				columnDefinition4});
			rowDefinition3.Height = 100D;
			rowDefinition3.SizeType = SizeType.Percent;
			rowDefinition4.Height = 100D;
			rowDefinition4.SizeType = SizeType.Percent;
			this.variantsLayoutControlGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new RowDefinition[] {
				rowDefinition3,
				rowDefinition4});
			this.variantsLayoutControlGroup.OptionsTableLayoutItem.RowIndex = 1;
			this.variantsLayoutControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.variantsLayoutControlGroup.Size = new Size(164, 185);
			resources.ApplyResources(this.variantsLayoutControlGroup, "variantsLayoutControlGroup");
			// btnFirstGradientVariantLayoutControlItem
			this.btnFirstGradientVariantLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.btnFirstGradientVariantLayoutControlItem.ContentVertAlignment = VertAlignment.Top;
			this.btnFirstGradientVariantLayoutControlItem.Control = this.btnFirstGradientVariant;
			this.btnFirstGradientVariantLayoutControlItem.Location = new Point(0, 0);
			this.btnFirstGradientVariantLayoutControlItem.Name = "btnFirstGradientVariantLayoutControlItem";
			this.btnFirstGradientVariantLayoutControlItem.Size = new Size(79, 79);
			this.btnFirstGradientVariantLayoutControlItem.TextSize = new Size(0, 0);
			this.btnFirstGradientVariantLayoutControlItem.TextVisible = false;
			// btnSecondGradientVariantLayoutControlItem
			this.btnSecondGradientVariantLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			this.btnSecondGradientVariantLayoutControlItem.ContentVertAlignment = VertAlignment.Top;
			this.btnSecondGradientVariantLayoutControlItem.Control = this.btnSecondGradientVariant;
			this.btnSecondGradientVariantLayoutControlItem.Location = new Point(79, 0);
			this.btnSecondGradientVariantLayoutControlItem.Name = "btnSecondGradientVariantLayoutControlItem";
			this.btnSecondGradientVariantLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.btnSecondGradientVariantLayoutControlItem.Size = new Size(79, 79);
			this.btnSecondGradientVariantLayoutControlItem.TextSize = new Size(0, 0);
			this.btnSecondGradientVariantLayoutControlItem.TextVisible = false;
			// btnThirdGradientVariantLayoutControlItem
			this.btnThirdGradientVariantLayoutControlItem.ContentHorzAlignment = HorzAlignment.Near;
			this.btnThirdGradientVariantLayoutControlItem.ContentVertAlignment = VertAlignment.Bottom;
			this.btnThirdGradientVariantLayoutControlItem.Control = this.btnThirdGradientVariant;
			this.btnThirdGradientVariantLayoutControlItem.Location = new Point(0, 79);
			this.btnThirdGradientVariantLayoutControlItem.Name = "btnThirdGradientVariantLayoutControlItem";
			this.btnThirdGradientVariantLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
			this.btnThirdGradientVariantLayoutControlItem.Size = new Size(79, 79);
			this.btnThirdGradientVariantLayoutControlItem.TextSize = new Size(0, 0);
			this.btnThirdGradientVariantLayoutControlItem.TextVisible = false;
			// btnFourthGradientVariantLayoutControlItem
			this.btnFourthGradientVariantLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			this.btnFourthGradientVariantLayoutControlItem.ContentVertAlignment = VertAlignment.Bottom;
			this.btnFourthGradientVariantLayoutControlItem.Control = this.btnFourthGradientVariant;
			this.btnFourthGradientVariantLayoutControlItem.Location = new Point(79, 79);
			this.btnFourthGradientVariantLayoutControlItem.Name = "btnFourthGradientVariantLayoutControlItem";
			this.btnFourthGradientVariantLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.btnFourthGradientVariantLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
			this.btnFourthGradientVariantLayoutControlItem.Size = new Size(79, 79);
			this.btnFourthGradientVariantLayoutControlItem.TextSize = new Size(0, 0);
			this.btnFourthGradientVariantLayoutControlItem.TextVisible = false;
			// sampleLayoutControlGroup
			this.sampleLayoutControlGroup.Items.AddRange(new BaseLayoutItem[] {
				this.previewPanelLayoutControlItem});
			this.sampleLayoutControlGroup.Location = new Point(164, 185);
			this.sampleLayoutControlGroup.Name = "sampleLayoutControlGroup";
			this.sampleLayoutControlGroup.OptionsTableLayoutItem.ColumnIndex = 1;
			this.sampleLayoutControlGroup.OptionsTableLayoutItem.RowIndex = 1;
			this.sampleLayoutControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.sampleLayoutControlGroup.Size = new Size(164, 185);
			resources.ApplyResources(this.sampleLayoutControlGroup, "sampleLayoutControlGroup");
			// previewPanelLayoutControlItem
			this.previewPanelLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			this.previewPanelLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.previewPanelLayoutControlItem.Control = this.previewPanel;
			this.previewPanelLayoutControlItem.Location = new Point(0, 0);
			this.previewPanelLayoutControlItem.Name = "previewPanelLayoutControlItem";
			this.previewPanelLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.previewPanelLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
			this.previewPanelLayoutControlItem.Size = new Size(158, 158);
			this.previewPanelLayoutControlItem.TextSize = new Size(0, 0);
			this.previewPanelLayoutControlItem.TextVisible = false;
			// emptySpaceItem4
			this.emptySpaceItem4.AllowHotTrack = false;
			this.emptySpaceItem4.Location = new Point(0, 370);
			this.emptySpaceItem4.Name = "emptySpaceItem4";
			this.emptySpaceItem4.Size = new Size(170, 27);
			this.emptySpaceItem4.TextSize = new Size(0, 0);
			// btnOkLayoutControlItem
			this.btnOkLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			this.btnOkLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.btnOkLayoutControlItem.Control = this.btnOk;
			this.btnOkLayoutControlItem.Location = new Point(170, 370);
			this.btnOkLayoutControlItem.Name = "btnOkLayoutControlItem";
			this.btnOkLayoutControlItem.Size = new Size(79, 27);
			this.btnOkLayoutControlItem.TextSize = new Size(0, 0);
			this.btnOkLayoutControlItem.TextVisible = false;
			// btnCancelLayoutControlItem
			this.btnCancelLayoutControlItem.ContentHorzAlignment = HorzAlignment.Far;
			this.btnCancelLayoutControlItem.ContentVertAlignment = VertAlignment.Center;
			this.btnCancelLayoutControlItem.Control = this.btnCancel;
			this.btnCancelLayoutControlItem.Location = new Point(249, 370);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.Size = new Size(79, 27);
			this.btnCancelLayoutControlItem.TextSize = new Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			// FillEffectsFormatCellsForm
			this.AcceptButton = this.btnOk;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.fillEffectsFormatCellsFormLayoutControl);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FillEffectsFormatCellsForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = SizeGripStyle.Hide;
			((System.ComponentModel.ISupportInitialize)(this.edtSecondColor.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fillEffectsFormatCellsFormLayoutControl)).EndInit();
			this.fillEffectsFormatCellsFormLayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.previewPanel)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgrpShadingStyles.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtFirstColor.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorsLayoutControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblFirstColorLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtFirstColorLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblSecondColorLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtSecondColorLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.shadingStylesLayoutControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgrpShadingStylesLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.variantsLayoutControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnFirstGradientVariantLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSecondGradientVariantLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnThirdGradientVariantLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnFourthGradientVariantLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sampleLayoutControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.previewPanelLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnOkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
