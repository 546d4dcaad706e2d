/*
 * Carries note settings for a notes form and edits them on a copy until the changes are confirmed.
 * NoteSettingsInfo holds the footnote and endnote values as nullables and can clone itself through
 * CopyFrom. NotesFormControllerParameters passes the control and the caller's NoteSettingsInfo to
 * NotesFormController. The controller clones that object and exposes the clone's values as its own
 * properties. ApplyChanges copies the clone back into the caller's object, so until then the
 * source is untouched; InsertNote and ConvertNotes instead run commands on the control at once.
 */
using System;
namespace CYMENEX.IxriVik.Forms {
using CYMENEX.Office;
using CYMENEX.Office.NumberConverters;
using CYMENEX.Utils;
using CYMENEX.Utils.Commands;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Commands;
	#region NoteSettingsInfo
	public class NoteSettingsInfo : ICloneable<NoteSettingsInfo>, ISupportsCopyFrom<NoteSettingsInfo> {
		public NoteSettingsInfo() {
			// Flags value: both current and selected sections are offered by default; CopyFrom
			// overwrites it.
			AvailableApplyType = SectionPropertiesApplyType.CurrentSection | SectionPropertiesApplyType.SelectedSections;
		}
		public SectionPropertiesApplyType AvailableApplyType { get; set; }
		public SectionPropertiesApplyType ApplyType { get; set; }
		public NotePosition? FootnotePosition { get; set; }
		public NotePosition? EndnotePosition { get; set; }
		public NumberingFormat? FootnoteNumberingFormat { get; set; }
		public NumberingFormat? EndnoteNumberingFormat { get; set; }
		public int? FootnoteStartingNumber { get; set; }
		public int? EndnoteStartingNumber { get; set; }
		public NoteNumberingRestartType? FootnoteNumberingRestartType { get; set; }
		public NoteNumberingRestartType? EndnoteNumberingRestartType { get; set; }
		public int? FootnoteColumnCount { get; set; }
		#region ICloneable<NoteSettingsInfo> Members
		/// <summary>
		/// The new instance's default AvailableApplyType is replaced by CopyFrom, so the clone
		/// matches this object in every property.
		/// </summary>
		public NoteSettingsInfo Clone() {
			NoteSettingsInfo result = new NoteSettingsInfo();
			result.CopyFrom(this);
			return result;
		}
		#endregion
		#region ISupportsCopyFrom<NoteSettingsInfo> Members
		/// <summary>
		/// Copies all eleven properties, nulls included, and a null value throws
		/// NullReferenceException. A property added to the class must also be copied here, or Clone
		/// and ApplyChanges will drop it.
		/// </summary>
		public void CopyFrom(NoteSettingsInfo value) {
			this.ApplyType = value.ApplyType;
			this.AvailableApplyType = value.AvailableApplyType;
			this.FootnotePosition = value.FootnotePosition;
			this.EndnotePosition = value.EndnotePosition;
			this.FootnoteNumberingFormat = value.FootnoteNumberingFormat;
			this.EndnoteNumberingFormat = value.EndnoteNumberingFormat;
			this.FootnoteNumberingRestartType = value.FootnoteNumberingRestartType;
			this.EndnoteNumberingRestartType = value.EndnoteNumberingRestartType;
			this.FootnoteStartingNumber = value.FootnoteStartingNumber;
			this.EndnoteStartingNumber = value.EndnoteStartingNumber;
			this.FootnoteColumnCount = value.FootnoteColumnCount;
		}
		#endregion
	}
	#endregion
	#region NotesFormControllerParameters
	public class NotesFormControllerParameters : FormControllerParameters {
		readonly NoteSettingsInfo noteSettingsInfo;
		internal NotesFormControllerParameters(IRichEditControl control, NoteSettingsInfo noteSettingsInfo)
			: base(control) {
			this.noteSettingsInfo = noteSettingsInfo;
		}
		public NoteSettingsInfo NoteSettingsInfo { get { return noteSettingsInfo; } }
	}
	#endregion
	#region NotesFormController
	public class NotesFormController : FormController {
		#region Fields
		readonly IRichEditControl control;
		/// <summary>
		/// The caller's object, shared by reference with the parameters; it is written only by
		/// ApplyChanges.
		/// </summary>
		readonly NoteSettingsInfo sourceNoteSettingsInfo;
		/// <summary>
		/// Private working copy that every settings property below reads and writes.
		/// </summary>
		readonly NoteSettingsInfo noteSettingsInfo;
		readonly NotesFormControllerParameters controllerParameters;
		#endregion
		public NotesFormController(NotesFormControllerParameters controllerParameters) {
			Guard.ArgumentNotNull(controllerParameters, "controllerParameters");
			this.controllerParameters = controllerParameters;
			this.control = controllerParameters.Control;
			this.sourceNoteSettingsInfo = controllerParameters.NoteSettingsInfo;
			// A null NoteSettingsInfo in the parameters makes this Clone call throw
			// NullReferenceException.
			this.noteSettingsInfo = sourceNoteSettingsInfo.Clone();
		}
		public IRichEditControl Control { get { return control; } }
		protected internal NotesFormControllerParameters Parameters { get { return controllerParameters; } }
		public NoteSettingsInfo SourceNoteSettingsInfo { get { return sourceNoteSettingsInfo; } }
		/// <summary>
		/// Read-only here: the form can pick among the offered apply types but not change which
		/// ones are offered.
		/// </summary>
		public SectionPropertiesApplyType AvailableApplyType { get { return this.noteSettingsInfo.AvailableApplyType; } }
		public SectionPropertiesApplyType ApplyType { get { return this.noteSettingsInfo.ApplyType; } set { this.noteSettingsInfo.ApplyType = value; } }
		public NotePosition? FootnotePosition { get { return this.noteSettingsInfo.FootnotePosition; } set { this.noteSettingsInfo.FootnotePosition = value; } }
		public NotePosition? EndnotePosition { get { return this.noteSettingsInfo.EndnotePosition; } set { this.noteSettingsInfo.EndnotePosition = value; } }
		public NumberingFormat? FootnoteNumberingFormat { get { return this.noteSettingsInfo.FootnoteNumberingFormat; } set { this.noteSettingsInfo.FootnoteNumberingFormat = value; } }
		public NumberingFormat? EndnoteNumberingFormat { get { return this.noteSettingsInfo.EndnoteNumberingFormat; } set { this.noteSettingsInfo.EndnoteNumberingFormat = value; } }
		public NoteNumberingRestartType? FootnoteNumberingRestartType { get { return noteSettingsInfo.FootnoteNumberingRestartType; } set { noteSettingsInfo.FootnoteNumberingRestartType = value; } }
		public NoteNumberingRestartType? EndnoteNumberingRestartType { get { return noteSettingsInfo.EndnoteNumberingRestartType; } set { noteSettingsInfo.EndnoteNumberingRestartType = value; } }
		public int? FootnoteStartingNumber { get { return noteSettingsInfo.FootnoteStartingNumber; } set { noteSettingsInfo.FootnoteStartingNumber = value; } }
		public int? EndnoteStartingNumber { get { return noteSettingsInfo.EndnoteStartingNumber; } set { noteSettingsInfo.EndnoteStartingNumber = value; } }
		public int? FootnoteColumnCount { get { return noteSettingsInfo.FootnoteColumnCount; } set { noteSettingsInfo.FootnoteColumnCount = value; } }
		/// <summary>
		/// Overwrites the source object in place with the working values, including
		/// AvailableApplyType, so the caller sees them through its own reference.
		/// </summary>
		public override void ApplyChanges() {
			SourceNoteSettingsInfo.CopyFrom(noteSettingsInfo);
		}
		public void InsertNote(bool isFootnote, string customMark) {
			InsertNoteCommandBase command;
			if (isFootnote)
				command = new InsertFootnoteCommand(Control);
			else
				command = new InsertEndnoteCommand(Control);
			// A null or empty mark leaves the command's CustomMark at its default.
			if (!string.IsNullOrEmpty(customMark))
				command.CustomMark = customMark;
			command.Execute();
			command = null;
		}
		/// <summary>
		/// Runs on the control immediately, independent of the settings held by this controller and
		/// of ApplyChanges.
		/// </summary>
		public void ConvertNotes(NotesConvertType type) {
			ConvertNotesCoreCommand command = new ConvertNotesCoreCommand(Control);
			command.NotesConvertType = type;
			command.Execute();
			command = null;
		}
	}
	#endregion
}
