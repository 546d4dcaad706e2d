/*
 * Wraps a NoteNumberingRestartType value as a list item whose text is a localized caption. The
 * static table maps each of Continuous, NewPage and NewSection to a string id. ToString passes
 * that id to IxriVikLocalizer on every call.
 */
namespace CYMENEX.IxriVik.Forms {
    using System.Collections.Generic;
    using System.Text;
	#region NotesNumberingRestartTypeListBoxItem
	using CYMENEX.IxriVik.Model;
    using CYMENEX.IxriVik.Localization;
	public class NotesNumberingRestartTypeListBoxItem {
		readonly NoteNumberingRestartType noteNumberingRestartType;
		public NotesNumberingRestartTypeListBoxItem(NoteNumberingRestartType noteNumberingRestartType) {
			this.noteNumberingRestartType = noteNumberingRestartType;
		}
		public NoteNumberingRestartType NoteNumberingRestartType { get { return noteNumberingRestartType; } }
		#region Static Members
		/// <summary>
		/// Built once per type; a repeated key in CreateStringIdTable would throw and make type
		/// initialization fail.
		/// </summary>
		static readonly Dictionary<NoteNumberingRestartType, IxriVikStringId> stringIdTable = CreateStringIdTable();
		#endregion
		#region Properties
		/// <summary>
		/// An enum value outside the table throws KeyNotFoundException when ToString reads this.
		/// </summary>
		IxriVikStringId StringId { get { return stringIdTable[NoteNumberingRestartType]; } }
		#endregion
		static Dictionary<NoteNumberingRestartType, IxriVikStringId> CreateStringIdTable() {
			Dictionary<NoteNumberingRestartType, IxriVikStringId> table = new Dictionary<NoteNumberingRestartType, IxriVikStringId>();
			table.Add(NoteNumberingRestartType.Continuous, IxriVikStringId.Caption_NoteNumberingRestartTypeContinuous);
			table.Add(NoteNumberingRestartType.NewPage, IxriVikStringId.Caption_NoteNumberingRestartTypeNewPage);
			table.Add(NoteNumberingRestartType.NewSection, IxriVikStringId.Caption_NoteNumberingRestartTypeNewSection);
			return table;
		}
		public override string ToString() {
			return IxriVikLocalizer.GetString(StringId);
		}
	}
	#endregion
}
