/*
 * Exposes a section's footnote and endnote settings through the API option interfaces by reading
 * and writing the model settings objects directly, with nothing cached. The shared numbering
 * members live in NativeNoteOptions. Footnotes add column count and position, and endnotes add
 * Suppress, which is stored on the section's general settings rather than its note settings.
 */
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeNoteOptions
	public abstract class NativeNoteOptions {
		readonly SectionNoteSettings noteSettings;
		protected NativeNoteOptions(SectionNoteSettings noteSettings) {
			// A null settings object fails here, at construction, rather than on the first
			// property access.
			Guard.ArgumentNotNull(noteSettings, "noteSettings");
			this.noteSettings = noteSettings;
		}
		protected SectionNoteSettings NoteSettings { get { return noteSettings; }}
		#region NoteOptions Members
		public NumberingFormat NumberingFormat { get { return noteSettings.NumberingFormat; } set { noteSettings.NumberingFormat = value; } }
		/// <summary>
		/// The casts map by underlying numeric value, so the API and model restart enums must match
		/// value for value.
		/// </summary>
		public NoteRestartType RestartType { get { return (NoteRestartType)noteSettings.NumberingRestartType; } set { noteSettings.NumberingRestartType = (CYMENEX.IxriVik.Model.NoteNumberingRestartType)value; } }
		public int StartNumber { get { return noteSettings.StartingNumber; } set { noteSettings.StartingNumber = value; } }
		#endregion
	}
	#endregion
	#region NativeFootnoteOptions
	public class NativeFootnoteOptions : NativeNoteOptions, FootnoteOptions {
		public NativeFootnoteOptions(SectionNoteSettings noteSettings) : base(noteSettings) {
		}
		#region FootnoteOptions Members
		public int ColumnCount { get { return NoteSettings.ColumnCount; } set { NoteSettings.ColumnCount = value; } }
		/// <summary>
		/// Position is likewise a numeric cast between FootnotePosition and the model's
		/// NotePosition.
		/// </summary>
		public FootnotePosition Position { get { return (FootnotePosition)NoteSettings.Position; } set { NoteSettings.Position = (NotePosition)value; } }
		#endregion
	}
	#endregion
	#region NativeEndnoteOptions
	public class NativeEndnoteOptions : NativeNoteOptions, EndnoteOptions {
		readonly SectionGeneralSettings sectionSettings;
		public NativeEndnoteOptions(SectionNoteSettings noteSettings, SectionGeneralSettings sectionSettings) : base(noteSettings) {
			this.sectionSettings = sectionSettings;
		}
		#region EndnoteOptions Members
		public bool Suppress { get { return sectionSettings.SuppressEndnotes; } set { sectionSettings.SuppressEndnotes = value; } }
		#endregion
	}
	#endregion
} // namespace CYMENEX.IxriVik.API.Native.Implementation
