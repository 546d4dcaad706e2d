/*
 * Shows a dialog that edits a rich edit document's watermark through a WatermarkFormController
 * built from the control passed in. The constructor builds the layout, creates the controller and
 * copies its current values into the editors. Only after that does it attach the change handlers.
 * Each editor handler writes its value back into the controller's text or picture options and
 * enables Apply and OK, which both call ApplyChanges. Choosing a watermark type sets
 * controller.WatermarkType and shows only that type's options group. Handlers are detached during
 * that refresh so the code's own Checked assignments do not feed back into the controller.
 */
namespace CYMENEX.IxriVik.Forms {
	#region using
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Windows.Forms;
	using CYMENEX.Utils;
	using CYMENEX.Utils.Menu;
	using CYMENEX.XtraEditors;
	using CYMENEX.XtraEditors.Controls;
	using CYMENEX.XtraLayout;
	using CYMENEX.XtraLayout.Utils;
	using CYMENEX.IxriVik.API.Native;
	using CYMENEX.IxriVik.Internal;
 	using CYMENEX.IxriVik.Localization;
 	using CYMENEX.IxriVik.Model;
	#endregion

	/// <summary>
	/// Implements IDXMenuManagerProvider by passing on the menu manager of the controller's
	/// RichEditControl, or null when the controller holds some other IRichEditControl.
	/// </summary>
	public class WatermarkForm : CYMENEX.XtraEditors.XtraForm, IDXMenuManagerProvider {
		/// <summary>
		/// Set from the parameters before CreateController runs, because the controller and
		/// DocumentModel are both built from it.
		/// </summary>
		private readonly IRichEditControl control;
		/// <summary>
		/// Stays null until Initialize runs; every event handler and MenuManager dereference it.
		/// </summary>
		WatermarkFormController controller;
		System.ComponentModel.IContainer components;
		private CYMENEX.XtraLayout.LayoutControl watermarkLayoutControl;
		private CYMENEX.XtraLayout.LayoutControlGroup root;
		protected CYMENEX.XtraEditors.SimpleButton applySB;
		protected CYMENEX.XtraEditors.SimpleButton okSB;
		private CYMENEX.XtraLayout.LayoutControlItem okSBLayoutControlItem;
		protected CYMENEX.XtraEditors.SimpleButton cancelSB;
		private CYMENEX.XtraLayout.LayoutControlItem cancelSBlayoutControlItem;
		protected CYMENEX.XtraEditors.CheckEdit noWatermarkCheckEdit;
		protected CYMENEX.XtraEditors.CheckEdit pictureWatermarkCheckEdit;
		protected CYMENEX.XtraEditors.CheckEdit textWatermarkCheckEdit;
		protected CYMENEX.XtraEditors.ComboBoxEdit applyToCB;
		private CYMENEX.XtraLayout.LayoutControlGroup innerPictureWatermarkControlGroup;
		protected CYMENEX.XtraEditors.CheckEdit washoutCE;
		private CYMENEX.XtraLayout.LayoutControlItem washoutControlItem;
		protected CYMENEX.XtraEditors.ComboBoxEdit textCB;
		protected CYMENEX.XtraEditors.FontEdit fontFE;
		protected CYMENEX.XtraEditors.ComboBoxEdit sizeCB;
		protected CYMENEX.XtraEditors.ComboBoxEdit scaleCBE;
		private CYMENEX.XtraLayout.LayoutControlItem scaleControlItem;
		protected CYMENEX.XtraEditors.ColorEdit colorCE;
		protected CYMENEX.XtraEditors.CheckEdit semitransparentCE;
		protected CYMENEX.XtraEditors.RadioGroup layoutRG;
		private CYMENEX.XtraEditors.SeparatorControl separatorControl1;
		private CYMENEX.XtraLayout.LayoutControlGroup footerControlGroup;
		private CYMENEX.XtraLayout.LayoutControlGroup headerControlGroup;
		private CYMENEX.XtraLayout.LayoutControlGroup workControlGroups;
		private LayoutControlItem applyTo;
		private LayoutControlGroup layoutControlGroup1;
		private LayoutControlItem applySBLayoutControlItem;
		private EmptySpaceItem emptySpaceItem3;
		private LayoutControlItem separator;
		private LayoutControlGroup radioButtonsControlGroup;
		private LayoutControlItem noWatermarkLayoutControlItem;
		private LayoutControlItem pictureWatermarkLayoutControlItem;
		private LayoutControlItem textWatermarkLayoutControlItem;
		private LayoutControlItem textWatermarkControlItem;
		private LayoutControlGroup innerTextWatermarkControlGroup;
		private LayoutControlItem fontLayoutControlItem;
		private LayoutControlItem layoutSwitcherControlItem;
		private LayoutControlGroup sizeAndColorControlGroup;
		private LayoutControlItem sizeLayoutControlItem;
		private LayoutControlItem colorControlItem;
		private LayoutControlItem semitransparentControlItem;
		protected CYMENEX.XtraEditors.ButtonEdit loadPicture;
		private LayoutControlItem loadAPictureControl;
		private CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup2;
		private CYMENEX.XtraLayout.LayoutControlGroup layoutControlGroup3;
		private CYMENEX.XtraLayout.EmptySpaceItem emptySpaceItem1;
		private LayoutControlGroup emptySpaceControlGroup;
		protected LabelControl noWatermarkControlText;
		private LayoutControlItem noWatermarkControl;
		private LayoutControlGroup noWatermarkControlGroupContainer;
		private EmptySpaceItem emptySpaceItem2;
		public IRichEditControl Control { get { return control; } }
		/// <summary>
		/// The cast assumes InnerControl is an InnerRichEditDocumentServer; any other inner control
		/// makes this getter throw InvalidCastException.
		/// </summary>
		protected DocumentModel DocumentModel { get { return ((InnerRichEditDocumentServer)Control.InnerControl).DocumentModel; } }
		/// <summary>
		/// Builds the controls only: no controller is created and no handlers are attached.
		/// </summary>
		private WatermarkForm() {
			InitializeComponent();
		}
		/// <summary>
		/// Order matters: control is assigned first, then the layout is built, then the controller
		/// is created, since CreateController reads Control and DocumentModel.
		/// </summary>
		public WatermarkForm(WatermarkFormControllerParameters controllerParameters) {
			Guard.ArgumentNotNull(controllerParameters, "controllerParameters");
			this.control = controllerParameters.Control;
			InitializeComponent();
			WatermarkFormController controller = CreateController();
			Initialize(controller);
			// UpdateForm ends in UpdateFormCore, which enables Apply and OK again, so both buttons
			// are enabled once construction finishes even though Initialize disabled them.
			UpdateForm();
		}
		/// <summary>
		/// Called from the constructor, so an override runs before the body of any derived class
		/// constructor.
		/// </summary>
		protected internal virtual WatermarkFormController CreateController() {
			return new WatermarkFormController(Control, DocumentModel);
		}
		/// <summary>
		/// The combos are filled before values are set so that index 0 exists for the zero size and
		/// scale cases. Handlers are subscribed last so these assignments raise no change events
		/// into the controller.
		/// </summary>
		void Initialize(WatermarkFormController controller) {
			this.controller = controller;
			FillTextCombo();
			FillSizeCombo();
			FillScaleCombo();
			FillApplyToCombo();
			SetButtonsEnabled(false);
			SetTextGroupValues();
			SetPictureGroupValues();
			SetApplyToValue();
			WatermaarkTypeRadioButtonInit(controller.WatermarkType);
			SubscribeControlsEvents();
		}
		void SetButtonsEnabled(bool enabled) {
			applySB.Enabled = enabled;
			okSB.Enabled = enabled;
		}
		/// <summary>
		/// Hides the no-watermark, picture and text groups and the apply-to item; the caller then
		/// shows only what the current type needs.
		/// </summary>
		void SetAllGroupInvisible() {
			noWatermarkControlGroupContainer.Visibility = LayoutVisibility.Never;
			innerPictureWatermarkControlGroup.Visibility = LayoutVisibility.Never;
			innerTextWatermarkControlGroup.Visibility = LayoutVisibility.Never;
			applyTo.Visibility = LayoutVisibility.Never;
		}
		/// <summary>
		/// A WatermarkType outside the three cases leaves every group and the apply-to item hidden.
		/// </summary>
		void WatermaarkTypeRadioButtonInit(WatermarkType watermarkType) {
			SetAllGroupInvisible();
			switch(watermarkType) {
				case WatermarkType.None:
					noWatermarkCheckEdit.Checked = true;
					noWatermarkControlGroupContainer.Visibility = LayoutVisibility.Always;
					break;
				case WatermarkType.Picture:
					pictureWatermarkCheckEdit.Checked = true;
					// With an image already present, the picture editor shows a localized caption
					// instead of the image URI.
					if(controller.Image != null) {
						loadPicture.Text = IxriVikLocalizer.GetString(IxriVikStringId.WatermarkFormTexPictureLoaded);
					}
					innerPictureWatermarkControlGroup.Visibility = LayoutVisibility.Always;
					applyTo.Visibility = LayoutVisibility.Always;
					break;
				case WatermarkType.Text:
					textWatermarkCheckEdit.Checked = true;
					innerTextWatermarkControlGroup.Visibility = LayoutVisibility.Always;
					applyTo.Visibility = LayoutVisibility.Always;
					break;
			}
		}
		void SetTextGroupValues() {
			// Index 0 means Diagonal and any other layout means index 1, the same mapping
			// OnLayoutRGSelectedIndexChanged uses in reverse.
			layoutRG.SelectedIndex = controller.TextWatermarkOptions.Layout == WatermarkLayout.Diagonal ? 0 : 1;
			semitransparentCE.Checked = controller.TextWatermarkOptions.Semitransparent;
			colorCE.Color = controller.TextWatermarkOptions.Color;
			fontFE.EditValue = controller.TextWatermarkOptions.FontFamily;
			textCB.EditValue = controller.Text;
			// A font size of 0 selects the first size entry, which FillSizeCombo builds from the
			// value 0.
			if(controller.TextWatermarkOptions.FontSize == 0) {
				sizeCB.SelectedIndex = 0;
				return;
			}
			sizeCB.EditValue = controller.TextWatermarkOptions.FontSize;
		}
		void SetApplyToValue() {
			// Index 1 stands for the current section and index 0 for the other entry, matching
			// OnApplyToCBSelectedIndexChanged.
			applyToCB.SelectedIndex = controller.ApplyToCurrentSection == true ? 1 : 0;
		}
		void SetPictureGroupValues() {
			washoutCE.Checked = controller.ImageWatermarkOptions.Washout;
			double scale = controller.ImageWatermarkOptions.Scale;
			// A scale of 0 selects the first entry, built from the value 0. Otherwise the scale
			// becomes truncated percent text: 1.5 gives "150%", 0.555 gives "55%".
			if(scale == 0) {
				scaleCBE.SelectedIndex = 0;
				return;
			}
			scaleCBE.EditValue = ((int)(scale * 100)).ToString() + "%";
		}
		/// <summary>
		/// Items are cleared, then added between BeginUpdate and EndUpdate; finally guarantees
		/// EndUpdate even if an item constructor throws.
		/// </summary>
		void FillTextCombo() {
			ComboBoxItemCollection items = textCB.Properties.Items;
			items.Clear();
			items.BeginUpdate();
			try {
				items.Add(new TextWatermarkListBoxItem(0));
				items.Add(new TextWatermarkListBoxItem(1));
				items.Add(new TextWatermarkListBoxItem(2));
				items.Add(new TextWatermarkListBoxItem(3));
				items.Add(new TextWatermarkListBoxItem(4));
				items.Add(new TextWatermarkListBoxItem(5));
				items.Add(new TextWatermarkListBoxItem(6));
				items.Add(new TextWatermarkListBoxItem(7));
				items.Add(new TextWatermarkListBoxItem(8));
				items.Add(new TextWatermarkListBoxItem(9));
			}
			finally {
				items.EndUpdate();
			}
		}
		/// <summary>
		/// The first entry is size 0, the value SetTextGroupValues maps to index 0.
		/// </summary>
		void FillSizeCombo() {
			ComboBoxItemCollection items = sizeCB.Properties.Items;
			items.Clear();
			items.BeginUpdate();
			try {
				items.Add(new FontSizeWatermarkListBoxItem(0));
				items.Add(new FontSizeWatermarkListBoxItem(36));
				items.Add(new FontSizeWatermarkListBoxItem(40));
				items.Add(new FontSizeWatermarkListBoxItem(44));
				items.Add(new FontSizeWatermarkListBoxItem(48));
				items.Add(new FontSizeWatermarkListBoxItem(54));
				items.Add(new FontSizeWatermarkListBoxItem(60));
				items.Add(new FontSizeWatermarkListBoxItem(66));
				items.Add(new FontSizeWatermarkListBoxItem(72));
				items.Add(new FontSizeWatermarkListBoxItem(80));
				items.Add(new FontSizeWatermarkListBoxItem(90));
				items.Add(new FontSizeWatermarkListBoxItem(96));
				items.Add(new FontSizeWatermarkListBoxItem(105));
				items.Add(new FontSizeWatermarkListBoxItem(120));
				items.Add(new FontSizeWatermarkListBoxItem(144));
			}
			finally {
				items.EndUpdate();
			}
		}
		/// <summary>
		/// Values are percentages that OnScaleCBEEditValueChanged divides by 100, so 500 becomes a
		/// scale of 5.0; 0 comes first for SetPictureGroupValues.
		/// </summary>
		void FillScaleCombo() {
			ComboBoxItemCollection items = scaleCBE.Properties.Items;
			items.Clear();
			items.BeginUpdate();
			try {
				items.Add(new PictureWatermarkScaleListBoxItem(0));
				items.Add(new PictureWatermarkScaleListBoxItem(500));
				items.Add(new PictureWatermarkScaleListBoxItem(200));
				items.Add(new PictureWatermarkScaleListBoxItem(150));
				items.Add(new PictureWatermarkScaleListBoxItem(100));
				items.Add(new PictureWatermarkScaleListBoxItem(50));
			}
			finally {
				items.EndUpdate();
			}
		}
		/// <summary>
		/// Two entries, indices 0 and 1, matching SetApplyToValue.
		/// </summary>
		void FillApplyToCombo() {
			ComboBoxItemCollection items = applyToCB.Properties.Items;
			items.Clear();
			items.BeginUpdate();
			try {
				items.Add(new ApplyToWatermarkListBoxItem(0));
				items.Add(new ApplyToWatermarkListBoxItem(1));
			}
			finally {
				items.EndUpdate();
			}
		}
		public IDXMenuManager MenuManager { 
			get {
				RichEditControl control = this.controller.RichEditControl as RichEditControl;
				return control != null ? control.MenuManager : null;
			}
		}
		/// <summary>
		/// Must add exactly the handlers UnsubscribeControlsEvents removes. One missing there would
		/// be attached again by each UpdateForm and then run several times per change.
		/// </summary>
		void SubscribeControlsEvents() {
			noWatermarkCheckEdit.CheckedChanged += OnNoWatermarkCheckEditCheckedChanged;
			pictureWatermarkCheckEdit.CheckedChanged += OnPictureWatermarkCheckEditCheckedChanged;
			textWatermarkCheckEdit.CheckedChanged += OnTextWatermarkCheckEditCheckedChanged;
			scaleCBE.EditValueChanged += OnScaleCBEEditValueChanged;
			washoutCE.CheckedChanged += OnWashoutCECheckedChanged;
			loadPicture.Click += OnSelectPictureBClick;
			applySB.Click += OnApplySBClick;
			okSB.Click += OnOkSBClick;
			textCB.EditValueChanged += OnTextCBEditValueChanged;
			fontFE.TextChanged += OnFontFETextChanged;
			sizeCB.EditValueChanged += OnSizeCBEditValueChanged;
			colorCE.ColorChanged += OnColorCEColorChanged;
			semitransparentCE.CheckedChanged += OnSemitransparentCECheckedChanged;
			layoutRG.SelectedIndexChanged += OnLayoutRGSelectedIndexChanged;
			applyToCB.SelectedIndexChanged += OnApplyToCBSelectedIndexChanged;
		}
		/// <summary>
		/// Like the other option handlers, it copies the editor value into the controller and marks
		/// the form changed by enabling Apply and OK.
		/// </summary>
		private void OnApplyToCBSelectedIndexChanged(object sender, EventArgs e) {
			controller.ApplyToCurrentSection = applyToCB.SelectedIndex == 1;
			SetButtonsEnabled(true);
		}
		private void OnLayoutRGSelectedIndexChanged(object sender, EventArgs e) {
			controller.TextWatermarkOptions.Layout = layoutRG.SelectedIndex == 0 ? WatermarkLayout.Diagonal : WatermarkLayout.Horizontal;
			SetButtonsEnabled(true);
		}
		private void OnSemitransparentCECheckedChanged(object sender, EventArgs e) {
			controller.TextWatermarkOptions.Semitransparent = semitransparentCE.Checked;
			SetButtonsEnabled(true);
		}
		private void OnColorCEColorChanged(object sender, EventArgs e) {
			controller.TextWatermarkOptions.Color = colorCE.Color;
			SetButtonsEnabled(true);
		}
		/// <summary>
		/// A picked list entry supplies its size directly. Typed text is parsed with the current
		/// culture and rounded with Math.Round's default to-even rule: "11.5" gives 12, "10.5"
		/// gives 10. Text that does not parse leaves the size unchanged, but the buttons are still
		/// enabled.
		/// </summary>
		private void OnSizeCBEditValueChanged(object sender, EventArgs e) {
			SetButtonsEnabled(true);
			FontSizeWatermarkListBoxItem fontItem = sizeCB.EditValue as FontSizeWatermarkListBoxItem;
			if(fontItem != null) {
				controller.TextWatermarkOptions.FontSize = fontItem.FontSizeWatermarkItemSize;
				return;
			}
			double result;
			if(double.TryParse(sizeCB.EditValue.ToString(), out result))
				controller.TextWatermarkOptions.FontSize = (int)Math.Round(result);
		}
		private void OnFontFETextChanged(object sender, EventArgs e) {
			controller.TextWatermarkOptions.FontFamily = fontFE.Text;
			SetButtonsEnabled(true);
		}
		/// <summary>
		/// Blank or whitespace-only text is skipped, so the controller keeps its previous text.
		/// </summary>
		private void OnTextCBEditValueChanged(object sender, EventArgs e) {
			string result = textCB.Text;
			if(!String.IsNullOrWhiteSpace(result))
				controller.Text = result;
			SetButtonsEnabled(true);
		}
		/// <summary>
		/// Setting DialogResult closes the dialog when it is shown modally. Cancel has no handler;
		/// it only has DialogResult.Cancel set in InitializeComponent.
		/// </summary>
		private void OnOkSBClick(object sender, EventArgs e) {
			controller.ApplyChanges();
			this.DialogResult = DialogResult.OK;
		}
		private void OnApplySBClick(object sender, EventArgs e) {
			controller.ApplyChanges();
		}
		/// <summary>
		/// When LoadPicture returns false, the caption and buttons are left as they were.
		/// </summary>
		private void OnSelectPictureBClick(object sender, EventArgs e) {
			if(controller.LoadPicture()) {
				loadPicture.Text = this.controller.ImageUri;
				SetButtonsEnabled(true);
			}
		}
		private void OnWashoutCECheckedChanged(object sender, EventArgs e) {
			controller.ImageWatermarkOptions.Washout = washoutCE.Checked;
			SetButtonsEnabled(true);
		}
		/// <summary>
		/// A list entry is divided by 100, so 150 gives 1.5. Typed text has "%" removed, is rounded
		/// and then divided: "125%" gives 1.25, "12.6" gives 0.13. Values outside 0 to 6550 or
		/// unparseable text are ignored.
		/// </summary>
		private void OnScaleCBEEditValueChanged(object sender, EventArgs e) {
			SetButtonsEnabled(true);
			PictureWatermarkScaleListBoxItem pictureItem = scaleCBE.EditValue as PictureWatermarkScaleListBoxItem;
			double resultUntyped;
			if(pictureItem != null) {
				controller.ImageWatermarkOptions.Scale = (double)(pictureItem.PictureWatermarkScaleItemScale / 100f);
				return;
			}
			if(double.TryParse(scaleCBE.EditValue.ToString().Replace("%", ""), out resultUntyped))
				if(resultUntyped >= 0 && resultUntyped <= 6550) {
					resultUntyped = Math.Round(resultUntyped);
					controller.ImageWatermarkOptions.Scale = resultUntyped / 100;
				}
		}
		/// <summary>
		/// Removes the same handlers SubscribeControlsEvents adds, letting UpdateForm change editor
		/// values without triggering them.
		/// </summary>
		void UnsubscribeControlsEvents() {
			noWatermarkCheckEdit.CheckedChanged -= OnNoWatermarkCheckEditCheckedChanged;
			pictureWatermarkCheckEdit.CheckedChanged -= OnPictureWatermarkCheckEditCheckedChanged;
			textWatermarkCheckEdit.CheckedChanged -= OnTextWatermarkCheckEditCheckedChanged;
			scaleCBE.EditValueChanged -= OnScaleCBEEditValueChanged;
			washoutCE.CheckedChanged -= OnWashoutCECheckedChanged;
			loadPicture.Click -= OnSelectPictureBClick;
			applySB.Click -= OnApplySBClick;
			okSB.Click -= OnOkSBClick;
			textCB.EditValueChanged -= OnTextCBEditValueChanged;
			fontFE.TextChanged -= OnFontFETextChanged;
			sizeCB.EditValueChanged -= OnSizeCBEditValueChanged;
			colorCE.ColorChanged -= OnColorCEColorChanged;
			semitransparentCE.CheckedChanged -= OnSemitransparentCECheckedChanged;
			layoutRG.SelectedIndexChanged -= OnLayoutRGSelectedIndexChanged;
			applyToCB.SelectedIndexChanged -= OnApplyToCBSelectedIndexChanged;
		}
		/// <summary>
		/// The three type check edits share RadioGroupIndex 1, so checking one also raises
		/// CheckedChanged on the one being unchecked. The early return lets only the newly checked
		/// edit update the controller.
		/// </summary>
		void OnTextWatermarkCheckEditCheckedChanged(object sender, EventArgs e) {
			if(!textWatermarkCheckEdit.Checked)
				return;
			controller.WatermarkType = CYMENEX.IxriVik.Model.WatermarkType.Text;
			UpdateForm();
		}
		void OnPictureWatermarkCheckEditCheckedChanged(object sender, EventArgs e) {
			if(!pictureWatermarkCheckEdit.Checked)
				return;
			controller.WatermarkType = CYMENEX.IxriVik.Model.WatermarkType.Picture;
			UpdateForm();
		}
		void OnNoWatermarkCheckEditCheckedChanged(object sender, EventArgs e) {
			if(!noWatermarkCheckEdit.Checked)
				return;
			controller.WatermarkType = CYMENEX.IxriVik.Model.WatermarkType.None;
			UpdateForm();
		}
		/// <summary>
		/// WatermaarkTypeRadioButtonInit sets Checked, which would otherwise re-enter these
		/// handlers and UpdateForm. The finally block re-attaches the handlers even if the refresh
		/// throws.
		/// </summary>
		protected internal virtual void UpdateForm() {
			UnsubscribeControlsEvents();
			try {
				UpdateFormCore();
			} finally {
				SubscribeControlsEvents();
			}
		}
		/// <summary>
		/// Runs with handlers already detached; it is safe to call directly only when nothing else
		/// needs to react to the Checked changes it makes.
		/// </summary>
		protected internal void UpdateFormCore() {
			SetButtonsEnabled(true);
			WatermaarkTypeRadioButtonInit(controller.WatermarkType);
		}
		/// <summary>
		/// components is disposed only on an explicit dispose (disposing true) and only if it was
		/// created.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if(disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds the layout. The root table has three auto-sized rows: a header with the type
		/// radios, a separator and the options column; a spacer; and a footer with apply-to plus
		/// Apply, OK and Cancel. Captions come from resources. The picture group starts hidden, and
		/// each component's BeginInit is paired with an EndInit.
		/// </summary>
		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(WatermarkForm));
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition1 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition1 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition2 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition3 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition2 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition3 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition4 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition4 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition5 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition6 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition5 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition7 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition8 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition6 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition7 = new CYMENEX.XtraLayout.RowDefinition();
			this.watermarkLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
			this.noWatermarkControlText = new CYMENEX.XtraEditors.LabelControl();
			this.separatorControl1 = new CYMENEX.XtraEditors.SeparatorControl();
			this.layoutRG = new CYMENEX.XtraEditors.RadioGroup();
			this.semitransparentCE = new CYMENEX.XtraEditors.CheckEdit();
			this.colorCE = new CYMENEX.XtraEditors.ColorEdit();
			this.scaleCBE = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.sizeCB = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.fontFE = new CYMENEX.XtraEditors.FontEdit();
			this.textCB = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.washoutCE = new CYMENEX.XtraEditors.CheckEdit();
			this.applyToCB = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.textWatermarkCheckEdit = new CYMENEX.XtraEditors.CheckEdit();
			this.pictureWatermarkCheckEdit = new CYMENEX.XtraEditors.CheckEdit();
			this.noWatermarkCheckEdit = new CYMENEX.XtraEditors.CheckEdit();
			this.cancelSB = new CYMENEX.XtraEditors.SimpleButton();
			this.okSB = new CYMENEX.XtraEditors.SimpleButton();
			this.applySB = new CYMENEX.XtraEditors.SimpleButton();
			this.loadPicture = new CYMENEX.XtraEditors.ButtonEdit();
			this.root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.footerControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.applyTo = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlGroup1 = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.applySBLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.okSBLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.cancelSBlayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem3 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.headerControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.separator = new CYMENEX.XtraLayout.LayoutControlItem();
			this.radioButtonsControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.noWatermarkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.pictureWatermarkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.textWatermarkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.emptySpaceItem2 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.workControlGroups = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.innerPictureWatermarkControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.loadAPictureControl = new CYMENEX.XtraLayout.LayoutControlItem();
			this.washoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.scaleControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.innerTextWatermarkControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.textWatermarkControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.fontLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutSwitcherControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.sizeAndColorControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.sizeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.colorControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.semitransparentControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.noWatermarkControlGroupContainer = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.noWatermarkControl = new CYMENEX.XtraLayout.LayoutControlItem();
			this.layoutControlGroup2 = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.emptySpaceItem1 = new CYMENEX.XtraLayout.EmptySpaceItem();
			this.layoutControlGroup3 = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.emptySpaceControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			((System.ComponentModel.ISupportInitialize)(this.watermarkLayoutControl)).BeginInit();
			this.watermarkLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutRG.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.semitransparentCE.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorCE.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.scaleCBE.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sizeCB.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fontFE.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textCB.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.washoutCE.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.applyToCB.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textWatermarkCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureWatermarkCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.noWatermarkCheckEdit.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.loadPicture.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.footerControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.applyTo)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.applySBLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.okSBLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelSBlayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.headerControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.separator)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.radioButtonsControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.noWatermarkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureWatermarkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textWatermarkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.workControlGroups)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.innerPictureWatermarkControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.loadAPictureControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.washoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.scaleControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.innerTextWatermarkControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.textWatermarkControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.fontLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutSwitcherControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sizeAndColorControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.sizeLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.colorControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.semitransparentControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.noWatermarkControlGroupContainer)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.noWatermarkControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceControlGroup)).BeginInit();
			this.SuspendLayout();
			this.watermarkLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.watermarkLayoutControl, "watermarkLayoutControl");
			this.watermarkLayoutControl.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.watermarkLayoutControl.Controls.Add(this.noWatermarkControlText);
			this.watermarkLayoutControl.Controls.Add(this.separatorControl1);
			this.watermarkLayoutControl.Controls.Add(this.layoutRG);
			this.watermarkLayoutControl.Controls.Add(this.semitransparentCE);
			this.watermarkLayoutControl.Controls.Add(this.colorCE);
			this.watermarkLayoutControl.Controls.Add(this.scaleCBE);
			this.watermarkLayoutControl.Controls.Add(this.sizeCB);
			this.watermarkLayoutControl.Controls.Add(this.fontFE);
			this.watermarkLayoutControl.Controls.Add(this.textCB);
			this.watermarkLayoutControl.Controls.Add(this.washoutCE);
			this.watermarkLayoutControl.Controls.Add(this.applyToCB);
			this.watermarkLayoutControl.Controls.Add(this.textWatermarkCheckEdit);
			this.watermarkLayoutControl.Controls.Add(this.pictureWatermarkCheckEdit);
			this.watermarkLayoutControl.Controls.Add(this.noWatermarkCheckEdit);
			this.watermarkLayoutControl.Controls.Add(this.cancelSB);
			this.watermarkLayoutControl.Controls.Add(this.okSB);
			this.watermarkLayoutControl.Controls.Add(this.applySB);
			this.watermarkLayoutControl.Controls.Add(this.loadPicture);
			this.watermarkLayoutControl.Name = "watermarkLayoutControl";
			this.watermarkLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(692, 241, 827, 524);
			this.watermarkLayoutControl.Root = this.root;
			resources.ApplyResources(this.noWatermarkControlText, "noWatermarkControlText");
			this.noWatermarkControlText.Name = "noWatermarkControlText";
			this.noWatermarkControlText.StyleController = this.watermarkLayoutControl;
			this.separatorControl1.LineOrientation = System.Windows.Forms.Orientation.Vertical;
			resources.ApplyResources(this.separatorControl1, "separatorControl1");
			this.separatorControl1.Name = "separatorControl1";
			this.layoutRG.AutoSizeInLayoutControl = true;
			resources.ApplyResources(this.layoutRG, "layoutRG");
			this.layoutRG.Name = "layoutRG";
			this.layoutRG.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.layoutRG.Properties.Appearance.Options.UseBackColor = true;
			this.layoutRG.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.layoutRG.Properties.Columns = 2;
			this.layoutRG.Properties.Items.AddRange(new CYMENEX.XtraEditors.Controls.RadioGroupItem[] {
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("layoutRG.Properties.Items"))), resources.GetString("layoutRG.Properties.Items1")),
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("layoutRG.Properties.Items2"))), resources.GetString("layoutRG.Properties.Items3"))});
			this.layoutRG.StyleController = this.watermarkLayoutControl;
			resources.ApplyResources(this.semitransparentCE, "semitransparentCE");
			this.semitransparentCE.AutoSizeInLayoutControl = true;
			this.semitransparentCE.Name = "semitransparentCE";
			this.semitransparentCE.Properties.Caption = resources.GetString("semitransparentCE.Properties.Caption");
			this.semitransparentCE.StyleController = this.watermarkLayoutControl;
			resources.ApplyResources(this.colorCE, "colorCE");
			this.colorCE.Name = "colorCE";
			this.colorCE.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("colorCE.Properties.Buttons"))))});
			this.colorCE.StyleController = this.watermarkLayoutControl;
			resources.ApplyResources(this.scaleCBE, "scaleCBE");
			this.scaleCBE.Name = "scaleCBE";
			this.scaleCBE.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("scaleCBE.Properties.Buttons"))))});
			this.scaleCBE.StyleController = this.watermarkLayoutControl;
			resources.ApplyResources(this.sizeCB, "sizeCB");
			this.sizeCB.Name = "sizeCB";
			this.sizeCB.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("sizeCB.Properties.Buttons"))))});
			this.sizeCB.StyleController = this.watermarkLayoutControl;
			resources.ApplyResources(this.fontFE, "fontFE");
			this.fontFE.Name = "fontFE";
			this.fontFE.Properties.AccessibleRole = System.Windows.Forms.AccessibleRole.ComboBox;
			this.fontFE.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("fontFE.Properties.Buttons"))))});
			this.fontFE.StyleController = this.watermarkLayoutControl;
			resources.ApplyResources(this.textCB, "textCB");
			this.textCB.Name = "textCB";
			this.textCB.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("textCB.Properties.Buttons"))))});
			this.textCB.StyleController = this.watermarkLayoutControl;
			this.washoutCE.AutoSizeInLayoutControl = true;
			resources.ApplyResources(this.washoutCE, "washoutCE");
			this.washoutCE.Name = "washoutCE";
			this.washoutCE.Properties.Caption = resources.GetString("washoutCE.Properties.Caption");
			this.washoutCE.StyleController = this.watermarkLayoutControl;
			resources.ApplyResources(this.applyToCB, "applyToCB");
			this.applyToCB.Name = "applyToCB";
			this.applyToCB.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("applyToCB.Properties.Buttons"))))});
			this.applyToCB.StyleController = this.watermarkLayoutControl;
			this.textWatermarkCheckEdit.AutoSizeInLayoutControl = true;
			resources.ApplyResources(this.textWatermarkCheckEdit, "textWatermarkCheckEdit");
			this.textWatermarkCheckEdit.Name = "textWatermarkCheckEdit";
			this.textWatermarkCheckEdit.Properties.AutoWidth = true;
			this.textWatermarkCheckEdit.Properties.Caption = resources.GetString("textWatermarkCheckEdit.Properties.Caption");
			this.textWatermarkCheckEdit.Properties.CheckStyle = CYMENEX.XtraEditors.Controls.CheckStyles.Radio;
			this.textWatermarkCheckEdit.Properties.RadioGroupIndex = 1;
			this.textWatermarkCheckEdit.StyleController = this.watermarkLayoutControl;
			this.textWatermarkCheckEdit.TabStop = false;
			this.pictureWatermarkCheckEdit.AutoSizeInLayoutControl = true;
			resources.ApplyResources(this.pictureWatermarkCheckEdit, "pictureWatermarkCheckEdit");
			this.pictureWatermarkCheckEdit.Name = "pictureWatermarkCheckEdit";
			this.pictureWatermarkCheckEdit.Properties.AutoWidth = true;
			this.pictureWatermarkCheckEdit.Properties.Caption = resources.GetString("pictureWatermarkCheckEdit.Properties.Caption");
			this.pictureWatermarkCheckEdit.Properties.CheckStyle = CYMENEX.XtraEditors.Controls.CheckStyles.Radio;
			this.pictureWatermarkCheckEdit.Properties.RadioGroupIndex = 1;
			this.pictureWatermarkCheckEdit.StyleController = this.watermarkLayoutControl;
			this.pictureWatermarkCheckEdit.TabStop = false;
			this.noWatermarkCheckEdit.AutoSizeInLayoutControl = true;
			resources.ApplyResources(this.noWatermarkCheckEdit, "noWatermarkCheckEdit");
			this.noWatermarkCheckEdit.Name = "noWatermarkCheckEdit";
			this.noWatermarkCheckEdit.Properties.AutoWidth = true;
			this.noWatermarkCheckEdit.Properties.Caption = resources.GetString("noWatermarkCheckEdit.Properties.Caption");
			this.noWatermarkCheckEdit.Properties.CheckStyle = CYMENEX.XtraEditors.Controls.CheckStyles.Radio;
			this.noWatermarkCheckEdit.Properties.RadioGroupIndex = 1;
			this.noWatermarkCheckEdit.StyleController = this.watermarkLayoutControl;
			this.cancelSB.AutoWidthInLayoutControl = true;
			this.cancelSB.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.cancelSB, "cancelSB");
			this.cancelSB.Name = "cancelSB";
			this.cancelSB.StyleController = this.watermarkLayoutControl;
			this.okSB.AutoWidthInLayoutControl = true;
			resources.ApplyResources(this.okSB, "okSB");
			this.okSB.Name = "okSB";
			this.okSB.StyleController = this.watermarkLayoutControl;
			this.applySB.AutoWidthInLayoutControl = true;
			resources.ApplyResources(this.applySB, "applySB");
			this.applySB.Name = "applySB";
			this.applySB.StyleController = this.watermarkLayoutControl;
			resources.ApplyResources(this.loadPicture, "loadPicture");
			this.loadPicture.Name = "loadPicture";
			this.loadPicture.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton()});
			this.loadPicture.StyleController = this.watermarkLayoutControl;
			this.root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.root.GroupBordersVisible = false;
			this.root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.footerControlGroup,
            this.headerControlGroup,
            this.layoutControlGroup2});
			this.root.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
			this.root.Name = "Root";
			columnDefinition1.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition1.Width = 100;
			this.root.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            columnDefinition1});
			rowDefinition1.Height = 301;
			rowDefinition1.SizeType = System.Windows.Forms.SizeType.AutoSize;
			rowDefinition2.Height = 46;
			rowDefinition2.SizeType = System.Windows.Forms.SizeType.AutoSize;
			rowDefinition3.Height = 29;
			rowDefinition3.SizeType = System.Windows.Forms.SizeType.AutoSize;
			this.root.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            rowDefinition1,
            rowDefinition2,
            rowDefinition3});
			this.root.Padding = new CYMENEX.XtraLayout.Utils.Padding(10, 10, 10, 0);
			this.root.Size = new System.Drawing.Size(548, 386);
			this.root.TextVisible = false;
			resources.ApplyResources(this.footerControlGroup, "footerControlGroup");
			this.footerControlGroup.GroupBordersVisible = false;
			this.footerControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.applyTo,
            this.layoutControlGroup1});
			this.footerControlGroup.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
			this.footerControlGroup.Location = new System.Drawing.Point(0, 347);
			this.footerControlGroup.Name = "footerControlGroup";
			columnDefinition2.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition2.Width = 100;
			columnDefinition3.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition3.Width = 100;
			this.footerControlGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            columnDefinition2,
            columnDefinition3});
			rowDefinition4.Height = 100;
			rowDefinition4.SizeType = System.Windows.Forms.SizeType.Percent;
			this.footerControlGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            rowDefinition4});
			this.footerControlGroup.OptionsTableLayoutItem.RowIndex = 2;
			this.footerControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.footerControlGroup.Size = new System.Drawing.Size(528, 29);
			this.applyTo.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.applyTo.Control = this.applyToCB;
			resources.ApplyResources(this.applyTo, "applyTo");
			this.applyTo.Location = new System.Drawing.Point(0, 0);
			this.applyTo.Name = "applyTo";
			this.applyTo.Size = new System.Drawing.Size(264, 29);
			this.applyTo.TextSize = new System.Drawing.Size(44, 13);
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.applySBLayoutControlItem,
            this.okSBLayoutControlItem,
            this.cancelSBlayoutControlItem,
            this.emptySpaceItem3});
			this.layoutControlGroup1.Location = new System.Drawing.Point(264, 0);
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.OptionsTableLayoutItem.ColumnIndex = 1;
			this.layoutControlGroup1.Padding = new CYMENEX.XtraLayout.Utils.Padding(10, 10, 10, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(264, 29);
			this.applySBLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.applySBLayoutControlItem.Control = this.applySB;
			resources.ApplyResources(this.applySBLayoutControlItem, "applySBLayoutControlItem");
			this.applySBLayoutControlItem.Location = new System.Drawing.Point(27, 0);
			this.applySBLayoutControlItem.Name = "applySBLayoutControlItem";
			this.applySBLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.applySBLayoutControlItem.Size = new System.Drawing.Size(79, 29);
			this.applySBLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.applySBLayoutControlItem.TextVisible = false;
			this.okSBLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.okSBLayoutControlItem.Control = this.okSB;
			resources.ApplyResources(this.okSBLayoutControlItem, "okSBLayoutControlItem");
			this.okSBLayoutControlItem.Location = new System.Drawing.Point(106, 0);
			this.okSBLayoutControlItem.Name = "okSBLayoutControlItem";
			this.okSBLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.okSBLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
			this.okSBLayoutControlItem.Size = new System.Drawing.Size(79, 29);
			this.okSBLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.okSBLayoutControlItem.TextVisible = false;
			this.cancelSBlayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.cancelSBlayoutControlItem.Control = this.cancelSB;
			resources.ApplyResources(this.cancelSBlayoutControlItem, "cancelSBlayoutControlItem");
			this.cancelSBlayoutControlItem.Location = new System.Drawing.Point(185, 0);
			this.cancelSBlayoutControlItem.Name = "cancelSBlayoutControlItem";
			this.cancelSBlayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.cancelSBlayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
			this.cancelSBlayoutControlItem.Size = new System.Drawing.Size(79, 29);
			this.cancelSBlayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.cancelSBlayoutControlItem.TextVisible = false;
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new System.Drawing.Point(0, 0);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(27, 29);
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			this.headerControlGroup.GroupBordersVisible = false;
			this.headerControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.separator,
            this.radioButtonsControlGroup,
            this.workControlGroups});
			this.headerControlGroup.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
			this.headerControlGroup.Location = new System.Drawing.Point(0, 0);
			this.headerControlGroup.Name = "headerControlGroup";
			columnDefinition4.SizeType = System.Windows.Forms.SizeType.AutoSize;
			columnDefinition4.Width = 158;
			columnDefinition5.SizeType = System.Windows.Forms.SizeType.AutoSize;
			columnDefinition5.Width = 24;
			columnDefinition6.SizeType = System.Windows.Forms.SizeType.AutoSize;
			columnDefinition6.Width = 346;
			this.headerControlGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            columnDefinition4,
            columnDefinition5,
            columnDefinition6});
			rowDefinition5.Height = 100;
			rowDefinition5.SizeType = System.Windows.Forms.SizeType.Percent;
			this.headerControlGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            rowDefinition5});
			this.headerControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(17, 17, 10, 10);
			this.headerControlGroup.Size = new System.Drawing.Size(528, 301);
			this.separator.Control = this.separatorControl1;
			this.separator.Location = new System.Drawing.Point(158, 0);
			this.separator.Name = "separator";
			this.separator.OptionsTableLayoutItem.ColumnIndex = 1;
			this.separator.Size = new System.Drawing.Size(24, 301);
			this.separator.TextSize = new System.Drawing.Size(0, 0);
			this.separator.TextVisible = false;
			this.radioButtonsControlGroup.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.radioButtonsControlGroup.GroupBordersVisible = false;
			this.radioButtonsControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.noWatermarkLayoutControlItem,
            this.pictureWatermarkLayoutControlItem,
            this.textWatermarkLayoutControlItem,
            this.emptySpaceItem2});
			this.radioButtonsControlGroup.Location = new System.Drawing.Point(0, 0);
			this.radioButtonsControlGroup.Name = "radioButtonsControlGroup";
			this.radioButtonsControlGroup.OptionsItemText.TextToControlDistance = 3;
			this.radioButtonsControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(17, 9, 2, 2);
			this.radioButtonsControlGroup.Size = new System.Drawing.Size(158, 301);
			this.noWatermarkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Center;
			this.noWatermarkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.noWatermarkLayoutControlItem.Control = this.noWatermarkCheckEdit;
			resources.ApplyResources(this.noWatermarkLayoutControlItem, "noWatermarkLayoutControlItem");
			this.noWatermarkLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.noWatermarkLayoutControlItem.Name = "noWatermarkLayoutControlItem";
			this.noWatermarkLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 0, 20, 2);
			this.noWatermarkLayoutControlItem.Size = new System.Drawing.Size(128, 42);
			this.noWatermarkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.noWatermarkLayoutControlItem.TextVisible = false;
			this.pictureWatermarkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Center;
			this.pictureWatermarkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.pictureWatermarkLayoutControlItem.Control = this.pictureWatermarkCheckEdit;
			resources.ApplyResources(this.pictureWatermarkLayoutControlItem, "pictureWatermarkLayoutControlItem");
			this.pictureWatermarkLayoutControlItem.Location = new System.Drawing.Point(0, 42);
			this.pictureWatermarkLayoutControlItem.Name = "pictureWatermarkLayoutControlItem";
			this.pictureWatermarkLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 0, 2, 2);
			this.pictureWatermarkLayoutControlItem.Size = new System.Drawing.Size(128, 24);
			this.pictureWatermarkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.pictureWatermarkLayoutControlItem.TextVisible = false;
			this.textWatermarkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Center;
			this.textWatermarkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.textWatermarkLayoutControlItem.Control = this.textWatermarkCheckEdit;
			resources.ApplyResources(this.textWatermarkLayoutControlItem, "textWatermarkLayoutControlItem");
			this.textWatermarkLayoutControlItem.Location = new System.Drawing.Point(0, 66);
			this.textWatermarkLayoutControlItem.Name = "textWatermarkLayoutControlItem";
			this.textWatermarkLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 0, 2, 2);
			this.textWatermarkLayoutControlItem.Size = new System.Drawing.Size(128, 24);
			this.textWatermarkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.textWatermarkLayoutControlItem.TextVisible = false;
			this.emptySpaceItem2.AllowHotTrack = false;
			this.emptySpaceItem2.Location = new System.Drawing.Point(0, 90);
			this.emptySpaceItem2.Name = "emptySpaceItem2";
			this.emptySpaceItem2.Size = new System.Drawing.Size(128, 203);
			this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
			this.workControlGroups.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.workControlGroups.GroupBordersVisible = false;
			this.workControlGroups.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.innerPictureWatermarkControlGroup,
            this.innerTextWatermarkControlGroup,
            this.noWatermarkControlGroupContainer});
			this.workControlGroups.Location = new System.Drawing.Point(182, 0);
			this.workControlGroups.Name = "workControlGroups";
			this.workControlGroups.OptionsTableLayoutItem.ColumnIndex = 2;
			this.workControlGroups.Padding = new CYMENEX.XtraLayout.Utils.Padding(17, 17, 2, 2);
			this.workControlGroups.Size = new System.Drawing.Size(346, 301);
			this.innerPictureWatermarkControlGroup.GroupBordersVisible = false;
			this.innerPictureWatermarkControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.loadAPictureControl,
            this.washoutControlItem,
            this.scaleControlItem});
			this.innerPictureWatermarkControlGroup.Location = new System.Drawing.Point(0, 0);
			this.innerPictureWatermarkControlGroup.Name = "innerPictureWatermarkControlGroup";
			this.innerPictureWatermarkControlGroup.OptionsTableLayoutItem.ColumnIndex = 1;
			this.innerPictureWatermarkControlGroup.Size = new System.Drawing.Size(308, 108);
			this.innerPictureWatermarkControlGroup.Visibility = CYMENEX.XtraLayout.Utils.LayoutVisibility.Never;
			this.loadAPictureControl.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.loadAPictureControl.Control = this.loadPicture;
			resources.ApplyResources(this.loadAPictureControl, "loadAPictureControl");
			this.loadAPictureControl.Location = new System.Drawing.Point(0, 0);
			this.loadAPictureControl.Name = "loadAPictureControl";
			this.loadAPictureControl.OptionsTableLayoutItem.ColumnIndex = 1;
			this.loadAPictureControl.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 20, 2);
			this.loadAPictureControl.Size = new System.Drawing.Size(308, 42);
			this.loadAPictureControl.TextSize = new System.Drawing.Size(44, 13);
			this.washoutControlItem.Control = this.washoutCE;
			this.washoutControlItem.Location = new System.Drawing.Point(0, 66);
			this.washoutControlItem.Name = "washoutControlItem";
			this.washoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.washoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 20, 2);
			this.washoutControlItem.Size = new System.Drawing.Size(308, 42);
			this.washoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.washoutControlItem.TextVisible = false;
			this.scaleControlItem.Control = this.scaleCBE;
			resources.ApplyResources(this.scaleControlItem, "scaleControlItem");
			this.scaleControlItem.Location = new System.Drawing.Point(0, 42);
			this.scaleControlItem.Name = "scaleControlItem";
			this.scaleControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 130, 2, 2);
			this.scaleControlItem.Size = new System.Drawing.Size(308, 24);
			this.scaleControlItem.TextSize = new System.Drawing.Size(44, 13);
			this.innerTextWatermarkControlGroup.GroupBordersVisible = false;
			this.innerTextWatermarkControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.textWatermarkControlItem,
            this.fontLayoutControlItem,
            this.layoutSwitcherControlItem,
            this.sizeAndColorControlGroup});
			this.innerTextWatermarkControlGroup.Location = new System.Drawing.Point(0, 108);
			this.innerTextWatermarkControlGroup.Name = "innerTextWatermarkControlGroup";
			this.innerTextWatermarkControlGroup.OptionsTableLayoutItem.ColumnIndex = 1;
			this.innerTextWatermarkControlGroup.Size = new System.Drawing.Size(308, 168);
			this.textWatermarkControlItem.Control = this.textCB;
			resources.ApplyResources(this.textWatermarkControlItem, "textWatermarkControlItem");
			this.textWatermarkControlItem.Location = new System.Drawing.Point(0, 0);
			this.textWatermarkControlItem.Name = "textWatermarkControlItem";
			this.textWatermarkControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 2, 20, 2);
			this.textWatermarkControlItem.Size = new System.Drawing.Size(308, 42);
			this.textWatermarkControlItem.TextSize = new System.Drawing.Size(44, 13);
			this.fontLayoutControlItem.Control = this.fontFE;
			resources.ApplyResources(this.fontLayoutControlItem, "fontLayoutControlItem");
			this.fontLayoutControlItem.Location = new System.Drawing.Point(0, 42);
			this.fontLayoutControlItem.Name = "fontLayoutControlItem";
			this.fontLayoutControlItem.Size = new System.Drawing.Size(308, 24);
			this.fontLayoutControlItem.TextSize = new System.Drawing.Size(44, 13);
			this.layoutSwitcherControlItem.Control = this.layoutRG;
			resources.ApplyResources(this.layoutSwitcherControlItem, "layoutSwitcherControlItem");
			this.layoutSwitcherControlItem.Location = new System.Drawing.Point(0, 114);
			this.layoutSwitcherControlItem.Name = "layoutSwitcherControlItem";
			this.layoutSwitcherControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(2, 100, 20, 2);
			this.layoutSwitcherControlItem.Size = new System.Drawing.Size(308, 54);
			this.layoutSwitcherControlItem.TextSize = new System.Drawing.Size(44, 13);
			this.sizeAndColorControlGroup.GroupBordersVisible = false;
			this.sizeAndColorControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.sizeLayoutControlItem,
            this.colorControlItem,
            this.semitransparentControlItem});
			this.sizeAndColorControlGroup.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
			this.sizeAndColorControlGroup.Location = new System.Drawing.Point(0, 66);
			this.sizeAndColorControlGroup.Name = "sizeAndColorControlGroup";
			columnDefinition7.SizeType = System.Windows.Forms.SizeType.AutoSize;
			columnDefinition7.Width = 199;
			columnDefinition8.SizeType = System.Windows.Forms.SizeType.AutoSize;
			columnDefinition8.Width = 109;
			this.sizeAndColorControlGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            columnDefinition7,
            columnDefinition8});
			rowDefinition6.Height = 24;
			rowDefinition6.SizeType = System.Windows.Forms.SizeType.AutoSize;
			rowDefinition7.Height = 24;
			rowDefinition7.SizeType = System.Windows.Forms.SizeType.AutoSize;
			this.sizeAndColorControlGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            rowDefinition6,
            rowDefinition7});
			this.sizeAndColorControlGroup.Size = new System.Drawing.Size(308, 48);
			this.sizeLayoutControlItem.Control = this.sizeCB;
			resources.ApplyResources(this.sizeLayoutControlItem, "sizeLayoutControlItem");
			this.sizeLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.sizeLayoutControlItem.Name = "sizeLayoutControlItem";
			this.sizeLayoutControlItem.Size = new System.Drawing.Size(199, 24);
			this.sizeLayoutControlItem.TextSize = new System.Drawing.Size(44, 13);
			this.colorControlItem.Control = this.colorCE;
			resources.ApplyResources(this.colorControlItem, "colorControlItem");
			this.colorControlItem.Location = new System.Drawing.Point(0, 24);
			this.colorControlItem.Name = "colorControlItem";
			this.colorControlItem.OptionsTableLayoutItem.RowIndex = 1;
			this.colorControlItem.Size = new System.Drawing.Size(199, 24);
			this.colorControlItem.TextSize = new System.Drawing.Size(44, 13);
			this.semitransparentControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.semitransparentControlItem.Control = this.semitransparentCE;
			this.semitransparentControlItem.Location = new System.Drawing.Point(199, 24);
			this.semitransparentControlItem.Name = "semitransparentControlItem";
			this.semitransparentControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.semitransparentControlItem.OptionsTableLayoutItem.RowIndex = 1;
			this.semitransparentControlItem.Size = new System.Drawing.Size(109, 24);
			this.semitransparentControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.semitransparentControlItem.TextVisible = false;
			this.noWatermarkControlGroupContainer.GroupBordersVisible = false;
			this.noWatermarkControlGroupContainer.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.noWatermarkControl});
			this.noWatermarkControlGroupContainer.Location = new System.Drawing.Point(0, 276);
			this.noWatermarkControlGroupContainer.Name = "noWatermarkControlGroupContainer";
			this.noWatermarkControlGroupContainer.Size = new System.Drawing.Size(308, 17);
			this.noWatermarkControl.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Center;
			this.noWatermarkControl.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.noWatermarkControl.Control = this.noWatermarkControlText;
			this.noWatermarkControl.Location = new System.Drawing.Point(0, 0);
			this.noWatermarkControl.Name = "noWatermarkControl";
			this.noWatermarkControl.Size = new System.Drawing.Size(308, 17);
			this.noWatermarkControl.TextSize = new System.Drawing.Size(0, 0);
			this.noWatermarkControl.TextVisible = false;
			this.layoutControlGroup2.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.layoutControlGroup2.GroupBordersVisible = false;
			this.layoutControlGroup2.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem1});
			this.layoutControlGroup2.Location = new System.Drawing.Point(0, 301);
			this.layoutControlGroup2.Name = "layoutControlGroup2";
			this.layoutControlGroup2.OptionsTableLayoutItem.RowIndex = 1;
			this.layoutControlGroup2.Padding = new CYMENEX.XtraLayout.Utils.Padding(10, 10, 16, 16);
			this.layoutControlGroup2.Size = new System.Drawing.Size(528, 46);
			this.emptySpaceItem1.AllowHotTrack = false;
			this.emptySpaceItem1.Location = new System.Drawing.Point(0, 0);
			this.emptySpaceItem1.Name = "emptySpaceItem1";
			this.emptySpaceItem1.OptionsTableLayoutItem.RowIndex = 1;
			this.emptySpaceItem1.Size = new System.Drawing.Size(504, 10);
			this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
			resources.ApplyResources(this.layoutControlGroup3, "layoutControlGroup3");
			this.layoutControlGroup3.GroupBordersVisible = false;
			this.layoutControlGroup3.Location = new System.Drawing.Point(182, 0);
			this.layoutControlGroup3.Name = "layoutControlGroup3";
			this.layoutControlGroup3.OptionsTableLayoutItem.ColumnIndex = 2;
			this.layoutControlGroup3.Size = new System.Drawing.Size(467, 321);
			this.emptySpaceControlGroup.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.emptySpaceControlGroup.GroupBordersVisible = false;
			this.emptySpaceControlGroup.Location = new System.Drawing.Point(0, 321);
			this.emptySpaceControlGroup.Name = "layoutControlGroup2";
			this.emptySpaceControlGroup.OptionsTableLayoutItem.RowIndex = 1;
			this.emptySpaceControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(9, 9, 13, 13);
			this.emptySpaceControlGroup.Size = new System.Drawing.Size(649, 123);
			resources.ApplyResources(this.emptySpaceControlGroup, "emptySpaceControlGroup");
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.watermarkLayoutControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WatermarkForm";
			((System.ComponentModel.ISupportInitialize)(this.watermarkLayoutControl)).EndInit();
			this.watermarkLayoutControl.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.separatorControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutRG.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.semitransparentCE.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorCE.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.scaleCBE.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sizeCB.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fontFE.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textCB.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.washoutCE.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.applyToCB.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textWatermarkCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureWatermarkCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.noWatermarkCheckEdit.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.loadPicture.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.footerControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.applyTo)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.applySBLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.okSBLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cancelSBlayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.headerControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.separator)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.radioButtonsControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.noWatermarkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureWatermarkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textWatermarkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.workControlGroups)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.innerPictureWatermarkControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.loadAPictureControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.washoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.scaleControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.innerTextWatermarkControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.textWatermarkControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.fontLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutSwitcherControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sizeAndColorControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.sizeLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.colorControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.semitransparentControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.noWatermarkControlGroupContainer)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.noWatermarkControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.emptySpaceControlGroup)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
