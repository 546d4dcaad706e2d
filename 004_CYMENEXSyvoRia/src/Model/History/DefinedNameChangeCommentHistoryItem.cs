/*
 * Undo step for changing the comment text of a defined name. It keeps the name together with the
 * comment before and after the change. Undo writes the old text back and redo the new text, both
 * through SetCommentCore. Write serializes both strings after the base item's data.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.Office.Commands;
using CYMENEX.Office.Drawing.History;
using CYMENEX.Office.History.Modification;
using CYMENEX.Office.Drawing.ModificationCache;
using CYMENEX.Office.Drawing.Layout;
using CYMENEX.SyvoRia.Model.History;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.DocumentFormats.Syntax.Core;
using CYMENEX.SyvoRia.DocumentFormats.Xlsb;
using CYMENEX.SyvoRia.Model;
using CYMENEX.SyvoRia.Model.Comments;
using CYMENEX.SyvoRia.Model.Connections;
using CYMENEX.SyvoRia.Model.CustomXmlProperties;
using CYMENEX.SyvoRia.Model.ExternalReferences;
using CYMENEX.SyvoRia.Model.Feature;
using CYMENEX.SyvoRia.Model.MetaData;
using CYMENEX.SyvoRia.Model.QueryTables;
using CYMENEX.SyvoRia.Model.Security;
using CYMENEX.SyvoRia.Model.Threads;
using CYMENEX.SyvoRia.Model.Pivot;  
using CYMENEX.SyvoRia.Model.Formulas;
using CYMENEX.SyvoRia.Model.Tables;
using CYMENEX.SyvoRia.DocumentFormats.Sdm;

namespace CYMENEX.SyvoRia.Model.History {
	using Office.History;
	public class DefinedNameChangeCommentHistoryItem : HistoryItem {
		DefinedName definedName;
		string oldValue;
		string newValue;
		/// <summary>
		/// The oldComment and newComment arguments are stored as oldValue and newValue; the base
		/// item is tied to the name's Workbook.
		/// </summary>
		public DefinedNameChangeCommentHistoryItem(DefinedName definedName, string oldComment, string newComment)
			: base(definedName.Workbook) {
			this.oldValue = oldComment;
			this.newValue = newComment;
			this.definedName = definedName;
		}
		protected override void UndoCore() {
			definedName.SetCommentCore(oldValue);
		}
		protected override void RedoCore() {
			definedName.SetCommentCore(newValue);
		}
		public override object GetTargetObject() {
			return definedName;
		}
		/// <summary>
		/// Field order for any reader: base data first, then the old comment, then the new one.
		/// </summary>
		public override void Write(IHistoryWriter writer) {
			base.Write(writer);
			writer.Write(oldValue);
			writer.Write(newValue);
		}
	}
}
