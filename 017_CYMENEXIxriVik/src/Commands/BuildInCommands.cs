/*
 * Menu commands for a rich-edit control that switch document hyphenation on or off, open the
 * hyphenation, note-settings, document-properties and show-notes dialogs, and insert hyphen
 * characters. Most commands first check that they run on the UI thread. They enable themselves
 * only when the content is editable, and they read or write DocumentModel.DocumentSettings. The
 * dialog commands give a Control.Show... method the current values plus a callback. That callback
 * either writes the chosen values back to the settings (hyphenation) or re-enters the base
 * ForceExecute with the updated state (notes). OpenShowNotesFormCommand decides whether the user
 * must pick a note area, then hands off to a single ShowNotesCommand it builds in its constructor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Localization;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Commands {
	public class ChangeHyphenationOptionsCommand : RichEditMenuItemSimpleCommand {
		public ChangeHyphenationOptionsCommand(IRichEditControl control) : base(control) { }
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ChangeHyphenationOptions; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ChangeHyphenationOptions; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ChangeHyphenationOptionsDescription; } }
		[Description("")]
		public override string ImageName { get { return "Hyphenation"; } }
		#endregion
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			CheckExecutedAtUIThread();
			// The command is enabled only when the document model holds at least one hyphenation
			// dictionary and the content is editable. With zero dictionaries it stays disabled
			// even in an editable document.
			state.Enabled = DocumentModel.HyphenationDictionaries.Count > 0 && CheckIsContentEditable();
		}
		protected internal override void ExecuteCore() {
		}
	}

	public class SetHyphenateDocumentNoneCommand : RichEditMenuItemSimpleCommand {
		public SetHyphenateDocumentNoneCommand(IRichEditControl control) : base(control) { }
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetHyphenateDocumentNone; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetHyphenateDocumentNone; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetHyphenateDocumentNoneDescription; } }
		#endregion
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			CheckExecutedAtUIThread();
			state.Enabled = CheckIsContentEditable();
			// This command and the Automatic command below read the same HyphenateDocument flag,
			// inverted here. So exactly one of the two menu items shows as checked at any time.
			state.Checked = !DocumentModel.DocumentSettings.HyphenateDocument;
		}
		protected internal override void ExecuteCore() {
			CheckExecutedAtUIThread();
			// Only HyphenateDocument is cleared here. HyphenateCaps keeps whatever value it had.
			DocumentModel.DocumentSettings.HyphenateDocument = false;
		}
	}

	public class SetHyphenateDocumentAutomaticCommand : RichEditMenuItemSimpleCommand {
		public SetHyphenateDocumentAutomaticCommand(IRichEditControl control) : base(control) { }
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.SetHyphenateDocumentAutomatic; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_SetHyphenateDocumentAutomatic; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_SetHyphenateDocumentAutomaticDescription; } }
		#endregion
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			CheckExecutedAtUIThread();
			state.Enabled = CheckIsContentEditable();
			state.Checked = DocumentModel.DocumentSettings.HyphenateDocument;
		}
		protected internal override void ExecuteCore() {
			CheckExecutedAtUIThread();
			DocumentModel.DocumentSettings.HyphenateDocument = true;
		}
	}

	public class ShowHyphenationFormCommand : RichEditMenuItemSimpleCommand {
		public ShowHyphenationFormCommand(IRichEditControl control) : base(control) { }
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ShowHyphenationForm; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ShowHyphenationForm; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ShowHyphenationFormDescription; } }
		[Description("")]
		public override string ImageName { get { return "Hyphenation"; } }
		#endregion
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			CheckExecutedAtUIThread();
			state.Enabled = CheckIsContentEditable();
		}
		protected internal override void ExecuteCore() {
			CheckExecutedAtUIThread();
			// The dialog is seeded with the current values of both flags, so it opens showing the
			// live settings.
			Forms.HyphenationInfo hyphenationInfo = new Forms.HyphenationInfo(DocumentModel.DocumentSettings.HyphenateDocument, DocumentModel.DocumentSettings.HyphenateCaps);
			// The result is not read back here. Settings change only if and when the control
			// invokes the callback.
			Control.ShowHyphenationForm(hyphenationInfo, new HyphenationOptionsCallback(HyphenationOptionsCallback));
		}
		/// <summary>
		/// Both flags are copied back from the dialog, so both are overwritten even if the user
		/// changed only one of them.
		/// </summary>
		internal void HyphenationOptionsCallback(Forms.HyphenationInfo hyphenationInfo) {
			Model.DocumentSettings ds = DocumentModel.DocumentSettings;
			ds.HyphenateCaps = hyphenationInfo.HyphenateCaps;
			ds.HyphenateDocument = hyphenationInfo.HyphenateDocument;
		}
	}

	/// <summary>
	/// The transacted base runs the core command returned below. Each call builds a new core
	/// command bound to the same control.
	/// </summary>
	public class InsertHyphenCommand : TransactedInsertObjectCommand {
		public InsertHyphenCommand(IRichEditControl control) : base(control) { }
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertHyphen; } }
		#endregion
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new Internal.InsertHyphenCoreCommand(Control);
		}
	}

	public class InsertNonBreakingHyphenCommand : TransactedInsertObjectCommand {
		public InsertNonBreakingHyphenCommand(IRichEditControl control) : base(control) { }
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.InsertNonBreakingHyphen; } }
		#endregion
		protected internal override RichEditCommand CreateInsertObjectCommand() {
			return new Internal.InsertNonBreakingHyphenCoreCommand(Control);
		}
	}

	/// <summary>
	/// Shows the note-settings dialog and applies the result to section properties.
	/// UpdateUIStateCore fills the value-based state from the current sections, ForceExecute shows
	/// the form, and the callback stores the result and runs the base execution, which reaches
	/// CreateModifier and ModifyDocumentModelCore.
	/// </summary>
	public class ShowNotesFormCommand : ChangeSectionFormattingCommandBase<Forms.NoteSettingsInfo> {
		public ShowNotesFormCommand(IRichEditControl control) : base(control) { }
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ShowNotesForm; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ShowNotesForm; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ShowNotesFormDescription; } }
		public override bool ShowsModalDialog { get { return true; } }
		#endregion
		/// <summary>
		/// Shows the form instead of changing the model directly; the model change happens later in
		/// ShowNotesFormCallback. The state must be the value-based state made by
		/// CreateDefaultCommandUIState, since its Value is read without a null check.
		/// </summary>
		public override void ForceExecute(CYMENEX.Utils.Commands.ICommandUIState state) {
			CheckExecutedAtUIThread();
			NotifyBeginCommandExecution(state);
			try {
				CYMENEX.Utils.Commands.IValueBasedCommandUIState<Forms.NoteSettingsInfo> valueBasedStore = state as CYMENEX.Utils.Commands.IValueBasedCommandUIState<Forms.NoteSettingsInfo>;
				ShowNotesForm(valueBasedStore.Value, new ShowNotesFormCallback(ShowNotesFormCallback), state);
			} finally {
				// The end notification sits in finally, so it pairs with the begin notification
				// even if showing the form throws.
				NotifyEndCommandExecution(state);
			}
		}
		/// <summary>
		/// The default state starts with no value. UpdateUIStateCore fills it before the form is
		/// shown.
		/// </summary>
		public override CYMENEX.Utils.Commands.ICommandUIState CreateDefaultCommandUIState() {
			CYMENEX.Utils.Commands.DefaultValueBasedCommandUIState<Forms.NoteSettingsInfo> result = new CYMENEX.Utils.Commands.DefaultValueBasedCommandUIState<Forms.NoteSettingsInfo>();
			return result;
		}
		/// <summary>
		/// callbackData is the same state object passed by ForceExecute. Storing the dialog result
		/// in it lets CreateModifier and ModifyDocumentModelCore read the chosen settings during
		/// base.ForceExecute.
		/// </summary>
		protected internal void ShowNotesFormCallback(Forms.NoteSettingsInfo properties, object callbackData) {
			CYMENEX.Utils.Commands.IValueBasedCommandUIState<Forms.NoteSettingsInfo> state = callbackData as CYMENEX.Utils.Commands.IValueBasedCommandUIState<Forms.NoteSettingsInfo>;
			state.Value = properties;
			base.ForceExecute(state);
		}
		internal void ShowNotesForm(Forms.NoteSettingsInfo properties, ShowNotesFormCallback callback, object callbackData) {
			Control.ShowNotesForm(properties, callback, callbackData);
		}
		/// <summary>
		/// GetCurrentPropertyValue casts the result of this method to
		/// MergedSectionPropertyModifier, so the modifier returned here has to be one.
		/// </summary>
		protected internal override SectionPropertyModifier<Forms.NoteSettingsInfo> CreateModifier(CYMENEX.Utils.Commands.ICommandUIState state) {
			CYMENEX.Utils.Commands.IValueBasedCommandUIState<Forms.NoteSettingsInfo> valueBasedStore = state as CYMENEX.Utils.Commands.IValueBasedCommandUIState<Forms.NoteSettingsInfo>;
			return new SectionNoteSettingsInfoModifier(valueBasedStore.Value);
		}
		protected internal override void ModifyDocumentModelCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			CYMENEX.Utils.Commands.IValueBasedCommandUIState<Forms.NoteSettingsInfo> valueBasedStore = state as CYMENEX.Utils.Commands.IValueBasedCommandUIState<Forms.NoteSettingsInfo>;
			// WholeDocument covers the range from the start of paragraph 0 to the end of the last
			// paragraph of the active piece table, and applies the changes with RunIndex.DontCare.
			// Every other apply type goes to the base implementation.
			if (valueBasedStore.Value.ApplyType == Forms.SectionPropertiesApplyType.WholeDocument) {
				PieceTable pieceTable = ActivePieceTable;
				DocumentModelPosition startPosition = DocumentModelPosition.FromParagraphStart(pieceTable, ParagraphIndex.Zero);
				DocumentModelPosition endPosition = DocumentModelPosition.FromParagraphEnd(pieceTable, new ParagraphIndex(pieceTable.Paragraphs.Count - 1), true);
				DocumentModelChangeActions changeActions = ChangeProperty(startPosition, endPosition, state);
				pieceTable.ApplyChangesCore(changeActions, RunIndex.DontCare, RunIndex.DontCare);
			}
			else
				base.ModifyDocumentModelCore(state);
		}
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			CheckExecutedAtUIThread();
			base.UpdateUIStateCore(state);
			// The command is disabled inside comments, text boxes, headers and footers, and the
			// reviewing pane, even when the base enabled it.
			if (state.Enabled && (ActivePieceTable.IsComment || ActivePieceTable.IsTextBox || DocumentModel.IsReviewingPane || ActivePieceTable.IsHeaderFooter))
				state.Enabled = false;
			// The merged section value is computed only for a command that is still enabled and
			// whose state can hold a value.
			if (!state.Enabled)
				return;
			CYMENEX.Utils.Commands.IValueBasedCommandUIState<Forms.NoteSettingsInfo> valueBasedStore = state as CYMENEX.Utils.Commands.IValueBasedCommandUIState<Forms.NoteSettingsInfo>;
			if (valueBasedStore == null)
				return;
			valueBasedStore.Value = GetCurrentPropertyValue();
		}
		/// <summary>
		/// Two paths lead here. Inside a note, settings come from the section that holds the note's
		/// reference run in the main piece table, and the apply type is locked to CurrentSection.
		/// Otherwise every selection item contributes its sections, and the apply types follow from
		/// the first and last section touched.
		/// </summary>
		Forms.NoteSettingsInfo GetCurrentPropertyValue() {
			MergedSectionPropertyModifier<Forms.NoteSettingsInfo> mergeModifier = (MergedSectionPropertyModifier<Forms.NoteSettingsInfo>) CreateModifier(CreateDefaultCommandUIState());
			Forms.NoteSettingsInfo result = null;
			if (ActivePieceTable.IsNote) {
				Note note = ActivePieceTable.ContentType as Note;
				TextRunBase referenceRun = note.GetReferencedRun();
				System.Diagnostics.Debug.Assert(referenceRun != null);
				DocumentLogPosition runLogPosition = DocumentModel.MainPieceTable.GetRunLogPosition(referenceRun);
				// A length of 1 at the reference run's position reads exactly the section
				// containing that run.
				result = DocumentModel.ObtainMergedSectionsPropertyValue(runLogPosition, 1, mergeModifier);
				result.ApplyType = Forms.SectionPropertiesApplyType.CurrentSection;
				result.AvailableApplyType = Forms.SectionPropertiesApplyType.CurrentSection;
				return result;
			} else {
				List<SelectionItem> selectionItems = DocumentModel.Selection.Items;
				int itemCount = selectionItems.Count;
				System.Diagnostics.Debug.Assert((itemCount > 0));
				SectionIndex firstSectionIndex = SectionIndex.MinValue;
				SectionIndex lastSectionIndex = SectionIndex.MinValue;
				for (int i = 0; i < itemCount; i++) {
					SelectionItem item = selectionItems[i];
					DocumentModelPosition itemStart = CalculateStartPosition(item, false);
					DocumentModelPosition itemEnd = CalculateEndPosition(item, false);
					// Math.Max(1, ...) lets a collapsed selection still query the section it sits
					// in. For example, a caret at log position 40 gives start equal to end, so the
					// query uses length 1 at position 40.
					Forms.NoteSettingsInfo itemProperties = DocumentModel.ObtainMergedSectionsPropertyValue(itemStart.LogPosition, Math.Max(1, itemEnd.LogPosition - itemStart.LogPosition), mergeModifier);
					// The first item's properties become the result, and each later item is merged
					// into it. This lets the dialog reflect settings that differ across items.
					if (result != null)
						mergeModifier.Merge(result, itemProperties);
					else
						result = itemProperties;
					// The first index is the minimum section over item starts and the last is the
					// maximum over item ends. For example, items spanning sections 2 to 3 and 0 to
					// 1 give first 0 and last 3. lastSectionIndex starts at MinValue, so the first
					// Max always takes a real index.
					firstSectionIndex = (i == 0) ? DocumentModel.FindSectionIndex(itemStart.LogPosition) : Algorithms.Min<SectionIndex>(DocumentModel.FindSectionIndex(itemStart.LogPosition), firstSectionIndex);
					lastSectionIndex = Algorithms.Max<SectionIndex>(DocumentModel.FindSectionIndex(itemEnd.LogPosition), lastSectionIndex);
				}
				// Both apply types derive from the section span collected above.
				result.ApplyType = CalculateApplyType(firstSectionIndex, lastSectionIndex);
				result.AvailableApplyType = CalculateAvailableApplyType(firstSectionIndex, lastSectionIndex);
				return result;
			}
		}
	}

	/// <summary>
	/// Works like ShowNotesFormCommand but is only meant for use while editing inside a note.
	/// </summary>
	public class NoteOptionsCommand : ShowNotesFormCommand {
		public NoteOptionsCommand(IRichEditControl control) : base(control) { }
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.NoteOptions; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_NoteOptions; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ShowNotesFormDescription; } }
		public override bool ShowsModalDialog { get { return true; } }
		#endregion
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			base.UpdateUIStateCore(state);
			// Outside a note the item is hidden, not merely disabled. The Enabled value set by the
			// base is left as it is.
			if (!ActivePieceTable.IsNote)
				state.Visible = false;
		}
	}

	#region ShowDocumentPropertiesFormCommand
	public class ShowDocumentPropertiesFormCommand : RichEditMenuItemSimpleCommand {
		public ShowDocumentPropertiesFormCommand(IRichEditControl control)
			: base(control) {
		}
		#region Properties
		[Description("Gets the ID of the ShowDocumentPropertiesFormCommand.")]
		public override RichEditCommandId Id { get { return RichEditCommandId.ShowDocumentPropertiesForm; } }
		[Description("Gets a string resource identifier of a menu caption corresponding to ShowDocumentPropertiesFormCommand.")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ShowDocumentProperties; } }
		[Description("Gets a string resource identifier of a command description.")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ShowDocumentPropertiesDescription; } }
		[Description("Gets the name of the resource image corresponding to ShowDocumentPropertiesFormCommand.")]
		public override string ImageName { get { return "DocumentProperties"; } }
		[Description("Gets whether the focus should be set to the command owner after a command is executed.")]
		public override bool ShowsModalDialog { get { return true; } }
		#endregion
		protected internal override void ExecuteCore() {
			// Opens the properties form with no values or callback passed in.
			Control.ShowDocumentPropertiesForm();
		}
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			state.Enabled = CheckIsContentEditable();
			// Enabled follows editability first, and then the read-only restriction may adjust the
			// state further.
			ApplyCommandRestrictionOnReadOnlyControl(state);
		}
	}
	#endregion

	#region OpenShowNotesFormCommand
	public class OpenShowNotesFormCommand : RichEditCommand {
		/// <summary>
		/// One ShowNotesCommand is built per instance and reused. Its ShowFootnoteArea is set
		/// before every Execute.
		/// </summary>
		readonly ShowNotesCommand showNotesCommand;
		public OpenShowNotesFormCommand(IRichEditControl control)
			: base(control) {
			this.showNotesCommand = CreateShowNotesCommand();
		}
		#region Properties
		[Description("")]
		public override RichEditCommandId Id { get { return RichEditCommandId.OpenShowNotesForm; } }
		[Description("")]
		public override IxriVikStringId MenuCaptionStringId { get { return IxriVikStringId.MenuCmd_ShowNotes; } }
		[Description("")]
		public override IxriVikStringId DescriptionStringId { get { return IxriVikStringId.MenuCmd_ShowNotesDescription; } }
		[Description("")]
		public override string ImageName { get { return "ShowNotes"; } }
		public override bool ShowsModalDialog { get { return true; } }
		#endregion
		protected internal ShowNotesCommand CreateShowNotesCommand() {
			return new ShowNotesCommand(Control);
		}
		public override CYMENEX.Utils.Commands.ICommandUIState CreateDefaultCommandUIState() {
			return new CYMENEX.Utils.Commands.DefaultValueBasedCommandUIState<ShowNotesParameters>();
		}
		public override void ForceExecute(CYMENEX.Utils.Commands.ICommandUIState state) {
			CheckExecutedAtUIThread();
			NotifyBeginCommandExecution(state);
			try {
				// The user is asked to choose only when both footnotes and endnotes exist and the
				// caret is not inside a note. Otherwise the area is fixed: inside a note it
				// follows whether the note is a footnote. Outside a note it is the footnote area
				// if any footnotes exist. For example, 0 footnotes and 3 endnotes with the caret
				// in main text gives false, which means the endnote area.
				if (DocumentModel.Footnotes.Count > 0 && DocumentModel.Endnotes.Count > 0 && !ActivePieceTable.IsNote) {
					CYMENEX.Utils.Commands.IValueBasedCommandUIState<ShowNotesParameters> valueBasedStore =
						state as CYMENEX.Utils.Commands.IValueBasedCommandUIState<ShowNotesParameters>;
					// The dialog opens with the footnote area preselected.
					valueBasedStore.Value = new ShowNotesParameters(true);
					ShowNotesForm(valueBasedStore.Value, new OpenShowNotesFormCallback(OpenShowNotesFormCallback), state);
				} else {
					bool showFootnotesArea = ActivePieceTable.IsNote ? ActivePieceTable.IsFootNote : DocumentModel.Footnotes.Count > 0;
					CallShowNotesCommand(showFootnotesArea);
				}
			} finally {
				NotifyEndCommandExecution(state);
			}
		}
		internal void ShowNotesForm(ShowNotesParameters parameters, OpenShowNotesFormCallback callback, object callbackData) {
			Control.OpenShowNotesForm(parameters, callback, callbackData);
		}
		protected internal void OpenShowNotesFormCallback(ShowNotesParameters parameters, object callbackData) {
			// BeginUpdate and EndUpdate bracket the area switch, and finally guarantees that
			// EndUpdate runs even if the command throws.
			Control.BeginUpdate();
			try {
				CallShowNotesCommand(parameters.ShowFootnotesArea);
			} finally {
				Control.EndUpdate();
			}
		}
		void CallShowNotesCommand(bool showFootnotesArea) {
			showNotesCommand.ShowFootnoteArea = showFootnotesArea;
			showNotesCommand.Execute();
		}
		protected override void UpdateUIStateCore(CYMENEX.Utils.Commands.ICommandUIState state) {
			// The command is enabled only in PrintLayout view, outside comments, text boxes and
			// the reviewing pane, and only when at least one footnote or endnote exists.
			if (ActivePieceTable.IsComment || ActivePieceTable.IsTextBox || DocumentModel.IsReviewingPane || ActiveViewType != RichEditViewType.PrintLayout)
				state.Enabled = false;
			else
				state.Enabled = DocumentModel.Footnotes.Count != 0 || DocumentModel.Endnotes.Count != 0;
		}
	}
	#endregion
	/// <summary>
	/// A mutable holder that carries the footnote-versus-endnote area choice from the notes form to
	/// its callback.
	/// </summary>
	public class ShowNotesParameters {
		bool showFootnotesArea;
		public ShowNotesParameters(bool showFootnotesArea) {
			this.showFootnotesArea = showFootnotesArea;
		}
		public bool ShowFootnotesArea {
			get { return showFootnotesArea; }
			set { showFootnotesArea = value; }
		}
	}
}
