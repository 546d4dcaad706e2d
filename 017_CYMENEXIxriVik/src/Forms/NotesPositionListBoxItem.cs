/*
 * Wraps a NotePosition as a list item whose text is the localized caption for BelowText,
 * BottomOfPage, EndOfDocument or EndOfSection, found through a static table of string ids.
 */
namespace CYMENEX.IxriVik.Forms {
    using System.Collections.Generic;
    using System.Text;
	#region NotesPositionListBoxItem
	using CYMENEX.IxriVik.Model;
    using CYMENEX.IxriVik.Localization;
	public class NotesPositionListBoxItem {
		readonly NotePosition notePosition;
		public NotesPositionListBoxItem(NotePosition notePosition) {
			this.notePosition = notePosition;
		}
		public NotePosition NotePosition { get { return notePosition; } }
		#region Static Members
		static readonly Dictionary<NotePosition, IxriVikStringId> stringIdTable = CreateStringIdTable();
		#endregion
		#region Properties
		/// <summary>
		/// Values not in the table throw KeyNotFoundException when ToString reads this, so each
		/// NotePosition shown in a list needs a table entry.
		/// </summary>
		IxriVikStringId StringId { get { return stringIdTable[NotePosition]; } }
		#endregion
		static Dictionary<NotePosition, IxriVikStringId> CreateStringIdTable() {
			Dictionary<NotePosition, IxriVikStringId> table = new Dictionary<NotePosition, IxriVikStringId>();
			table.Add(NotePosition.BelowText, IxriVikStringId.Caption_NotePositionBelowText);
			table.Add(NotePosition.BottomOfPage, IxriVikStringId.Caption_NotePositionBottomOfPage);
			table.Add(NotePosition.EndOfDocument, IxriVikStringId.Caption_NotePositionEndOfDocument);
			table.Add(NotePosition.EndOfSection, IxriVikStringId.Caption_NotePositionEndOfSection);
			return table;
		}
		public override string ToString() {
			return IxriVikLocalizer.GetString(StringId);
		}
	}
	#endregion
}
