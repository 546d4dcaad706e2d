/*
 * Wraps a footnote column count as a list item whose text is a localized caption looked up through
 * a static table of string ids. Counts 0 to 4 are valid: 0 selects the caption that matches the
 * section layout, and 1 to 4 stand for that many columns.
 */
namespace CYMENEX.IxriVik.Forms {
    using System.Collections.Generic;
    using System.Text;
	#region NotesFootnoteColumnCountListBoxItem
	using CYMENEX.IxriVik.Localization;
    public class NotesFootnoteColumnCountListBoxItem {
		readonly int footnoteColumnCount;
		public NotesFootnoteColumnCountListBoxItem(int footnoteColumnCount) {
			this.footnoteColumnCount = footnoteColumnCount;
		}
		public int FootnoteColumnCount { get { return footnoteColumnCount; } }
		#region Static Members
		static readonly Dictionary<int, IxriVikStringId> stringIdTable = CreateStringIdTable();
		#endregion
		#region Properties
		/// <summary>
		/// Any other count, such as 5, throws KeyNotFoundException when ToString reads this.
		/// </summary>
		IxriVikStringId StringId { get { return stringIdTable[FootnoteColumnCount]; } }
		#endregion
		static Dictionary<int, IxriVikStringId> CreateStringIdTable() {
			Dictionary<int, IxriVikStringId> table = new Dictionary<int, IxriVikStringId>();
			table.Add(0, IxriVikStringId.Caption_NoteFootNoteColumnCountMatchSectionLayout);
			table.Add(1, IxriVikStringId.Caption_NoteFootNoteColumnCountOneColumn);
			table.Add(2, IxriVikStringId.Caption_NoteFootNoteColumnCountTwoColumn);
			table.Add(3, IxriVikStringId.Caption_NoteFootNoteColumnCountThreeColumn);
			table.Add(4, IxriVikStringId.Caption_NoteFootNoteColumnCountFourColumn);			
			return table;
		}
		public override string ToString() {
			return IxriVikLocalizer.GetString(StringId);
		}
	}
	#endregion
}
