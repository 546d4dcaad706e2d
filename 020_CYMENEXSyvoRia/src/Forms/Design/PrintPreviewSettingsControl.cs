/*
 * A print-settings panel tied to one spreadsheet control that shows and edits print content,
 * orientation, paper, margins, scaling, copies, collation and page range for the sheet named by
 * CurrentSheetName. The constructor builds the layout, passes the spreadsheet, bar manager and
 * parent form to the three popup editors, then subscribes to editor and document events. Setting a
 * new sheet name or a document content change reloads the editors from the model. Changing print
 * content or document content raises DocumentPropertiesChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Utils.Svg;
using CYMENEX.XtraBars;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.SyvoRia.Model;
using CYMENEX.XtraLayout;
using CYMENEX.XtraLayout.Utils;
using CYMENEX.Utils;
using CYMENEX.Utils.Localization;

namespace CYMENEX.SyvoRia.Forms.Design {
	[DXToolboxItem(false)]
	public class PrintPreviewSettingsControl : XtraUserControl {
		#region fields
		SpreadsheetControl spreadsheet;
		string currentSheetName;
		/// <summary>
		/// Backing delegate for DocumentPropertiesChanged, read once into a local before it is
		/// invoked.
		/// </summary>
		EventHandler onDocumentPropertiesChanged;
		IContainer components;
		ImageComboBoxEdit icbWhatPrint;
		SvgImageCollection svgImageCollection1;
		ImageComboBoxEdit icbOrientation;
		PrintPreviewPaperKindEdit paperKindEdit;
		PrintPreviewMarginsEdit marginsEdit;
		PrintPreviewScalingEdit scalingEdit;
		LayoutControl layoutControl1;
		SpinEdit speTo;
		SpinEdit spePages;
		LayoutControlGroup Root;
		SpinEdit speCopies;
		LayoutControlItem layoutControlItem2;
		LayoutControlItem lbPages;
		LayoutControlItem layoutControlItem1;
		LayoutControlItem layoutControlItem3;
		LayoutControlItem layoutControlItem4;
		LayoutControlItem layoutControlItem5;
		LayoutControlItem layoutControlItem6;
		LayoutControlItem lciScaling;
		ImageComboBoxEdit icbCollate;
		LayoutControlItem layoutControlItem8;
		EmptySpaceItem emptySpaceItem1;
		LayoutControlGroup layoutControlGroup1;
		SimpleLabelItem simpleLabelItem2;
		SimpleLabelItem simpleLabelItem3;
		EmptySpaceItem emptySpaceItem2;
		LabelControl lblto;
		LayoutControlItem layoutControlItem7;
		#endregion
		/// <summary>
		/// InitializeComponent must run first, because it creates the editors that
		/// InitializeEditors configures and SubscribeEvents attaches to.
		/// </summary>
		public PrintPreviewSettingsControl(SpreadsheetControl spreadsheet, BarManager barManager, Form parentForm) {
			Guard.ArgumentNotNull(spreadsheet, "spreadsheet");
			Guard.ArgumentNotNull(barManager, "barManager");
			this.spreadsheet = spreadsheet;
			InitializeComponent();
			InitializeEditors(barManager, parentForm);
			SubscribeEvents();
		}
		DocumentModel DocumentModel { get { return spreadsheet.DocumentModel; } }
		/// <summary>
		/// Null when no sheet name is set; otherwise the sheet is looked up by name in the
		/// document's sheet order collection.
		/// </summary>
		InternalSheetBase CurrentSheet { get { return string.IsNullOrEmpty(CurrentSheetName) ? null : DocumentModel.SheetOrderCollection[CurrentSheetName]; } }
		#region Properties
		public string CurrentSheetName {
			get { return currentSheetName; }
			// An unchanged name does nothing; a new name reloads the editors, then updates which
			// ones are enabled.
			set {
				if(currentSheetName == value)
					return;
				currentSheetName = value;
				UpdateEditors();
				UpdateEditorsEnabled();
			}
		}
		/// <summary>
		/// The spin editor holds a decimal, and InitializeEditors caps it at short.MaxValue so this
		/// narrowing cast fits.
		/// </summary>
		public short Copies { get { return (short)(decimal)speCopies.Value; } }
		public bool Collate { get { return (int)icbCollate.EditValue == 1; } }
		public Tuple<int, int> PageRange { get { return CalculatePageRange(); } }
		#endregion
		#region events
		public event EventHandler DocumentPropertiesChanged { add { onDocumentPropertiesChanged += value; } remove { onDocumentPropertiesChanged -= value; } }
		void RaiseDocumentPropertiesChanged() {
			EventHandler handler = onDocumentPropertiesChanged;
			if(handler != null)
				handler(this, EventArgs.Empty);
		}
		#endregion
		/// <summary>
		/// Both page spin editors share the same upper bound.
		/// </summary>
		public void SetMaxPageIndex(int value) {
			spePages.Properties.MaxValue = value;
			speTo.Properties.MaxValue = value;
		}
		/// <summary>
		/// Returns null when both page fields are empty. Otherwise an empty field falls back to the
		/// lower bound, and the start is clamped to the minimum. The end is never below the start:
		/// with minimum 1, From empty and To 3 gives (1,3), while From 5 and To 2 gives (5,5).
		/// </summary>
		Tuple<int, int> CalculatePageRange() {
			int? minPageIndex = GetPageIndex(spePages.EditValue);
			int? maxPageIndex = GetPageIndex(speTo.EditValue);
			if(!minPageIndex.HasValue && !maxPageIndex.HasValue) return null;
			int firstPage = (int)spePages.Properties.MinValue;
			int page1 = minPageIndex.HasValue ? Math.Max(firstPage, minPageIndex.Value) : firstPage;
			int page2 = maxPageIndex.HasValue ? Math.Max(page1, maxPageIndex.Value) : page1;
			return new Tuple<int, int>(page1, page2);
		}
		/// <summary>
		/// Only decimal values count as page numbers; anything else yields null, and values above
		/// int.MaxValue are capped there.
		/// </summary>
		int? GetPageIndex(object editValue) {
			if (editValue == null) return null;
			if (editValue.GetType() == typeof(decimal)) {
				decimal pageIndex = Convert.ToDecimal(editValue);
				return (pageIndex > int.MaxValue) ? int.MaxValue : (int)pageIndex;
			}
			return null;
		}
		#region InitializeEditors
		void InitializeEditors(BarManager barManager, Form parentForm) {
			paperKindEdit.Spreadsheet = spreadsheet;
			paperKindEdit.BarManager = barManager;
			paperKindEdit.ParentForm = parentForm;
			marginsEdit.Spreadsheet = spreadsheet;
			marginsEdit.BarManager = barManager;
			marginsEdit.ParentForm = parentForm;
			scalingEdit.Spreadsheet = spreadsheet;
			scalingEdit.BarManager = barManager;
			scalingEdit.ParentForm = parentForm;
			// Replaces the designer limit of 1000 so any value fits the short returned by Copies.
			speCopies.Properties.MaxValue = short.MaxValue;
			icbCollate.EditValue = 1;
			// Empty page fields mean no range, so PageRange is null until the user enters one.
			spePages.EditValue = null;
			speTo.EditValue = null;
		}
		#endregion
		#region SubscribeEvents
		void SubscribeEvents() {
			icbWhatPrint.EditValueChanged += OnWhatPrintChanged;
			icbOrientation.EditValueChanged += OnOrientationChanged;
			if(spreadsheet != null) {
				spreadsheet.ContentChanged += OnDocumentContentChanged;
			}
		}
		void UnsubscribeEvents() {
			icbWhatPrint.EditValueChanged -= OnWhatPrintChanged;
			icbOrientation.EditValueChanged -= OnOrientationChanged;
			if(spreadsheet != null) {
				spreadsheet.ContentChanged -= OnDocumentContentChanged;
			}
		}
		#endregion
		#region editors events handling
		void OnWhatPrintChanged(object sender, EventArgs e) {
			// The choice is written straight to the document's print options.
			DocumentModel.PrintOptions.PrintContent = (SpreadsheetPrintContent)icbWhatPrint.EditValue;
			RaiseDocumentPropertiesChanged();
		}
		void OnOrientationChanged(object sender, EventArgs e) {
			// Orientation is stored only while a sheet is selected; without one the choice is
			// dropped.
			ModelPageOrientation orientation = (ModelPageOrientation)icbOrientation.EditValue;
			var sheet = CurrentSheet;
			if(sheet != null)
				sheet.Properties.PrintSetup.SetOrientation(orientation);
		}
		void OnDocumentContentChanged(object sender, EventArgs e) {
			UpdateEditors();
			RaiseDocumentPropertiesChanged();
		}
		#endregion
		public void UpdateEditorsEnabled() {
			// Only the sheet-specific editors depend on a sheet name; print content, copies,
			// collation and page range stay enabled.
			bool enabled = !string.IsNullOrEmpty(CurrentSheetName);
			icbOrientation.Enabled = enabled;
			paperKindEdit.Enabled = enabled;
			marginsEdit.Enabled = enabled;
			scalingEdit.Enabled = enabled;
		}
		/// <summary>
		/// Does nothing while no sheet is selected.
		/// </summary>
		void UpdateEditors() {
			if(CurrentSheet != null)
				UpdateEditors(CurrentSheet);
		}
		/// <summary>
		/// Loads from the document's active sheet, whatever CurrentSheetName holds.
		/// </summary>
		public void InitializeEditors() {
			UpdateEditors(DocumentModel.GetActiveSheetCore());
		}
		void UpdateEditors(InternalSheetBase sheet) {
			// Handlers are detached so the EditValue assignments below don't write back into the
			// model. The finally block reattaches them even if loading throws.
			UnsubscribeEvents();
			try {
				SpreadsheetPrintContent printContent = DocumentModel.PrintOptions.PrintContent;
				// Selection maps to item 1, Default and ActiveSheets to 2, EntireWorkbook to 3;
				// any other value leaves the editor as it was.
				switch(printContent) {
					case SpreadsheetPrintContent.Selection:
						icbWhatPrint.EditValue = 1;
						break;
					case SpreadsheetPrintContent.Default:
					case SpreadsheetPrintContent.ActiveSheets:
						icbWhatPrint.EditValue = 2;
						break;
					case SpreadsheetPrintContent.EntireWorkbook:
						icbWhatPrint.EditValue = 3;
						break;
				}
				// Default is shown as portrait (item 1); landscape is item 2.
				switch(sheet.Properties.PrintSetup.Orientation) {
					case ModelPageOrientation.Default:
					case ModelPageOrientation.Portrait:
						icbOrientation.EditValue = 1;
						break;
					case ModelPageOrientation.Landscape:
						icbOrientation.EditValue = 2;
						break;
				}
				string sheetName = sheet.Name;
				UpdateButtonPopupBasedEditor(paperKindEdit, sheetName);
				UpdateButtonPopupBasedEditor(marginsEdit, sheetName);
				// Scaling applies only to worksheets; for other sheet types its layout item is
				// hidden.
				bool isWorksheet = sheet is Worksheet;
				if(isWorksheet)
					UpdateButtonPopupBasedEditor(scalingEdit, sheetName);
				lciScaling.Visibility = isWorksheet ? LayoutVisibility.Always : LayoutVisibility.Never;
			}
			finally {
				SubscribeEvents();
			}
		}
		void UpdateButtonPopupBasedEditor(PrintPreviewPopupEditBase edit, string sheetName) {
			edit.SheetName = sheetName;
			edit.UpdateCaption();
		}
		protected override void Dispose(bool disposing) {
			if(disposing) {
				// Handlers are removed while the spreadsheet reference is still set, so its
				// ContentChanged subscription can be detached.
				UnsubscribeEvents();
				spreadsheet = null;
				if(components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region InitializeComponent
		/// <summary>
		/// Texts, item values, buttons and images are loaded from the localized resources of this
		/// type.
		/// </summary>
		void InitializeComponent() {
			components = new Container();
			ComponentResourceManager resources = XtraLocalizer.CreateComponentResourceManager(typeof(PrintPreviewSettingsControl));
			ColumnDefinition columnDefinition1 = new ColumnDefinition();
			ColumnDefinition columnDefinition2 = new ColumnDefinition();
			ColumnDefinition columnDefinition3 = new ColumnDefinition();
			ColumnDefinition columnDefinition4 = new ColumnDefinition();
			ColumnDefinition columnDefinition5 = new ColumnDefinition();
			RowDefinition rowDefinition1 = new RowDefinition();
			RowDefinition rowDefinition2 = new RowDefinition();
			icbWhatPrint = new ImageComboBoxEdit();
			svgImageCollection1 = new SvgImageCollection(components);
			layoutControl1 = new LayoutControl();
			lblto = new LabelControl();
			icbCollate = new ImageComboBoxEdit();
			scalingEdit = new PrintPreviewScalingEdit();
			marginsEdit = new PrintPreviewMarginsEdit();
			paperKindEdit = new PrintPreviewPaperKindEdit();
			icbOrientation = new ImageComboBoxEdit();
			speCopies = new SpinEdit();
			speTo = new SpinEdit();
			spePages = new SpinEdit();
			Root = new LayoutControlGroup();
			layoutControlItem3 = new LayoutControlItem();
			layoutControlItem4 = new LayoutControlItem();
			layoutControlItem5 = new LayoutControlItem();
			layoutControlItem6 = new LayoutControlItem();
			lciScaling = new LayoutControlItem();
			layoutControlItem8 = new LayoutControlItem();
			emptySpaceItem1 = new EmptySpaceItem();
			layoutControlGroup1 = new LayoutControlGroup();
			layoutControlItem2 = new LayoutControlItem();
			lbPages = new LayoutControlItem();
			layoutControlItem1 = new LayoutControlItem();
			simpleLabelItem2 = new SimpleLabelItem();
			simpleLabelItem3 = new SimpleLabelItem();
			emptySpaceItem2 = new EmptySpaceItem();
			layoutControlItem7 = new LayoutControlItem();
			((ISupportInitialize)icbWhatPrint.Properties).BeginInit();
			((ISupportInitialize)svgImageCollection1).BeginInit();
			((ISupportInitialize)layoutControl1).BeginInit();
			layoutControl1.SuspendLayout();
			((ISupportInitialize)icbCollate.Properties).BeginInit();
			((ISupportInitialize)icbOrientation.Properties).BeginInit();
			((ISupportInitialize)speCopies.Properties).BeginInit();
			((ISupportInitialize)speTo.Properties).BeginInit();
			((ISupportInitialize)spePages.Properties).BeginInit();
			((ISupportInitialize)Root).BeginInit();
			((ISupportInitialize)layoutControlItem3).BeginInit();
			((ISupportInitialize)layoutControlItem4).BeginInit();
			((ISupportInitialize)layoutControlItem5).BeginInit();
			((ISupportInitialize)layoutControlItem6).BeginInit();
			((ISupportInitialize)lciScaling).BeginInit();
			((ISupportInitialize)layoutControlItem8).BeginInit();
			((ISupportInitialize)emptySpaceItem1).BeginInit();
			((ISupportInitialize)layoutControlGroup1).BeginInit();
			((ISupportInitialize)layoutControlItem2).BeginInit();
			((ISupportInitialize)lbPages).BeginInit();
			((ISupportInitialize)layoutControlItem1).BeginInit();
			((ISupportInitialize)simpleLabelItem2).BeginInit();
			((ISupportInitialize)simpleLabelItem3).BeginInit();
			((ISupportInitialize)emptySpaceItem2).BeginInit();
			((ISupportInitialize)layoutControlItem7).BeginInit();
			SuspendLayout();
			// icbWhatPrint
			resources.ApplyResources(icbWhatPrint, "icbWhatPrint");
			icbWhatPrint.Name = "icbWhatPrint";
			icbWhatPrint.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("icbWhatPrint.Properties.Buttons"))});
			icbWhatPrint.Properties.DropDownRows = 3;
			icbWhatPrint.Properties.Items.AddRange(new ImageComboBoxItem[] {
				new ImageComboBoxItem(resources.GetString("icbWhatPrint.Properties.Items"), resources.GetObject("icbWhatPrint.Properties.Items1"), (int)resources.GetObject("icbWhatPrint.Properties.Items2")),
				new ImageComboBoxItem(resources.GetString("icbWhatPrint.Properties.Items3"), resources.GetObject("icbWhatPrint.Properties.Items4"), (int)resources.GetObject("icbWhatPrint.Properties.Items5")),
				new ImageComboBoxItem(resources.GetString("icbWhatPrint.Properties.Items6"), resources.GetObject("icbWhatPrint.Properties.Items7"), (int)resources.GetObject("icbWhatPrint.Properties.Items8"))});
			icbWhatPrint.Properties.LargeImages = svgImageCollection1;
			icbWhatPrint.StyleController = layoutControl1;
			// svgImageCollection1
			svgImageCollection1.ImageSize = new Size(32, 32);
			svgImageCollection1.Add("Portrait", (SvgImage)resources.GetObject("svgImageCollection1.Portrait"));
			svgImageCollection1.Add("Landscape", (SvgImage)resources.GetObject("svgImageCollection1.Landscape"));
			svgImageCollection1.Add("PrintActiveSheets", (SvgImage)resources.GetObject("svgImageCollection1.PrintActiveSheets"));
			svgImageCollection1.Add("PrintEntireWorkbook", (SvgImage)resources.GetObject("svgImageCollection1.PrintEntireWorkbook"));
			svgImageCollection1.Add("PrintSelection", (SvgImage)resources.GetObject("svgImageCollection1.PrintSelection"));
			svgImageCollection1.Add("Collated", (SvgImage)resources.GetObject("svgImageCollection1.Collated"));
			svgImageCollection1.Add("Uncollated", (SvgImage)resources.GetObject("svgImageCollection1.Uncollated"));
			// layoutControl1
			layoutControl1.Controls.Add(lblto);
			layoutControl1.Controls.Add(icbCollate);
			layoutControl1.Controls.Add(scalingEdit);
			layoutControl1.Controls.Add(marginsEdit);
			layoutControl1.Controls.Add(paperKindEdit);
			layoutControl1.Controls.Add(icbOrientation);
			layoutControl1.Controls.Add(speCopies);
			layoutControl1.Controls.Add(icbWhatPrint);
			layoutControl1.Controls.Add(speTo);
			layoutControl1.Controls.Add(spePages);
			resources.ApplyResources(layoutControl1, "layoutControl1");
			layoutControl1.Name = "layoutControl1";
			layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new Rectangle(543, 123, 850, 674);
			layoutControl1.Root = Root;
			// lblto
			lblto.Appearance.Options.UseTextOptions = true;
			lblto.Appearance.TextOptions.HAlignment = HorzAlignment.Center;
			resources.ApplyResources(lblto, "lblto");
			lblto.Name = "lblto";
			lblto.StyleController = layoutControl1;
			// icbCollate
			resources.ApplyResources(icbCollate, "icbCollate");
			icbCollate.Name = "icbCollate";
			icbCollate.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("icbCollate.Properties.Buttons"))});
			icbCollate.Properties.DropDownRows = 2;
			icbCollate.Properties.Items.AddRange(new ImageComboBoxItem[] {
				new ImageComboBoxItem(resources.GetString("icbCollate.Properties.Items"), resources.GetObject("icbCollate.Properties.Items1"), (int)resources.GetObject("icbCollate.Properties.Items2")),
				new ImageComboBoxItem(resources.GetString("icbCollate.Properties.Items3"), resources.GetObject("icbCollate.Properties.Items4"), (int)resources.GetObject("icbCollate.Properties.Items5"))});
			icbCollate.Properties.LargeImages = svgImageCollection1;
			icbCollate.StyleController = layoutControl1;
			// scalingEdit
			resources.ApplyResources(scalingEdit, "scalingEdit");
			scalingEdit.Appearance.Options.UseTextOptions = true;
			scalingEdit.Appearance.TextOptions.HAlignment = HorzAlignment.Near;
			scalingEdit.DropDownArrowStyle = DropDownArrowStyle.Hide;
			scalingEdit.Name = "scalingEdit";
			scalingEdit.StyleController = layoutControl1;
			// marginsEdit
			resources.ApplyResources(marginsEdit, "marginsEdit");
			marginsEdit.DropDownArrowStyle = DropDownArrowStyle.Hide;
			marginsEdit.Name = "marginsEdit";
			marginsEdit.StyleController = layoutControl1;
			// paperKindEdit
			resources.ApplyResources(paperKindEdit, "paperKindEdit");
			paperKindEdit.DropDownArrowStyle = DropDownArrowStyle.Hide;
			paperKindEdit.Name = "paperKindEdit";
			paperKindEdit.StyleController = layoutControl1;
			// icbOrientation
			resources.ApplyResources(icbOrientation, "icbOrientation");
			icbOrientation.Name = "icbOrientation";
			icbOrientation.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("icbOrientation.Properties.Buttons"))});
			icbOrientation.Properties.DropDownRows = 2;
			icbOrientation.Properties.Items.AddRange(new ImageComboBoxItem[] {
				new ImageComboBoxItem(resources.GetString("icbOrientation.Properties.Items"), resources.GetObject("icbOrientation.Properties.Items1"), (int)resources.GetObject("icbOrientation.Properties.Items2")),
				new ImageComboBoxItem(resources.GetString("icbOrientation.Properties.Items3"), resources.GetObject("icbOrientation.Properties.Items4"), (int)resources.GetObject("icbOrientation.Properties.Items5"))});
			icbOrientation.Properties.LargeImages = svgImageCollection1;
			icbOrientation.StyleController = layoutControl1;
			// speCopies
			resources.ApplyResources(speCopies, "speCopies");
			speCopies.Name = "speCopies";
			speCopies.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("speCopies.Properties.Buttons"))});
			speCopies.Properties.IsFloatValue = false;
			speCopies.Properties.MaskSettings.Set("mask", "N00");
			speCopies.Properties.MaxValue = new decimal(new int[] { 1000, 0, 0, 0 });
			speCopies.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
			speCopies.StyleController = layoutControl1;
			// speTo
			resources.ApplyResources(speTo, "speTo");
			speTo.Name = "speTo";
			speTo.Properties.AllowNullInput = DefaultBoolean.True;
			speTo.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("speTo.Properties.Buttons"))});
			speTo.Properties.IsFloatValue = false;
			speTo.Properties.MaskSettings.Set("mask", "N00");
			speTo.Properties.MaxValue = new decimal(new int[] { 1, 0, 0, 0 });
			speTo.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
			speTo.StyleController = layoutControl1;
			// spePages
			resources.ApplyResources(spePages, "spePages");
			spePages.Name = "spePages";
			spePages.Properties.AllowNullInput = DefaultBoolean.True;
			spePages.Properties.Buttons.AddRange(new EditorButton[] {
				new EditorButton((ButtonPredefines)resources.GetObject("spePages.Properties.Buttons"))});
			spePages.Properties.IsFloatValue = false;
			spePages.Properties.MaskSettings.Set("mask", "N00");
			spePages.Properties.MaxValue = new decimal(new int[] { 1, 0, 0, 0 });
			spePages.Properties.MinValue = new decimal(new int[] { 1, 0, 0, 0 });
			spePages.StyleController = layoutControl1;
			// Root
			Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
			Root.GroupBordersVisible = false;
			Root.Items.AddRange(new BaseLayoutItem[] {
				layoutControlItem3,
				layoutControlItem4,
				layoutControlItem5,
				layoutControlItem6,
				lciScaling,
				layoutControlItem8,
				emptySpaceItem1,
				layoutControlGroup1});
			Root.Name = "Root";
			Root.Size = new Size(284, 486);
			Root.TextVisible = false;
			// layoutControlItem3
			layoutControlItem3.Control = icbWhatPrint;
			layoutControlItem3.Location = new Point(0, 0);
			layoutControlItem3.Name = "layoutControlItem3";
			layoutControlItem3.OptionsTableLayoutItem.ColumnSpan = 2;
			layoutControlItem3.OptionsTableLayoutItem.RowIndex = 1;
			layoutControlItem3.Size = new Size(264, 38);
			resources.ApplyResources(layoutControlItem3, "layoutControlItem3");
			layoutControlItem3.TextSize = new Size(0, 0);
			layoutControlItem3.TextVisible = false;
			// layoutControlItem4
			layoutControlItem4.Control = icbOrientation;
			layoutControlItem4.Location = new Point(0, 117);
			layoutControlItem4.Name = "layoutControlItem4";
			layoutControlItem4.OptionsTableLayoutItem.ColumnSpan = 2;
			layoutControlItem4.OptionsTableLayoutItem.RowIndex = 4;
			layoutControlItem4.Size = new Size(264, 38);
			resources.ApplyResources(layoutControlItem4, "layoutControlItem4");
			layoutControlItem4.TextSize = new Size(0, 0);
			layoutControlItem4.TextVisible = false;
			// layoutControlItem5
			layoutControlItem5.Control = paperKindEdit;
			layoutControlItem5.Location = new Point(0, 155);
			layoutControlItem5.Name = "layoutControlItem5";
			layoutControlItem5.OptionsTableLayoutItem.ColumnSpan = 2;
			layoutControlItem5.OptionsTableLayoutItem.RowIndex = 5;
			layoutControlItem5.Size = new Size(264, 26);
			resources.ApplyResources(layoutControlItem5, "layoutControlItem5");
			layoutControlItem5.TextSize = new Size(0, 0);
			layoutControlItem5.TextVisible = false;
			// layoutControlItem6
			layoutControlItem6.Control = marginsEdit;
			layoutControlItem6.Location = new Point(0, 181);
			layoutControlItem6.Name = "layoutControlItem6";
			layoutControlItem6.OptionsTableLayoutItem.ColumnSpan = 2;
			layoutControlItem6.OptionsTableLayoutItem.RowIndex = 6;
			layoutControlItem6.Size = new Size(264, 26);
			resources.ApplyResources(layoutControlItem6, "layoutControlItem6");
			layoutControlItem6.TextSize = new Size(0, 0);
			layoutControlItem6.TextVisible = false;
			// lciScaling
			lciScaling.Control = scalingEdit;
			lciScaling.Location = new Point(0, 207);
			lciScaling.Name = "layoutControlItem7";
			lciScaling.OptionsTableLayoutItem.ColumnSpan = 2;
			lciScaling.OptionsTableLayoutItem.RowIndex = 7;
			lciScaling.Size = new Size(264, 26);
			resources.ApplyResources(lciScaling, "lciScaling");
			lciScaling.TextSize = new Size(0, 0);
			lciScaling.TextVisible = false;
			// layoutControlItem8
			layoutControlItem8.Control = icbCollate;
			layoutControlItem8.Location = new Point(0, 79);
			layoutControlItem8.Name = "layoutControlItem8";
			layoutControlItem8.OptionsTableLayoutItem.ColumnSpan = 2;
			layoutControlItem8.OptionsTableLayoutItem.RowIndex = 3;
			layoutControlItem8.Size = new Size(264, 38);
			resources.ApplyResources(layoutControlItem8, "layoutControlItem8");
			layoutControlItem8.TextSize = new Size(0, 0);
			layoutControlItem8.TextVisible = false;
			// emptySpaceItem1
			emptySpaceItem1.AllowHotTrack = false;
			emptySpaceItem1.Location = new Point(0, 233);
			emptySpaceItem1.Name = "emptySpaceItem1";
			emptySpaceItem1.Size = new Size(264, 233);
			emptySpaceItem1.TextSize = new Size(0, 0);
			// layoutControlGroup1
			layoutControlGroup1.GroupBordersVisible = false;
			layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
				layoutControlItem2,
				lbPages,
				layoutControlItem1,
				simpleLabelItem2,
				simpleLabelItem3,
				emptySpaceItem2,
				layoutControlItem7});
			layoutControlGroup1.LayoutMode = LayoutMode.Table;
			layoutControlGroup1.Location = new Point(0, 38);
			layoutControlGroup1.Name = "layoutControlGroup1";
			columnDefinition1.SizeType = SizeType.AutoSize;
			columnDefinition1.Width = 69D;
			columnDefinition2.SizeType = SizeType.AutoSize;
			columnDefinition2.Width = 36D;
			columnDefinition3.SizeType = SizeType.AutoSize;
			columnDefinition3.Width = 69D;
			columnDefinition4.SizeType = SizeType.AutoSize;
			columnDefinition4.Width = 21D;
			columnDefinition5.SizeType = SizeType.AutoSize;
			columnDefinition5.Width = 69D;
			layoutControlGroup1.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new ColumnDefinition[] {
				columnDefinition1,
				columnDefinition2,
				columnDefinition3,
				columnDefinition4,
				columnDefinition5});
			rowDefinition1.Height = 17D;
			rowDefinition1.SizeType = SizeType.AutoSize;
			rowDefinition2.Height = 24D;
			rowDefinition2.SizeType = SizeType.AutoSize;
			layoutControlGroup1.OptionsTableLayoutGroup.RowDefinitions.AddRange(new RowDefinition[] {
				rowDefinition1,
				rowDefinition2});
			layoutControlGroup1.Size = new Size(264, 41);
			// layoutControlItem2
			layoutControlItem2.Control = speCopies;
			layoutControlItem2.Location = new Point(0, 17);
			layoutControlItem2.Name = "layoutControlItem2";
			layoutControlItem2.OptionsTableLayoutItem.RowIndex = 1;
			layoutControlItem2.Size = new Size(69, 24);
			layoutControlItem2.TextSize = new Size(0, 0);
			layoutControlItem2.TextVisible = false;
			// lbPages
			lbPages.Control = spePages;
			lbPages.Location = new Point(105, 17);
			lbPages.Name = "lbPages";
			lbPages.OptionsTableLayoutItem.ColumnIndex = 2;
			lbPages.OptionsTableLayoutItem.RowIndex = 1;
			lbPages.Size = new Size(69, 24);
			lbPages.TextSize = new Size(0, 0);
			lbPages.TextVisible = false;
			// layoutControlItem1
			layoutControlItem1.Control = speTo;
			layoutControlItem1.Location = new Point(195, 17);
			layoutControlItem1.Name = "layoutControlItem1";
			layoutControlItem1.OptionsTableLayoutItem.ColumnIndex = 4;
			layoutControlItem1.OptionsTableLayoutItem.RowIndex = 1;
			layoutControlItem1.Size = new Size(69, 24);
			resources.ApplyResources(layoutControlItem1, "layoutControlItem1");
			layoutControlItem1.TextSize = new Size(0, 0);
			layoutControlItem1.TextVisible = false;
			// simpleLabelItem2
			simpleLabelItem2.AllowHotTrack = false;
			simpleLabelItem2.Location = new Point(0, 0);
			simpleLabelItem2.Name = "simpleLabelItem2";
			simpleLabelItem2.Size = new Size(69, 17);
			resources.ApplyResources(simpleLabelItem2, "simpleLabelItem2");
			simpleLabelItem2.TextSize = new Size(32, 13);
			// simpleLabelItem3
			simpleLabelItem3.AllowHotTrack = false;
			simpleLabelItem3.Location = new Point(105, 0);
			simpleLabelItem3.Name = "simpleLabelItem3";
			simpleLabelItem3.OptionsTableLayoutItem.ColumnIndex = 2;
			simpleLabelItem3.Size = new Size(69, 17);
			resources.ApplyResources(simpleLabelItem3, "simpleLabelItem3");
			simpleLabelItem3.TextSize = new Size(32, 13);
			// emptySpaceItem2
			emptySpaceItem2.AllowHotTrack = false;
			emptySpaceItem2.Location = new Point(69, 17);
			emptySpaceItem2.Name = "emptySpaceItem2";
			emptySpaceItem2.OptionsTableLayoutItem.ColumnIndex = 1;
			emptySpaceItem2.OptionsTableLayoutItem.RowIndex = 1;
			emptySpaceItem2.Size = new Size(36, 24);
			emptySpaceItem2.TextSize = new Size(0, 0);
			// layoutControlItem7
			layoutControlItem7.ContentHorzAlignment = HorzAlignment.Center;
			layoutControlItem7.ContentVertAlignment = VertAlignment.Center;
			layoutControlItem7.Control = lblto;
			layoutControlItem7.Location = new Point(174, 17);
			layoutControlItem7.Name = "item0";
			layoutControlItem7.OptionsTableLayoutItem.ColumnIndex = 3;
			layoutControlItem7.OptionsTableLayoutItem.RowIndex = 1;
			layoutControlItem7.Size = new Size(21, 24);
			layoutControlItem7.SizeConstraintsType = SizeConstraintsType.Custom;
			layoutControlItem7.TextSize = new Size(0, 0);
			layoutControlItem7.TextVisible = false;
			// PrintPreviewSettingsControl
			resources.ApplyResources(this, "$this");
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(layoutControl1);
			Name = "PrintPreviewSettingsControl";
			((ISupportInitialize)icbWhatPrint.Properties).EndInit();
			((ISupportInitialize)svgImageCollection1).EndInit();
			((ISupportInitialize)layoutControl1).EndInit();
			layoutControl1.ResumeLayout(false);
			((ISupportInitialize)icbCollate.Properties).EndInit();
			((ISupportInitialize)icbOrientation.Properties).EndInit();
			((ISupportInitialize)speCopies.Properties).EndInit();
			((ISupportInitialize)speTo.Properties).EndInit();
			((ISupportInitialize)spePages.Properties).EndInit();
			((ISupportInitialize)Root).EndInit();
			((ISupportInitialize)layoutControlItem3).EndInit();
			((ISupportInitialize)layoutControlItem4).EndInit();
			((ISupportInitialize)layoutControlItem5).EndInit();
			((ISupportInitialize)layoutControlItem6).EndInit();
			((ISupportInitialize)lciScaling).EndInit();
			((ISupportInitialize)layoutControlItem8).EndInit();
			((ISupportInitialize)emptySpaceItem1).EndInit();
			((ISupportInitialize)layoutControlGroup1).EndInit();
			((ISupportInitialize)layoutControlItem2).EndInit();
			((ISupportInitialize)lbPages).EndInit();
			((ISupportInitialize)layoutControlItem1).EndInit();
			((ISupportInitialize)simpleLabelItem2).EndInit();
			((ISupportInitialize)simpleLabelItem3).EndInit();
			((ISupportInitialize)emptySpaceItem2).EndInit();
			((ISupportInitialize)layoutControlItem7).EndInit();
			ResumeLayout(false);
		}
		#endregion
	}
}
