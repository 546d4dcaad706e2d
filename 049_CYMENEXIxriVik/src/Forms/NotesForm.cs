/*
 * A modal dialog for the footnote and endnote settings of a rich-text control, backed by a
 * NotesFormController that holds every value. On construction, the combos are filled and selected
 * from the controller, and then the change handlers are attached. Each handler writes one value
 * back to the controller and enables Apply. UpdateForm redraws the controls for the note type
 * chosen in rgNoteType, with the handlers detached so that its own writes do not echo back. Apply
 * and Insert first null out the settings of the other note type, then let the controller apply
 * them; Insert also adds a note with the custom mark text.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using CYMENEX.Office.NumberConverters;
using CYMENEX.Utils.Localization;
using CYMENEX.Utils.Menu;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Forms.Design;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Unicode;
using CYMENEX.Portable;

#endregion

namespace CYMENEX.IxriVik.Forms {
	public class NotesForm : CYMENEX.XtraEditors.XtraForm, CYMENEX.Utils.Menu.IDXMenuManagerProvider {
		#region Fields
		private CYMENEX.XtraEditors.LabelControl lblLocation;
		/// <summary>
		/// The starting number forced whenever a numbering restart other than Continuous is chosen.
		/// </summary>
		const int DefaultStartAtValue = 1;
		readonly NotesFormController  controller;
		readonly IRichEditControl control;
		System.ComponentModel.IContainer components;
		protected CYMENEX.XtraEditors.SimpleButton btnConvert;
		protected CYMENEX.XtraEditors.ComboBoxEdit cbEndnoteLocation;
		protected CYMENEX.XtraEditors.ComboBoxEdit cbFootnoteLocation;
		protected CYMENEX.XtraEditors.RadioGroup rgNoteType;
		protected CYMENEX.XtraEditors.LabelControl lblFootnoteLayout;
		protected CYMENEX.XtraEditors.ComboBoxEdit cbFootnoteColumnCount;
		protected CYMENEX.XtraEditors.LabelControl lblColumns;
		protected CYMENEX.XtraEditors.LabelControl lblFormat;
		protected CYMENEX.XtraEditors.LabelControl lblNumberFormat;
		protected CYMENEX.XtraEditors.LabelControl lblCustomMark;
		protected CYMENEX.XtraEditors.LabelControl lblStartAt;
		protected CYMENEX.XtraEditors.LabelControl lblNumbering;
		protected CYMENEX.XtraEditors.LabelControl lblApplyChanges;
		protected CYMENEX.XtraEditors.LabelControl lblApplyChangesTo;
		protected CYMENEX.XtraEditors.SimpleButton btnSymbol;
		protected CYMENEX.XtraEditors.SpinEdit edtStartAt;
		protected CYMENEX.XtraEditors.ComboBoxEdit cbNumberingRestartType;
		protected CYMENEX.XtraEditors.ComboBoxEdit cbApplyChangesTo;
		protected CYMENEX.XtraEditors.SimpleButton btnInsert;
		protected CYMENEX.XtraEditors.SimpleButton btnCancel;
		protected CYMENEX.XtraEditors.SimpleButton btnApply;
		protected CYMENEX.IxriVik.Forms.Design.DisplayFormatEdit edtNumberingFormat;
		/// <summary>
		/// Designer-created editor settings; no code here reads this field.
		/// </summary>
		CYMENEX.XtraEditors.Repository.RepositoryItemComboBox object_1bd71e7f_5ec0_4c11_87a0_18844e0cdbe8;
		protected CYMENEX.IxriVik.SimpleRichEditControl edtCustomMark;
		private CYMENEX.XtraLayout.LayoutControl notesFormLayoutControl;
		private CYMENEX.XtraLayout.LayoutControlGroup Root;
		private CYMENEX.XtraLayout.LayoutControlGroup propertiesLayoutControlGroup;
		private CYMENEX.XtraLayout.LayoutControlItem lblLocationLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem rgNoteTypeLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem cbFootnoteLocationLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem cbEndnoteLocationLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem btnConvertLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem lblFootnoteLayoutLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem lblColumnsLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem cbFootnoteColumnCountLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem lblFormatLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem lblNumberFormatLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem edtNumberingFormatLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem lblCustomMarkLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem edtCustomMarkLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem btnSymbolLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem lblStartAtLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem edtStartAtLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem lblNumberingLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem cbNumberingRestartTypeLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem lblApplyChangesLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem lblApplyChangesToLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem cbApplyChangesToLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlGroup buttonLayoutControlGroup;
		private CYMENEX.XtraLayout.LayoutControlItem btnInsertLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem btnCancelLayoutControlItem;
		private CYMENEX.XtraLayout.LayoutControlItem btnApplyLayoutControlItem;
		#endregion

		#region Properties
		protected internal IRichEditControl Control { get { return control; } }
		protected internal NotesFormController Controller { get { return controller; } }
		/// <summary>
		/// Reaches the document through the inner control, which must be an
		/// InnerRichEditDocumentServer or the cast throws.
		/// </summary>
		protected internal DocumentModel DocumentModel { get { return ((InnerRichEditDocumentServer)Control.InnerControl).DocumentModel; } }
		/// <summary>
		/// Index 0 and also -1 (nothing selected) count as footnote; only index 1 or above means
		/// endnote.
		/// </summary>
		protected internal bool IsFootnoteCase { get { return rgNoteType.SelectedIndex < 1; } }
		/// <summary>
		/// Once set by the user, this stops UpdateFormCore from resetting the numbering format
		/// edit, even when the note type is switched.
		/// </summary>
		protected internal bool IsNumberigFormatChanged { get; set; }
		#endregion
		/// <summary>
		/// Builds the controls only; control and controller stay null, so no method that touches
		/// them may run on such an instance.
		/// </summary>
		public NotesForm() {
			InitializeComponent();
		}
		public NotesForm(NotesFormControllerParameters controllerParameters) {
			CYMENEX.Utils.Guard.ArgumentNotNull(controllerParameters, "controllerParameters");
			// Stored before InitializeComponent and CreateController, because the controller and
			// the later setup read it.
			this.control = controllerParameters.Control;
			InitializeComponent();
			this.controller = CreateController(controllerParameters);
			// Runs while no change handlers are attached, so filling and selecting the combos
			// writes nothing back to the controller.
			InitializeForm();
			SubscribeControlsEvents();
			// Detaches the handlers just attached, refreshes the note-type-dependent controls, and
			// reattaches them, leaving exactly one subscription of each.
			UpdateForm();
		}
		protected internal NotesFormController CreateController(NotesFormControllerParameters controllerParameters) {
			return new NotesFormController(controllerParameters);
		}
		protected internal virtual void UpdateForm() {
			// Without this, setting combo values below would fire the handlers and overwrite
			// controller values with the ones just loaded, or recurse through
			// UpdateStartingNumber.
			UnsubscribeControlsEvents();
			try {
				UpdateFormCore();
			}
			finally {
				// Reattached in finally so that a failure during the refresh does not leave the
				// dialog deaf to user edits.
				SubscribeControlsEvents();
			}
		}
		protected internal void UpdateFormCore() {
			// Only the location combo of the current note type stays enabled; the column count
			// applies to footnotes alone.
			cbEndnoteLocation.Enabled = !IsFootnoteCase;
			cbFootnoteLocation.Enabled = IsFootnoteCase;
			cbFootnoteColumnCount.Enabled = IsFootnoteCase;
			if (!IsNumberigFormatChanged)
				SetNumberingFormatInitialValue();
			SetStartAtEditInitialValue();
			// Refilled on each refresh because RestartEachPage is offered for footnotes only.
			FillNumberingRestartTypeCombo();
			SetNumberingRestartTypeComboInitialValue();
		}
		protected internal void SubscribeControlsEvents() {
			rgNoteType.SelectedIndexChanged += OnNoteTypeChanged;
			cbFootnoteLocation.SelectedIndexChanged += OnFootnoteLocationChanged;
			cbEndnoteLocation.SelectedIndexChanged += OnEndnoteLocationChanged;
			cbFootnoteColumnCount.SelectedIndexChanged += OnFootnoteColumnCount;
			edtNumberingFormat.SelectedIndexChanged += OnNumberingFormatChanged;
			edtStartAt.EditValueChanged += OnStartAtChanged;
			cbNumberingRestartType.SelectedIndexChanged += OnNumberingRestartTypeChanged;
			cbApplyChangesTo.SelectedIndexChanged += OnApplyChangeToChanged;
		}
		void OnApplyChangeToChanged(object sender, EventArgs e) {
			SectionPropertiesApplyTypeListBoxItem item = cbApplyChangesTo.EditValue as SectionPropertiesApplyTypeListBoxItem;
			// An empty selection falls back to CurrentSection.
			SectionPropertiesApplyType applyType = item != null ? item.ApplyType : SectionPropertiesApplyType.CurrentSection;
			Controller.ApplyType = applyType;
			btnApply.Enabled = true;
		}
		void OnNumberingRestartTypeChanged(object sender, EventArgs e) {
			NotesNumberingRestartTypeListBoxItem item = cbNumberingRestartType.EditValue as NotesNumberingRestartTypeListBoxItem;
			NoteNumberingRestartType restartType = item != null ? item.NoteNumberingRestartType : NoteNumberingRestartType.Continuous;
			if (IsFootnoteCase)
				Controller.FootnoteNumberingRestartType = restartType;
			else
				Controller.EndnoteNumberingRestartType = restartType;
			// Restarting numbering and a custom start number exclude each other: picking a restart
			// resets the start to 1. For example, choosing RestartEachSection while the start is 7
			// sets the start to 1 and redraws the form.
			if (restartType != NoteNumberingRestartType.Continuous)
				UpdateStartingNumber();
			btnApply.Enabled = true;
		}
		void UpdateStartingNumber() {
			if (IsFootnoteCase)
				Controller.FootnoteStartingNumber = DefaultStartAtValue;
			else
				Controller.EndnoteStartingNumber = DefaultStartAtValue;
			// Reloads the start-at spin from the controller; handlers are detached meanwhile, so
			// OnStartAtChanged does not fire and undo the restart type.
			UpdateForm();
		}
		void OnStartAtChanged(object sender, EventArgs e) {
			// The designer limits the spin to whole numbers from 1 to 16383, so the conversion
			// stays in int range.
			int startAt = Convert.ToInt32(edtStartAt.Value);
			if (IsFootnoteCase)
				Controller.FootnoteStartingNumber = startAt;
			else
				Controller.EndnoteStartingNumber = startAt;
			NoteNumberingRestartType? restartType = IsFootnoteCase ? Controller.FootnoteNumberingRestartType : Controller.EndnoteNumberingRestartType;
			// A null restart type also differs from Continuous, so typing any start number, e.g. 5
			// with RestartEachPage, switches the restart type to Continuous.
			if (restartType != NoteNumberingRestartType.Continuous)
				UpdateNumberingRestartType();
			btnApply.Enabled = true;
		}
		void UpdateNumberingRestartType() {
			if (IsFootnoteCase)
				Controller.FootnoteNumberingRestartType = NoteNumberingRestartType.Continuous;
			else
				Controller.EndnoteNumberingRestartType = NoteNumberingRestartType.Continuous;
			UpdateForm();
		}
		void OnNumberingFormatChanged(object sender, EventArgs e) {
			// Yields null when EditValue is not a boxed NumberingFormat; that null is passed on to
			// the controller.
			NumberingFormat? item = edtNumberingFormat.EditValue as NumberingFormat?;
			if (IsFootnoteCase)
				Controller.FootnoteNumberingFormat = item;
			else
				Controller.EndnoteNumberingFormat = item;
			if(!IsNumberigFormatChanged)
				IsNumberigFormatChanged = true;
			btnApply.Enabled = true;
		}
		void OnFootnoteColumnCount(object sender, EventArgs e) {
			NotesFootnoteColumnCountListBoxItem item = cbFootnoteColumnCount.EditValue as NotesFootnoteColumnCountListBoxItem;
			// With no selection the count falls back to 0, the first item of the column combo.
			int footnoteColumnCount = item != null ? item.FootnoteColumnCount : 0;
			Controller.FootnoteColumnCount = footnoteColumnCount;
			btnApply.Enabled = true;
		}
		void OnEndnoteLocationChanged(object sender, EventArgs e) {
			NotesPositionListBoxItem item = cbEndnoteLocation.EditValue as NotesPositionListBoxItem;
			// Empty selection falls back to EndOfSection; the footnote handler below uses
			// PageBottom instead.
			NotePosition notePosition = item != null ? item.NotePosition : NotePosition.EndOfSection;
			Controller.EndnotePosition = notePosition;
			btnApply.Enabled = true;
		}
		void OnFootnoteLocationChanged(object sender, EventArgs e) {
			NotesPositionListBoxItem item = cbFootnoteLocation.EditValue as NotesPositionListBoxItem;
			NotePosition notePosition = item != null ? item.NotePosition : NotePosition.PageBottom;
			Controller.FootnotePosition = notePosition;
			btnApply.Enabled = true;
		}
		void OnNoteTypeChanged(object sender, EventArgs e) {
			// All note-type dependence lives in UpdateForm, so a switch needs no further work
			// here.
			UpdateForm();
		}
		/// <summary>
		/// Must detach the same eight handlers SubscribeControlsEvents attaches, or UpdateForm
		/// would leave some live or doubled.
		/// </summary>
		protected internal virtual void UnsubscribeControlsEvents() {
			rgNoteType.SelectedIndexChanged -= OnNoteTypeChanged;
			cbFootnoteLocation.SelectedIndexChanged -= OnFootnoteLocationChanged;
			cbEndnoteLocation.SelectedIndexChanged -= OnEndnoteLocationChanged;
			cbFootnoteColumnCount.SelectedIndexChanged -= OnFootnoteColumnCount;
			edtNumberingFormat.SelectedIndexChanged -= OnNumberingFormatChanged;
			edtStartAt.EditValueChanged -= OnStartAtChanged;
			cbNumberingRestartType.SelectedIndexChanged -= OnNumberingRestartTypeChanged;
			cbApplyChangesTo.SelectedIndexChanged -= OnApplyChangeToChanged;
		}
		/// <summary>
		/// Each fill precedes its selection step, because the selection steps search the filled
		/// items.
		/// </summary>
		void InitializeForm() {
			FillApplyToCombo(cbApplyChangesTo);
			SetApplyToComboInitialValue(cbApplyChangesTo);
			FillFootnotePositionCombo();
			SetFootnotePositionComboInitialValue();
			FillEndnotePositionCombo();
			SetEndnotePositionComboInitialValue();
			FillFootnoteColumnCountCombo();
			SetFootnoteColumnCountComboInitialValue();
			SetNumberingFormatInitialValue();
			FillNumberingRestartTypeCombo();
			SetNumberingRestartTypeComboInitialValue();
			SetStartAtEditInitialValue();
			// Convert is enabled only when the document already has a footnote or endnote; Insert
			// is enabled only in PrintLayout view.
			SetConvertButtonEnabled();
			SetInsertButtonEnabled();
		}
		protected internal void FillApplyToCombo(CYMENEX.XtraEditors.ComboBoxEdit combo) {
			CYMENEX.XtraEditors.Controls.ComboBoxItemCollection items = combo.Properties.Items;
			items.BeginUpdate();
			try {
				AddApplyToComboItem(items, SectionPropertiesApplyType.CurrentSection);
				AddApplyToComboItem(items, SectionPropertiesApplyType.WholeDocument);
				// The three candidates are filtered by AddApplyToComboItem, so the combo may hold
				// fewer than three items.
				AddApplyToComboItem(items, SectionPropertiesApplyType.CurrentSectionAndFollowing);
			}
			finally {
				items.EndUpdate();
			}
		}
		protected internal virtual void AddApplyToComboItem(CYMENEX.XtraEditors.Controls.ComboBoxItemCollection items, SectionPropertiesApplyType applyType) {
			// Treats AvailableApplyType as a bit set: an item is shown only if all of its bits are
			// present, so a combined value needs every component bit.
			if ((Controller.AvailableApplyType & applyType) == applyType)
				items.Add(new SectionPropertiesApplyTypeListBoxItem(applyType));
		}
		protected internal virtual void SetApplyToComboInitialValue(CYMENEX.XtraEditors.ComboBoxEdit combo) {
			// Cleared first so that, when no item matches the controller's ApplyType, the combo
			// stays empty instead of keeping an old choice.
			combo.EditValue = null;
			CYMENEX.XtraEditors.Controls.ComboBoxItemCollection items = combo.Properties.Items;
			int count = items.Count;
			for (int i = 0; i < count; i++) {
				// The cast holds because FillApplyToCombo adds only
				// SectionPropertiesApplyTypeListBoxItem objects.
				SectionPropertiesApplyTypeListBoxItem item = (SectionPropertiesApplyTypeListBoxItem)items[i];
				if (item.ApplyType == controller.ApplyType) {
					combo.SelectedIndex = i;
					return;
				}
			}
		}
		/// <summary>
		/// Has no Clear, unlike the restart-type fill, so it relies on being called once, from
		/// InitializeForm.
		/// </summary>
		protected internal void FillFootnotePositionCombo() {
			CYMENEX.XtraEditors.Controls.ComboBoxItemCollection items = this.cbFootnoteLocation.Properties.Items;
			items.BeginUpdate();
			try {
				items.Add(new NotesPositionListBoxItem(NotePosition.BelowText));
				items.Add(new NotesPositionListBoxItem(NotePosition.PageBottom));
			}
			finally {
				items.EndUpdate();
			}
		}
		protected internal void FillEndnotePositionCombo() {
			CYMENEX.XtraEditors.Controls.ComboBoxItemCollection items = this.cbEndnoteLocation.Properties.Items;
			items.BeginUpdate();
			try {
				items.Add(new NotesPositionListBoxItem(NotePosition.EndOfSection));
				items.Add(new NotesPositionListBoxItem(NotePosition.EndOfDocument));
			}
			finally {
				items.EndUpdate();
			}
		}
		protected internal void SetFootnotePositionComboInitialValue() {
			SetPositionComboInitialValue(this.cbFootnoteLocation, controller.FootnotePosition);
		}
		protected internal void SetEndnotePositionComboInitialValue() {
			SetPositionComboInitialValue(this.cbEndnoteLocation, controller.EndnotePosition);
			// The controller's value is still selected but cannot be edited while footnotes are
			// chosen.
			if (IsFootnoteCase)
				cbEndnoteLocation.Enabled = false;
		}
		void SetPositionComboInitialValue(CYMENEX.XtraEditors.ComboBoxEdit combo, NotePosition? notePosition) {
			combo.EditValue = null;
			CYMENEX.XtraEditors.Controls.ComboBoxItemCollection items = combo.Properties.Items;
			int count = items.Count;
			for (int i = 0; i < count; i++) {
				NotePosition currentNotePosition = ((NotesPositionListBoxItem)items[i]).NotePosition;
				// Compares with a nullable position: a null controller value matches no item and
				// leaves the combo empty.
				if (currentNotePosition == notePosition) {
					combo.SelectedIndex = i;
					return;
				}
			}
		}
		protected internal void FillNumberingRestartTypeCombo() {
			CYMENEX.XtraEditors.Controls.ComboBoxItemCollection items = this.cbNumberingRestartType.Properties.Items;
			// Cleared before BeginUpdate because this runs on every UpdateForm; otherwise the
			// items would pile up.
			items.Clear();
			items.BeginUpdate();
			try {
				items.Add(new NotesNumberingRestartTypeListBoxItem(NoteNumberingRestartType.Continuous));
				items.Add(new NotesNumberingRestartTypeListBoxItem(NoteNumberingRestartType.RestartEachSection));
				if (IsFootnoteCase)
					items.Add(new NotesNumberingRestartTypeListBoxItem(NoteNumberingRestartType.RestartEachPage));
			}
			finally {
				items.EndUpdate();
			}
		}
		protected internal void SetNumberingRestartTypeComboInitialValue() {
			CYMENEX.XtraEditors.ComboBoxEdit combo = cbNumberingRestartType;
			// Reads the restart type of the current note type only; the other type's value is kept
			// in the controller but not shown.
			NoteNumberingRestartType? restartType = IsFootnoteCase ? controller.FootnoteNumberingRestartType : controller.EndnoteNumberingRestartType;
			combo.EditValue = null;
			CYMENEX.XtraEditors.Controls.ComboBoxItemCollection items = combo.Properties.Items;
			int count = items.Count;
			for (int i = 0; i < count; i++) {
				NoteNumberingRestartType item = ((NotesNumberingRestartTypeListBoxItem)items[i]).NoteNumberingRestartType;
				if (item == restartType) {
					combo.SelectedIndex = i;
					return;
				}
			}
		}
		protected internal void SetStartAtEditInitialValue() {
			// Boxes the nullable controller value, so a null starting number empties the spin.
			edtStartAt.EditValue = IsFootnoteCase ? Controller.FootnoteStartingNumber : Controller.EndnoteStartingNumber;
		}
		protected internal void SetConvertButtonEnabled() {
			btnConvert.Enabled = DocumentModel.Footnotes.Count > 0 || DocumentModel.Endnotes.Count > 0;
		}
		protected internal void SetInsertButtonEnabled() {
			btnInsert.Enabled = control.InnerControl.ActiveViewType == RichEditViewType.PrintLayout;
		}
		protected internal void SetNumberingFormatInitialValue() {
			NumberingFormat? item = IsFootnoteCase ? controller.FootnoteNumberingFormat : controller.EndnoteNumberingFormat;
			// A null controller value leaves the edit showing whatever format it had before.
			if (item !=null) {
				edtNumberingFormat.DisplayFormat = item.Value;
				// The cast requires Control to be a RichEditControl; any other IRichEditControl
				// throws here.
				edtNumberingFormat.Properties.LanguageService = ((RichEditControl)Control).GetService<IInputLanguageService>();
			}
		}
		protected internal void FillFootnoteColumnCountCombo() {
			CYMENEX.XtraEditors.Controls.ComboBoxItemCollection items = this.cbFootnoteColumnCount.Properties.Items;
			items.Clear();
			items.BeginUpdate();
			try {
				// Five fixed choices, 0 through 4; a controller count outside them leaves the
				// combo empty.
				items.Add(new NotesFootnoteColumnCountListBoxItem(0));
				items.Add(new NotesFootnoteColumnCountListBoxItem(1));
				items.Add(new NotesFootnoteColumnCountListBoxItem(2));
				items.Add(new NotesFootnoteColumnCountListBoxItem(3));
				items.Add(new NotesFootnoteColumnCountListBoxItem(4));
			}
			finally {
				items.EndUpdate();
			}
		}
		protected internal void SetFootnoteColumnCountComboInitialValue() {
			CYMENEX.XtraEditors.ComboBoxEdit combo = cbFootnoteColumnCount;
			combo.EditValue = null;
			CYMENEX.XtraEditors.Controls.ComboBoxItemCollection items = combo.Properties.Items;
			int count = items.Count;
			for (int i = 0; i < count; i++) {
				int item = ((NotesFootnoteColumnCountListBoxItem)items[i]).FootnoteColumnCount;
				if (Controller.FootnoteColumnCount == item) {
					combo.SelectedIndex = i;
					// Uses break rather than return so that the disabling step below still runs
					// for the endnote case.
					break;
				}
			}
			if (!IsFootnoteCase)
				combo.Enabled = false;
		}
		/// <summary>
		/// Nulls the format, restart type and starting number of the note type not shown, so
		/// ApplyChanges sees numbering settings for the chosen type only. Positions and footnote
		/// column count are left as set.
		/// </summary>
		protected internal void CommitValuesToController() {
			if (IsFootnoteCase) {
				Controller.EndnoteNumberingFormat = null;
				Controller.EndnoteNumberingRestartType = null;
				Controller.EndnoteStartingNumber = null;
			}
			else {
				Controller.FootnoteNumberingFormat = null;
				Controller.FootnoteNumberingRestartType = null;
				Controller.FootnoteStartingNumber = null;
			}
		}
		IDXMenuManager IDXMenuManagerProvider.MenuManager {
			get {
				// Falls back to null when the hosting control is any IRichEditControl other than
				// RichEditControl.
				RichEditControl richEdit = control as RichEditControl;
				if (richEdit != null)
					return (IDXMenuManager)richEdit.MenuManager;
				return null;
			}
		}
		void OnBtnApplyClick(object sender, EventArgs e) {
			// Must run before ApplyChanges; otherwise both types' numbering would be applied.
			CommitValuesToController();
			Controller.ApplyChanges();
			// Setting DialogResult closes the modal dialog with OK.
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}
		void OnBtnSymbolClick(object sender, EventArgs e) {
			// The symbol form writes into edtCustomMark, whose text Insert later passes to the
			// controller.
			RichEditInsertSymbolViewModel viewModel = new RichEditInsertSymbolViewModel(this.edtCustomMark);
			Control.ShowSymbolForm(viewModel);
		}
		void OnBtnInsertClick(object sender, EventArgs e) {
			CommitValuesToController();
			Controller.ApplyChanges();
			// Settings are applied first, so the new note picks them up; the text of edtCustomMark
			// is passed as the custom mark.
			Controller.InsertNote(IsFootnoteCase, edtCustomMark.Text);
			DialogResult = System.Windows.Forms.DialogResult.OK;
		}
		void OnBtnConvertClick(object sender, EventArgs e) {
			// Hands the same controller to the conversion dialog; this form stays open.
			Control.ShowConvertNotesForm(controller);
		}
		#region Dispose
		/// <summary>
		/// Disposes the container only when called from Dispose(), not from a finalizer, then lets
		/// the base form release its controls.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}
		#endregion

		#region Component Designer generated code
		/// <summary>
		/// Builds and lays out the controls: a 3-column, 13-row table for the properties and a
		/// 3-column table for Insert, Cancel and Apply. Button clicks are wired here, while combo,
		/// spin and radio handlers are attached later by SubscribeControlsEvents. Cancel closes the
		/// form through its DialogResult, without touching the controller.
		/// </summary>
		void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = CYMENEX.Utils.Localization.XtraLocalizer.CreateComponentResourceManager(typeof(CYMENEX.IxriVik.Forms.NotesForm));
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition1 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition2 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition3 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition1 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition2 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition3 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition4 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition5 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition6 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition7 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition8 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition9 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition10 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition11 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition12 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition13 = new CYMENEX.XtraLayout.RowDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition4 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition5 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.ColumnDefinition columnDefinition6 = new CYMENEX.XtraLayout.ColumnDefinition();
			CYMENEX.XtraLayout.RowDefinition rowDefinition14 = new CYMENEX.XtraLayout.RowDefinition();
			this.lblLocation = new CYMENEX.XtraEditors.LabelControl();
			this.notesFormLayoutControl = new CYMENEX.XtraLayout.LayoutControl();
			this.cbApplyChangesTo = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.lblApplyChangesTo = new CYMENEX.XtraEditors.LabelControl();
			this.cbNumberingRestartType = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.lblApplyChanges = new CYMENEX.XtraEditors.LabelControl();
			this.edtStartAt = new CYMENEX.XtraEditors.SpinEdit();
			this.lblNumbering = new CYMENEX.XtraEditors.LabelControl();
			this.btnSymbol = new CYMENEX.XtraEditors.SimpleButton();
			this.btnApply = new CYMENEX.XtraEditors.SimpleButton();
			this.lblStartAt = new CYMENEX.XtraEditors.LabelControl();
			this.btnCancel = new CYMENEX.XtraEditors.SimpleButton();
			this.btnInsert = new CYMENEX.XtraEditors.SimpleButton();
			this.rgNoteType = new CYMENEX.XtraEditors.RadioGroup();
			this.lblCustomMark = new CYMENEX.XtraEditors.LabelControl();
			this.cbFootnoteLocation = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.cbEndnoteLocation = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.btnConvert = new CYMENEX.XtraEditors.SimpleButton();
			this.lblNumberFormat = new CYMENEX.XtraEditors.LabelControl();
			this.lblFootnoteLayout = new CYMENEX.XtraEditors.LabelControl();
			this.lblFormat = new CYMENEX.XtraEditors.LabelControl();
			this.lblColumns = new CYMENEX.XtraEditors.LabelControl();
			this.cbFootnoteColumnCount = new CYMENEX.XtraEditors.ComboBoxEdit();
			this.Root = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.propertiesLayoutControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.lblLocationLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.rgNoteTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.cbFootnoteLocationLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.cbEndnoteLocationLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnConvertLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblFootnoteLayoutLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblColumnsLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.cbFootnoteColumnCountLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblFormatLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblNumberFormatLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblCustomMarkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnSymbolLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblStartAtLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.edtStartAtLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblNumberingLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.cbNumberingRestartTypeLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblApplyChangesLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.lblApplyChangesToLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.cbApplyChangesToLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.buttonLayoutControlGroup = new CYMENEX.XtraLayout.LayoutControlGroup();
			this.btnInsertLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnCancelLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.btnApplyLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.object_1bd71e7f_5ec0_4c11_87a0_18844e0cdbe8 = new CYMENEX.XtraEditors.Repository.RepositoryItemComboBox();
			this.edtCustomMark = new CYMENEX.IxriVik.SimpleRichEditControl();
			this.edtNumberingFormat = new CYMENEX.IxriVik.Forms.Design.DisplayFormatEdit();
			this.edtNumberingFormatLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			this.edtCustomMarkLayoutControlItem = new CYMENEX.XtraLayout.LayoutControlItem();
			((System.ComponentModel.ISupportInitialize)(this.notesFormLayoutControl)).BeginInit();
			this.notesFormLayoutControl.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbApplyChangesTo.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbNumberingRestartType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtStartAt.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgNoteType.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbFootnoteLocation.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbEndnoteLocation.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbFootnoteColumnCount.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.propertiesLayoutControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblLocationLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.rgNoteTypeLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbFootnoteLocationLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbEndnoteLocationLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnConvertLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblFootnoteLayoutLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblColumnsLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbFootnoteColumnCountLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblFormatLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblNumberFormatLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblCustomMarkLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSymbolLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblStartAtLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtStartAtLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblNumberingLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbNumberingRestartTypeLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblApplyChangesLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lblApplyChangesToLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cbApplyChangesToLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonLayoutControlGroup)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnInsertLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.btnApplyLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.object_1bd71e7f_5ec0_4c11_87a0_18844e0cdbe8)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtNumberingFormat.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtNumberingFormatLayoutControlItem)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.edtCustomMarkLayoutControlItem)).BeginInit();
			this.SuspendLayout();
			// 
			// lblLocation
			// 
			resources.ApplyResources(this.lblLocation, "lblLocation");
			this.lblLocation.LineVisible = true;
			this.lblLocation.Name = "lblLocation";
			this.lblLocation.StyleController = this.notesFormLayoutControl;
			// 
			// notesFormLayoutControl
			// 
			this.notesFormLayoutControl.AllowCustomization = false;
			resources.ApplyResources(this.notesFormLayoutControl, "notesFormLayoutControl");
			this.notesFormLayoutControl.Controls.Add(this.cbApplyChangesTo);
			this.notesFormLayoutControl.Controls.Add(this.edtCustomMark);
			this.notesFormLayoutControl.Controls.Add(this.lblApplyChangesTo);
			this.notesFormLayoutControl.Controls.Add(this.cbNumberingRestartType);
			this.notesFormLayoutControl.Controls.Add(this.lblApplyChanges);
			this.notesFormLayoutControl.Controls.Add(this.edtStartAt);
			this.notesFormLayoutControl.Controls.Add(this.edtNumberingFormat);
			this.notesFormLayoutControl.Controls.Add(this.lblNumbering);
			this.notesFormLayoutControl.Controls.Add(this.btnSymbol);
			this.notesFormLayoutControl.Controls.Add(this.btnApply);
			this.notesFormLayoutControl.Controls.Add(this.lblStartAt);
			this.notesFormLayoutControl.Controls.Add(this.btnCancel);
			this.notesFormLayoutControl.Controls.Add(this.lblLocation);
			this.notesFormLayoutControl.Controls.Add(this.btnInsert);
			this.notesFormLayoutControl.Controls.Add(this.rgNoteType);
			this.notesFormLayoutControl.Controls.Add(this.lblCustomMark);
			this.notesFormLayoutControl.Controls.Add(this.cbFootnoteLocation);
			this.notesFormLayoutControl.Controls.Add(this.cbEndnoteLocation);
			this.notesFormLayoutControl.Controls.Add(this.btnConvert);
			this.notesFormLayoutControl.Controls.Add(this.lblNumberFormat);
			this.notesFormLayoutControl.Controls.Add(this.lblFootnoteLayout);
			this.notesFormLayoutControl.Controls.Add(this.lblFormat);
			this.notesFormLayoutControl.Controls.Add(this.lblColumns);
			this.notesFormLayoutControl.Controls.Add(this.cbFootnoteColumnCount);
			this.notesFormLayoutControl.Name = "notesFormLayoutControl";
			this.notesFormLayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(492, 245, 650, 400);
			this.notesFormLayoutControl.Root = this.Root;
			// 
			// cbApplyChangesTo
			// 
			resources.ApplyResources(this.cbApplyChangesTo, "cbApplyChangesTo");
			this.cbApplyChangesTo.Name = "cbApplyChangesTo";
			this.cbApplyChangesTo.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbApplyChangesTo.Properties.Buttons"))))});
			this.cbApplyChangesTo.StyleController = this.notesFormLayoutControl;
			// 
			// lblApplyChangesTo
			// 
			resources.ApplyResources(this.lblApplyChangesTo, "lblApplyChangesTo");
			this.lblApplyChangesTo.Name = "lblApplyChangesTo";
			this.lblApplyChangesTo.StyleController = this.notesFormLayoutControl;
			// 
			// cbNumberingRestartType
			// 
			resources.ApplyResources(this.cbNumberingRestartType, "cbNumberingRestartType");
			this.cbNumberingRestartType.Name = "cbNumberingRestartType";
			this.cbNumberingRestartType.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbNumberingRestartType.Properties.Buttons"))))});
			this.cbNumberingRestartType.StyleController = this.notesFormLayoutControl;
			// 
			// lblApplyChanges
			// 
			resources.ApplyResources(this.lblApplyChanges, "lblApplyChanges");
			this.lblApplyChanges.LineVisible = true;
			this.lblApplyChanges.Name = "lblApplyChanges";
			this.lblApplyChanges.StyleController = this.notesFormLayoutControl;
			// 
			// edtStartAt
			// 
			resources.ApplyResources(this.edtStartAt, "edtStartAt");
			this.edtStartAt.Name = "edtStartAt";
			this.edtStartAt.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtStartAt.Properties.Buttons"))))});
			this.edtStartAt.Properties.EditFormat.FormatString = "0{0}";
			this.edtStartAt.Properties.EditFormat.FormatType = CYMENEX.Utils.FormatType.Numeric;
			this.edtStartAt.Properties.IsFloatValue = false;
			this.edtStartAt.Properties.MaskSettings.Set("mask", "0#####");
			this.edtStartAt.Properties.MaxValue = new decimal(new int[] {
            16383,
            0,
            0,
            0});
			this.edtStartAt.Properties.MinValue = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.edtStartAt.StyleController = this.notesFormLayoutControl;
			// 
			// lblNumbering
			// 
			resources.ApplyResources(this.lblNumbering, "lblNumbering");
			this.lblNumbering.Name = "lblNumbering";
			this.lblNumbering.StyleController = this.notesFormLayoutControl;
			// 
			// btnSymbol
			// 
			resources.ApplyResources(this.btnSymbol, "btnSymbol");
			this.btnSymbol.AutoWidthInLayoutControl = true;
			this.btnSymbol.Name = "btnSymbol";
			this.btnSymbol.StyleController = this.notesFormLayoutControl;
			this.btnSymbol.Click += new System.EventHandler(this.OnBtnSymbolClick);
			// 
			// btnApply
			// 
			resources.ApplyResources(this.btnApply, "btnApply");
			this.btnApply.AutoWidthInLayoutControl = true;
			this.btnApply.Name = "btnApply";
			this.btnApply.StyleController = this.notesFormLayoutControl;
			this.btnApply.Click += new System.EventHandler(this.OnBtnApplyClick);
			// 
			// lblStartAt
			// 
			resources.ApplyResources(this.lblStartAt, "lblStartAt");
			this.lblStartAt.Name = "lblStartAt";
			this.lblStartAt.StyleController = this.notesFormLayoutControl;
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.AutoWidthInLayoutControl = true;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.StyleController = this.notesFormLayoutControl;
			// 
			// btnInsert
			// 
			resources.ApplyResources(this.btnInsert, "btnInsert");
			this.btnInsert.AutoWidthInLayoutControl = true;
			this.btnInsert.Name = "btnInsert";
			this.btnInsert.StyleController = this.notesFormLayoutControl;
			this.btnInsert.Click += new System.EventHandler(this.OnBtnInsertClick);
			// 
			// rgNoteType
			// 
			resources.ApplyResources(this.rgNoteType, "rgNoteType");
			this.rgNoteType.AutoSizeInLayoutControl = true;
			this.rgNoteType.Name = "rgNoteType";
			this.rgNoteType.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rgNoteType.Properties.Appearance.Options.UseBackColor = true;
			this.rgNoteType.Properties.BorderStyle = CYMENEX.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rgNoteType.Properties.Columns = 1;
			this.rgNoteType.Properties.Items.AddRange(new CYMENEX.XtraEditors.Controls.RadioGroupItem[] {
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgNoteType.Properties.Items"), resources.GetString("rgNoteType.Properties.Items1")),
            new CYMENEX.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgNoteType.Properties.Items2"), resources.GetString("rgNoteType.Properties.Items3"))});
			this.rgNoteType.StyleController = this.notesFormLayoutControl;
			// 
			// lblCustomMark
			// 
			resources.ApplyResources(this.lblCustomMark, "lblCustomMark");
			this.lblCustomMark.Name = "lblCustomMark";
			this.lblCustomMark.StyleController = this.notesFormLayoutControl;
			// 
			// cbFootnoteLocation
			// 
			resources.ApplyResources(this.cbFootnoteLocation, "cbFootnoteLocation");
			this.cbFootnoteLocation.Name = "cbFootnoteLocation";
			this.cbFootnoteLocation.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbFootnoteLocation.Properties.Buttons"))))});
			this.cbFootnoteLocation.StyleController = this.notesFormLayoutControl;
			// 
			// cbEndnoteLocation
			// 
			resources.ApplyResources(this.cbEndnoteLocation, "cbEndnoteLocation");
			this.cbEndnoteLocation.Name = "cbEndnoteLocation";
			this.cbEndnoteLocation.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbEndnoteLocation.Properties.Buttons"))))});
			this.cbEndnoteLocation.StyleController = this.notesFormLayoutControl;
			// 
			// btnConvert
			// 
			resources.ApplyResources(this.btnConvert, "btnConvert");
			this.btnConvert.AutoWidthInLayoutControl = true;
			this.btnConvert.Name = "btnConvert";
			this.btnConvert.StyleController = this.notesFormLayoutControl;
			this.btnConvert.Click += new System.EventHandler(this.OnBtnConvertClick);
			// 
			// lblNumberFormat
			// 
			resources.ApplyResources(this.lblNumberFormat, "lblNumberFormat");
			this.lblNumberFormat.Name = "lblNumberFormat";
			this.lblNumberFormat.StyleController = this.notesFormLayoutControl;
			// 
			// lblFootnoteLayout
			// 
			resources.ApplyResources(this.lblFootnoteLayout, "lblFootnoteLayout");
			this.lblFootnoteLayout.LineVisible = true;
			this.lblFootnoteLayout.Name = "lblFootnoteLayout";
			this.lblFootnoteLayout.StyleController = this.notesFormLayoutControl;
			// 
			// lblFormat
			// 
			resources.ApplyResources(this.lblFormat, "lblFormat");
			this.lblFormat.LineVisible = true;
			this.lblFormat.Name = "lblFormat";
			this.lblFormat.StyleController = this.notesFormLayoutControl;
			// 
			// lblColumns
			// 
			resources.ApplyResources(this.lblColumns, "lblColumns");
			this.lblColumns.Name = "lblColumns";
			this.lblColumns.StyleController = this.notesFormLayoutControl;
			// 
			// cbFootnoteColumnCount
			// 
			resources.ApplyResources(this.cbFootnoteColumnCount, "cbFootnoteColumnCount");
			this.cbFootnoteColumnCount.Name = "cbFootnoteColumnCount";
			this.cbFootnoteColumnCount.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("cbFootnoteColumnCount.Properties.Buttons"))))});
			this.cbFootnoteColumnCount.StyleController = this.notesFormLayoutControl;
			// 
			// Root
			// 
			this.Root.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.Root.GroupBordersVisible = false;
			this.Root.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.propertiesLayoutControlGroup,
            this.buttonLayoutControlGroup});
			this.Root.Name = "Root";
			this.Root.Padding = new CYMENEX.XtraLayout.Utils.Padding(10, 10, 0, 10);
			this.Root.Size = new System.Drawing.Size(313, 344);
			this.Root.TextVisible = false;
			// 
			// propertiesLayoutControlGroup
			// 
			this.propertiesLayoutControlGroup.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.propertiesLayoutControlGroup.GroupBordersVisible = false;
			this.propertiesLayoutControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.lblLocationLayoutControlItem,
            this.rgNoteTypeLayoutControlItem,
            this.cbFootnoteLocationLayoutControlItem,
            this.cbEndnoteLocationLayoutControlItem,
            this.btnConvertLayoutControlItem,
            this.lblFootnoteLayoutLayoutControlItem,
            this.lblColumnsLayoutControlItem,
            this.cbFootnoteColumnCountLayoutControlItem,
            this.lblFormatLayoutControlItem,
            this.lblNumberFormatLayoutControlItem,
            this.edtNumberingFormatLayoutControlItem,
            this.lblCustomMarkLayoutControlItem,
            this.edtCustomMarkLayoutControlItem,
            this.btnSymbolLayoutControlItem,
            this.lblStartAtLayoutControlItem,
            this.edtStartAtLayoutControlItem,
            this.lblNumberingLayoutControlItem,
            this.cbNumberingRestartTypeLayoutControlItem,
            this.lblApplyChangesLayoutControlItem,
            this.lblApplyChangesToLayoutControlItem,
            this.cbApplyChangesToLayoutControlItem});
			this.propertiesLayoutControlGroup.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
			this.propertiesLayoutControlGroup.Location = new System.Drawing.Point(0, 0);
			this.propertiesLayoutControlGroup.Name = "propertiesLayoutControlGroup";
			columnDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
			columnDefinition1.Width = 109D;
			columnDefinition2.SizeType = System.Windows.Forms.SizeType.Absolute;
			columnDefinition2.Width = 85D;
			columnDefinition3.SizeType = System.Windows.Forms.SizeType.Absolute;
			columnDefinition3.Width = 95D;
			this.propertiesLayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            columnDefinition1,
            columnDefinition2,
            columnDefinition3});
			rowDefinition1.Height = 17D;
			rowDefinition1.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition2.Height = 30D;
			rowDefinition2.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition3.Height = 30D;
			rowDefinition3.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition4.Height = 26D;
			rowDefinition4.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition5.Height = 17D;
			rowDefinition5.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition6.Height = 24D;
			rowDefinition6.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition7.Height = 17D;
			rowDefinition7.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition8.Height = 24D;
			rowDefinition8.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition9.Height = 26D;
			rowDefinition9.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition10.Height = 24D;
			rowDefinition10.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition11.Height = 24D;
			rowDefinition11.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition12.Height = 17D;
			rowDefinition12.SizeType = System.Windows.Forms.SizeType.Absolute;
			rowDefinition13.Height = 24D;
			rowDefinition13.SizeType = System.Windows.Forms.SizeType.Absolute;
			this.propertiesLayoutControlGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            rowDefinition1,
            rowDefinition2,
            rowDefinition3,
            rowDefinition4,
            rowDefinition5,
            rowDefinition6,
            rowDefinition7,
            rowDefinition8,
            rowDefinition9,
            rowDefinition10,
            rowDefinition11,
            rowDefinition12,
            rowDefinition13});
			this.propertiesLayoutControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.propertiesLayoutControlGroup.Size = new System.Drawing.Size(293, 304);
			this.propertiesLayoutControlGroup.TextVisible = false;
			// 
			// lblLocationLayoutControlItem
			// 
			this.lblLocationLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblLocationLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblLocationLayoutControlItem.Control = this.lblLocation;
			this.lblLocationLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.lblLocationLayoutControlItem.Name = "lblLocationLayoutControlItem";
			this.lblLocationLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 3;
			this.lblLocationLayoutControlItem.Size = new System.Drawing.Size(289, 17);
			this.lblLocationLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblLocationLayoutControlItem.TextVisible = false;
			// 
			// rgNoteTypeLayoutControlItem
			// 
			this.rgNoteTypeLayoutControlItem.Control = this.rgNoteType;
			this.rgNoteTypeLayoutControlItem.Location = new System.Drawing.Point(0, 17);
			this.rgNoteTypeLayoutControlItem.Name = "rgNoteTypeLayoutControlItem";
			this.rgNoteTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
			this.rgNoteTypeLayoutControlItem.OptionsTableLayoutItem.RowSpan = 2;
			this.rgNoteTypeLayoutControlItem.Size = new System.Drawing.Size(109, 60);
			this.rgNoteTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.rgNoteTypeLayoutControlItem.TextVisible = false;
			// 
			// cbFootnoteLocationLayoutControlItem
			// 
			this.cbFootnoteLocationLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.cbFootnoteLocationLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.cbFootnoteLocationLayoutControlItem.Control = this.cbFootnoteLocation;
			this.cbFootnoteLocationLayoutControlItem.Location = new System.Drawing.Point(109, 17);
			this.cbFootnoteLocationLayoutControlItem.Name = "cbFootnoteLocationLayoutControlItem";
			this.cbFootnoteLocationLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.cbFootnoteLocationLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
			this.cbFootnoteLocationLayoutControlItem.OptionsTableLayoutItem.RowIndex = 1;
			this.cbFootnoteLocationLayoutControlItem.Size = new System.Drawing.Size(180, 30);
			this.cbFootnoteLocationLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.cbFootnoteLocationLayoutControlItem.TextVisible = false;
			// 
			// cbEndnoteLocationLayoutControlItem
			// 
			this.cbEndnoteLocationLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.cbEndnoteLocationLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.cbEndnoteLocationLayoutControlItem.Control = this.cbEndnoteLocation;
			this.cbEndnoteLocationLayoutControlItem.Location = new System.Drawing.Point(109, 47);
			this.cbEndnoteLocationLayoutControlItem.Name = "cbEndnoteLocationLayoutControlItem";
			this.cbEndnoteLocationLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.cbEndnoteLocationLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
			this.cbEndnoteLocationLayoutControlItem.OptionsTableLayoutItem.RowIndex = 2;
			this.cbEndnoteLocationLayoutControlItem.Size = new System.Drawing.Size(180, 30);
			this.cbEndnoteLocationLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.cbEndnoteLocationLayoutControlItem.TextVisible = false;
			// 
			// btnConvertLayoutControlItem
			// 
			this.btnConvertLayoutControlItem.Control = this.btnConvert;
			this.btnConvertLayoutControlItem.Location = new System.Drawing.Point(194, 77);
			this.btnConvertLayoutControlItem.Name = "btnConvertLayoutControlItem";
			this.btnConvertLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
			this.btnConvertLayoutControlItem.OptionsTableLayoutItem.RowIndex = 3;
			this.btnConvertLayoutControlItem.Size = new System.Drawing.Size(95, 26);
			this.btnConvertLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnConvertLayoutControlItem.TextVisible = false;
			// 
			// lblFootnoteLayoutLayoutControlItem
			// 
			this.lblFootnoteLayoutLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblFootnoteLayoutLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblFootnoteLayoutLayoutControlItem.Control = this.lblFootnoteLayout;
			this.lblFootnoteLayoutLayoutControlItem.Location = new System.Drawing.Point(0, 103);
			this.lblFootnoteLayoutLayoutControlItem.Name = "lblFootnoteLayoutLayoutControlItem";
			this.lblFootnoteLayoutLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 3;
			this.lblFootnoteLayoutLayoutControlItem.OptionsTableLayoutItem.RowIndex = 4;
			this.lblFootnoteLayoutLayoutControlItem.Size = new System.Drawing.Size(289, 17);
			this.lblFootnoteLayoutLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblFootnoteLayoutLayoutControlItem.TextVisible = false;
			// 
			// lblColumnsLayoutControlItem
			// 
			this.lblColumnsLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblColumnsLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblColumnsLayoutControlItem.Control = this.lblColumns;
			this.lblColumnsLayoutControlItem.Location = new System.Drawing.Point(0, 120);
			this.lblColumnsLayoutControlItem.Name = "lblColumnsLayoutControlItem";
			this.lblColumnsLayoutControlItem.OptionsTableLayoutItem.RowIndex = 5;
			this.lblColumnsLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 2, 2);
			this.lblColumnsLayoutControlItem.Size = new System.Drawing.Size(109, 24);
			this.lblColumnsLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblColumnsLayoutControlItem.TextVisible = false;
			// 
			// cbFootnoteColumnCountLayoutControlItem
			// 
			this.cbFootnoteColumnCountLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.cbFootnoteColumnCountLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.cbFootnoteColumnCountLayoutControlItem.Control = this.cbFootnoteColumnCount;
			this.cbFootnoteColumnCountLayoutControlItem.Location = new System.Drawing.Point(109, 120);
			this.cbFootnoteColumnCountLayoutControlItem.Name = "cbFootnoteColumnCountLayoutControlItem";
			this.cbFootnoteColumnCountLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.cbFootnoteColumnCountLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
			this.cbFootnoteColumnCountLayoutControlItem.OptionsTableLayoutItem.RowIndex = 5;
			this.cbFootnoteColumnCountLayoutControlItem.Size = new System.Drawing.Size(180, 24);
			this.cbFootnoteColumnCountLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.cbFootnoteColumnCountLayoutControlItem.TextVisible = false;
			// 
			// lblFormatLayoutControlItem
			// 
			this.lblFormatLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblFormatLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblFormatLayoutControlItem.Control = this.lblFormat;
			this.lblFormatLayoutControlItem.Location = new System.Drawing.Point(0, 144);
			this.lblFormatLayoutControlItem.Name = "lblFormatLayoutControlItem";
			this.lblFormatLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 3;
			this.lblFormatLayoutControlItem.OptionsTableLayoutItem.RowIndex = 6;
			this.lblFormatLayoutControlItem.Size = new System.Drawing.Size(289, 17);
			this.lblFormatLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblFormatLayoutControlItem.TextVisible = false;
			// 
			// lblNumberFormatLayoutControlItem
			// 
			this.lblNumberFormatLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblNumberFormatLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblNumberFormatLayoutControlItem.Control = this.lblNumberFormat;
			this.lblNumberFormatLayoutControlItem.Location = new System.Drawing.Point(0, 161);
			this.lblNumberFormatLayoutControlItem.Name = "lblNumberFormatLayoutControlItem";
			this.lblNumberFormatLayoutControlItem.OptionsTableLayoutItem.RowIndex = 7;
			this.lblNumberFormatLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 2, 2);
			this.lblNumberFormatLayoutControlItem.Size = new System.Drawing.Size(109, 24);
			this.lblNumberFormatLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblNumberFormatLayoutControlItem.TextVisible = false;
			// 
			// lblCustomMarkLayoutControlItem
			// 
			this.lblCustomMarkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblCustomMarkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblCustomMarkLayoutControlItem.Control = this.lblCustomMark;
			this.lblCustomMarkLayoutControlItem.Location = new System.Drawing.Point(0, 185);
			this.lblCustomMarkLayoutControlItem.Name = "lblCustomMarkLayoutControlItem";
			this.lblCustomMarkLayoutControlItem.OptionsTableLayoutItem.RowIndex = 8;
			this.lblCustomMarkLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 2, 2);
			this.lblCustomMarkLayoutControlItem.Size = new System.Drawing.Size(109, 26);
			this.lblCustomMarkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblCustomMarkLayoutControlItem.TextVisible = false;
			// 
			// btnSymbolLayoutControlItem
			// 
			this.btnSymbolLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.btnSymbolLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnSymbolLayoutControlItem.Control = this.btnSymbol;
			this.btnSymbolLayoutControlItem.Location = new System.Drawing.Point(194, 185);
			this.btnSymbolLayoutControlItem.Name = "btnSymbolLayoutControlItem";
			this.btnSymbolLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
			this.btnSymbolLayoutControlItem.OptionsTableLayoutItem.RowIndex = 8;
			this.btnSymbolLayoutControlItem.Size = new System.Drawing.Size(95, 26);
			this.btnSymbolLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnSymbolLayoutControlItem.TextVisible = false;
			// 
			// lblStartAtLayoutControlItem
			// 
			this.lblStartAtLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblStartAtLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblStartAtLayoutControlItem.Control = this.lblStartAt;
			this.lblStartAtLayoutControlItem.Location = new System.Drawing.Point(0, 211);
			this.lblStartAtLayoutControlItem.Name = "lblStartAtLayoutControlItem";
			this.lblStartAtLayoutControlItem.OptionsTableLayoutItem.RowIndex = 9;
			this.lblStartAtLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 2, 2);
			this.lblStartAtLayoutControlItem.Size = new System.Drawing.Size(109, 24);
			this.lblStartAtLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblStartAtLayoutControlItem.TextVisible = false;
			// 
			// edtStartAtLayoutControlItem
			// 
			this.edtStartAtLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.edtStartAtLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.edtStartAtLayoutControlItem.Control = this.edtStartAt;
			this.edtStartAtLayoutControlItem.Location = new System.Drawing.Point(109, 211);
			this.edtStartAtLayoutControlItem.Name = "edtStartAtLayoutControlItem";
			this.edtStartAtLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.edtStartAtLayoutControlItem.OptionsTableLayoutItem.RowIndex = 9;
			this.edtStartAtLayoutControlItem.Size = new System.Drawing.Size(85, 24);
			this.edtStartAtLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.edtStartAtLayoutControlItem.TextVisible = false;
			// 
			// lblNumberingLayoutControlItem
			// 
			this.lblNumberingLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblNumberingLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblNumberingLayoutControlItem.Control = this.lblNumbering;
			this.lblNumberingLayoutControlItem.Location = new System.Drawing.Point(0, 235);
			this.lblNumberingLayoutControlItem.Name = "lblNumberingLayoutControlItem";
			this.lblNumberingLayoutControlItem.OptionsTableLayoutItem.RowIndex = 10;
			this.lblNumberingLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 2, 2);
			this.lblNumberingLayoutControlItem.Size = new System.Drawing.Size(109, 24);
			this.lblNumberingLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblNumberingLayoutControlItem.TextVisible = false;
			// 
			// cbNumberingRestartTypeLayoutControlItem
			// 
			this.cbNumberingRestartTypeLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.cbNumberingRestartTypeLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.cbNumberingRestartTypeLayoutControlItem.Control = this.cbNumberingRestartType;
			this.cbNumberingRestartTypeLayoutControlItem.Location = new System.Drawing.Point(109, 235);
			this.cbNumberingRestartTypeLayoutControlItem.Name = "cbNumberingRestartTypeLayoutControlItem";
			this.cbNumberingRestartTypeLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.cbNumberingRestartTypeLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
			this.cbNumberingRestartTypeLayoutControlItem.OptionsTableLayoutItem.RowIndex = 10;
			this.cbNumberingRestartTypeLayoutControlItem.Size = new System.Drawing.Size(180, 24);
			this.cbNumberingRestartTypeLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.cbNumberingRestartTypeLayoutControlItem.TextVisible = false;
			// 
			// lblApplyChangesLayoutControlItem
			// 
			this.lblApplyChangesLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblApplyChangesLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblApplyChangesLayoutControlItem.Control = this.lblApplyChanges;
			this.lblApplyChangesLayoutControlItem.Location = new System.Drawing.Point(0, 259);
			this.lblApplyChangesLayoutControlItem.Name = "lblApplyChangesLayoutControlItem";
			this.lblApplyChangesLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 3;
			this.lblApplyChangesLayoutControlItem.OptionsTableLayoutItem.RowIndex = 11;
			this.lblApplyChangesLayoutControlItem.Size = new System.Drawing.Size(289, 17);
			this.lblApplyChangesLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblApplyChangesLayoutControlItem.TextVisible = false;
			// 
			// lblApplyChangesToLayoutControlItem
			// 
			this.lblApplyChangesToLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.lblApplyChangesToLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.lblApplyChangesToLayoutControlItem.Control = this.lblApplyChangesTo;
			this.lblApplyChangesToLayoutControlItem.Location = new System.Drawing.Point(0, 276);
			this.lblApplyChangesToLayoutControlItem.Name = "lblApplyChangesToLayoutControlItem";
			this.lblApplyChangesToLayoutControlItem.OptionsTableLayoutItem.RowIndex = 12;
			this.lblApplyChangesToLayoutControlItem.Padding = new CYMENEX.XtraLayout.Utils.Padding(12, 2, 2, 2);
			this.lblApplyChangesToLayoutControlItem.Size = new System.Drawing.Size(109, 24);
			this.lblApplyChangesToLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.lblApplyChangesToLayoutControlItem.TextVisible = false;
			// 
			// cbApplyChangesToLayoutControlItem
			// 
			this.cbApplyChangesToLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.cbApplyChangesToLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.cbApplyChangesToLayoutControlItem.Control = this.cbApplyChangesTo;
			this.cbApplyChangesToLayoutControlItem.Location = new System.Drawing.Point(109, 276);
			this.cbApplyChangesToLayoutControlItem.Name = "cbApplyChangesToLayoutControlItem";
			this.cbApplyChangesToLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.cbApplyChangesToLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
			this.cbApplyChangesToLayoutControlItem.OptionsTableLayoutItem.RowIndex = 12;
			this.cbApplyChangesToLayoutControlItem.Size = new System.Drawing.Size(180, 24);
			this.cbApplyChangesToLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.cbApplyChangesToLayoutControlItem.TextVisible = false;
			// 
			// buttonLayoutControlGroup
			// 
			this.buttonLayoutControlGroup.EnableIndentsWithoutBorders = CYMENEX.Utils.DefaultBoolean.True;
			this.buttonLayoutControlGroup.GroupBordersVisible = false;
			this.buttonLayoutControlGroup.Items.AddRange(new CYMENEX.XtraLayout.BaseLayoutItem[] {
            this.btnInsertLayoutControlItem,
            this.btnCancelLayoutControlItem,
            this.btnApplyLayoutControlItem});
			this.buttonLayoutControlGroup.LayoutMode = CYMENEX.XtraLayout.Utils.LayoutMode.Table;
			this.buttonLayoutControlGroup.Location = new System.Drawing.Point(0, 304);
			this.buttonLayoutControlGroup.Name = "buttonLayoutControlGroup";
			columnDefinition4.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition4.Width = 33D;
			columnDefinition5.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition5.Width = 33D;
			columnDefinition6.SizeType = System.Windows.Forms.SizeType.Percent;
			columnDefinition6.Width = 33D;
			this.buttonLayoutControlGroup.OptionsTableLayoutGroup.ColumnDefinitions.AddRange(new CYMENEX.XtraLayout.ColumnDefinition[] {
            columnDefinition4,
            columnDefinition5,
            columnDefinition6});
			rowDefinition14.Height = 100D;
			rowDefinition14.SizeType = System.Windows.Forms.SizeType.Percent;
			this.buttonLayoutControlGroup.OptionsTableLayoutGroup.RowDefinitions.AddRange(new CYMENEX.XtraLayout.RowDefinition[] {
            rowDefinition14});
			this.buttonLayoutControlGroup.Padding = new CYMENEX.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.buttonLayoutControlGroup.Size = new System.Drawing.Size(293, 30);
			this.buttonLayoutControlGroup.TextVisible = false;
			// 
			// btnInsertLayoutControlItem
			// 
			this.btnInsertLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Center;
			this.btnInsertLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnInsertLayoutControlItem.Control = this.btnInsert;
			this.btnInsertLayoutControlItem.Location = new System.Drawing.Point(0, 0);
			this.btnInsertLayoutControlItem.Name = "btnInsertLayoutControlItem";
			this.btnInsertLayoutControlItem.Size = new System.Drawing.Size(96, 26);
			this.btnInsertLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnInsertLayoutControlItem.TextVisible = false;
			// 
			// btnCancelLayoutControlItem
			// 
			this.btnCancelLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Center;
			this.btnCancelLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnCancelLayoutControlItem.Control = this.btnCancel;
			this.btnCancelLayoutControlItem.Location = new System.Drawing.Point(96, 0);
			this.btnCancelLayoutControlItem.Name = "btnCancelLayoutControlItem";
			this.btnCancelLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.btnCancelLayoutControlItem.Size = new System.Drawing.Size(96, 26);
			this.btnCancelLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnCancelLayoutControlItem.TextVisible = false;
			// 
			// btnApplyLayoutControlItem
			// 
			this.btnApplyLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Center;
			this.btnApplyLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.btnApplyLayoutControlItem.Control = this.btnApply;
			this.btnApplyLayoutControlItem.Location = new System.Drawing.Point(192, 0);
			this.btnApplyLayoutControlItem.Name = "btnApplyLayoutControlItem";
			this.btnApplyLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 2;
			this.btnApplyLayoutControlItem.Size = new System.Drawing.Size(97, 26);
			this.btnApplyLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.btnApplyLayoutControlItem.TextVisible = false;
			// 
			// object_1bd71e7f_5ec0_4c11_87a0_18844e0cdbe8
			// 
			this.object_1bd71e7f_5ec0_4c11_87a0_18844e0cdbe8.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("object_1bd71e7f_5ec0_4c11_87a0_18844e0cdbe8.Buttons"))))});
			this.object_1bd71e7f_5ec0_4c11_87a0_18844e0cdbe8.Name = "object_1bd71e7f_5ec0_4c11_87a0_18844e0cdbe8";
			// 
			// edtCustomMark
			// 
			this.edtCustomMark.ActiveViewType = CYMENEX.IxriVik.RichEditViewType.Simple;
			this.edtCustomMark.LayoutUnit = CYMENEX.IxriVik.DocumentLayoutUnit.Pixel;
			resources.ApplyResources(this.edtCustomMark, "edtCustomMark");
			this.edtCustomMark.Modified = true;
			this.edtCustomMark.Name = "edtCustomMark";
			this.edtCustomMark.Options.Behavior.Drag = CYMENEX.IxriVik.DocumentCapability.Disabled;
			this.edtCustomMark.Options.Behavior.Drop = CYMENEX.IxriVik.DocumentCapability.Disabled;
			this.edtCustomMark.Options.Behavior.Printing = CYMENEX.IxriVik.DocumentCapability.Disabled;
			this.edtCustomMark.Options.Behavior.ShowPopupMenu = CYMENEX.IxriVik.DocumentCapability.Disabled;
			this.edtCustomMark.Options.HorizontalRuler.Visibility = CYMENEX.IxriVik.RichEditRulerVisibility.Hidden;
			this.edtCustomMark.Options.HorizontalScrollbar.Visibility = CYMENEX.IxriVik.RichEditScrollbarVisibility.Hidden;
			this.edtCustomMark.Options.VerticalRuler.Visibility = CYMENEX.IxriVik.RichEditRulerVisibility.Hidden;
			this.edtCustomMark.Options.VerticalScrollbar.Visibility = CYMENEX.IxriVik.RichEditScrollbarVisibility.Hidden;
			this.edtCustomMark.Views.SimpleView.Padding = new CYMENEX.Portable.PortablePadding(3, 1, 0, 0);
			// 
			// edtNumberingFormat
			// 
			resources.ApplyResources(this.edtNumberingFormat, "edtNumberingFormat");
			this.edtNumberingFormat.Name = "edtNumberingFormat";
			this.edtNumberingFormat.Properties.Buttons.AddRange(new CYMENEX.XtraEditors.Controls.EditorButton[] {
            new CYMENEX.XtraEditors.Controls.EditorButton(((CYMENEX.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("edtNumberingFormat.Properties.Buttons"))))});
			this.edtNumberingFormat.Properties.LanguageService = null;
			this.edtNumberingFormat.StyleController = this.notesFormLayoutControl;
			// 
			// edtNumberingFormatLayoutControlItem
			// 
			this.edtNumberingFormatLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Far;
			this.edtNumberingFormatLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.edtNumberingFormatLayoutControlItem.Control = this.edtNumberingFormat;
			this.edtNumberingFormatLayoutControlItem.Location = new System.Drawing.Point(109, 161);
			this.edtNumberingFormatLayoutControlItem.Name = "edtNumberingFormatLayoutControlItem";
			this.edtNumberingFormatLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.edtNumberingFormatLayoutControlItem.OptionsTableLayoutItem.ColumnSpan = 2;
			this.edtNumberingFormatLayoutControlItem.OptionsTableLayoutItem.RowIndex = 7;
			this.edtNumberingFormatLayoutControlItem.Size = new System.Drawing.Size(180, 24);
			this.edtNumberingFormatLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.edtNumberingFormatLayoutControlItem.TextVisible = false;
			// 
			// edtCustomMarkLayoutControlItem
			// 
			this.edtCustomMarkLayoutControlItem.ContentHorzAlignment = CYMENEX.Utils.HorzAlignment.Near;
			this.edtCustomMarkLayoutControlItem.ContentVertAlignment = CYMENEX.Utils.VertAlignment.Center;
			this.edtCustomMarkLayoutControlItem.Control = this.edtCustomMark;
			this.edtCustomMarkLayoutControlItem.Location = new System.Drawing.Point(109, 185);
			this.edtCustomMarkLayoutControlItem.Name = "edtCustomMarkLayoutControlItem";
			this.edtCustomMarkLayoutControlItem.OptionsTableLayoutItem.ColumnIndex = 1;
			this.edtCustomMarkLayoutControlItem.OptionsTableLayoutItem.RowIndex = 8;
			this.edtCustomMarkLayoutControlItem.Size = new System.Drawing.Size(85, 26);
			this.edtCustomMarkLayoutControlItem.TextSize = new System.Drawing.Size(0, 0);
			this.edtCustomMarkLayoutControlItem.TextVisible = false;
			// 
			// NotesForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.notesFormLayoutControl);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "NotesForm";
			this.ShowInTaskbar = false;
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			((System.ComponentModel.ISupportInitialize)(this.notesFormLayoutControl)).EndInit();
			this.notesFormLayoutControl.ResumeLayout(false);
			this.notesFormLayoutControl.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.cbApplyChangesTo.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbNumberingRestartType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtStartAt.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgNoteType.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbFootnoteLocation.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbEndnoteLocation.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbFootnoteColumnCount.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.propertiesLayoutControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblLocationLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.rgNoteTypeLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbFootnoteLocationLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbEndnoteLocationLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnConvertLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblFootnoteLayoutLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblColumnsLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbFootnoteColumnCountLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblFormatLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblNumberFormatLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblCustomMarkLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnSymbolLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblStartAtLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtStartAtLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblNumberingLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbNumberingRestartTypeLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblApplyChangesLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lblApplyChangesToLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cbApplyChangesToLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.buttonLayoutControlGroup)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnInsertLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnCancelLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.btnApplyLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.object_1bd71e7f_5ec0_4c11_87a0_18844e0cdbe8)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtNumberingFormat.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtNumberingFormatLayoutControlItem)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.edtCustomMarkLayoutControlItem)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
