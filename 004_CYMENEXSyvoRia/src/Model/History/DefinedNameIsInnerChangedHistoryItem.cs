/*
 * Undo step for setting a defined name's inner flag. Only the new value is passed in, and the old
 * value is taken to be its negation, so the item should only be created when the flag actually
 * toggles. Undo and redo apply the stored value through SetIsInnerCore.
 */
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.History;
using CYMENEX.Office.Model;
using CYMENEX.Office.Drawing.History;
using CYMENEX.Office.Model.Internal;
using CYMENEX.Office.History.Utils;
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

namespace CYMENEX.SyvoRia.Model.History {
	public class DefinedNameIsInnerChangedHistoryItem : SpreadsheetBooleanHistoryItem {
		DefinedNameBase definedName;
		/// <summary>
		/// For newValue true the base stores OldValue false and NewValue true, so undo sets false
		/// and redo sets true; the base gets its workbook through DataContext.Workbook.
		/// </summary>
		public DefinedNameIsInnerChangedHistoryItem(DefinedNameBase definedName, bool newValue)
			: base(definedName.Workbook.DataContext.Workbook, !newValue, newValue) {
			this.definedName = definedName;
		}
		protected override void UndoCore() {
			definedName.SetIsInnerCore(OldValue);
		}
		protected override void RedoCore() {
			definedName.SetIsInnerCore(NewValue);
		}
		public override object GetTargetObject() {
			return definedName;
		}
	}
}
