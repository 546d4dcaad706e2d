/*
 * Applies an outline (grouping) level to a worksheet's rows or columns, and CreateInstance picks
 * the row or column subclass. Validate runs the subclass check first, then raises a before-click
 * event on the document model whose result can stop the command. ExecuteCore calls StartExecute,
 * passes each index from StartIndex to EndIndex through Modify in the direction Step gives, raises
 * the after-click event, then calls FinishExecute. Unhide notifications are off between
 * BeginExecute and EndExecute.
 */
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.Model {
	#region OutlineLevelCommandBase
	public abstract class OutlineLevelCommandBase : SpreadsheetModelCommand {
		#region Constants
		public const int MaxGroupLevel = 8;
		public const int MinGroupLevel = 1;
		#endregion
		/// <summary>
		/// Slots 0 through MaxGroupLevel hold per-level visibility for subclasses, where null means
		/// not yet known.
		/// </summary>
		readonly bool?[] levelVisibility = new bool?[9];
		protected OutlineLevelCommandBase(Worksheet worksheet, int level)
			: base(worksheet) {
			Level = level;
		}
		public static OutlineLevelCommandBase CreateInstance(bool rows, Worksheet worksheet, int targetLevel) {
			return rows ?
				 (OutlineLevelCommandBase)new OutlineLevelRowCommand(worksheet, targetLevel) :
				 (OutlineLevelCommandBase)new OutlineLevelColumnCommand(worksheet, targetLevel);
		}
		#region Properties
		public int Level { get; private set; }
		protected int StartIndex { get; set; }
		protected int EndIndex { get; set; }
		protected int Step { get; set; }
		protected int PreviousLevel { get; set; }
		#endregion
		#region SpreadsheetModelCommand Members
		protected internal override bool Validate() {
			// The before-click event is raised only when ValidateCore passes.
			return ValidateCore() && DocumentModel.RaiseBeforeOutlineButtonClick(Level, IsRowOutline);
		} 
		protected internal override void BeginExecute() {
			base.BeginExecute();
			Worksheet.NeedRowUnhideNotified = false;
			Worksheet.NeedColumnUnhideNotified = false;
		}
		protected internal override void EndExecute() {
			Worksheet.NeedRowUnhideNotified = true;
			Worksheet.NeedColumnUnhideNotified = true;
			base.EndExecute();
		}
		protected internal override void ExecuteCore() {
			StartExecute();
			// With Start 2, End 4 and Step -1 the loop visits 4, 3, 2; any other Step starts at
			// StartIndex.
			int i = Step == -1 ? EndIndex : StartIndex;
			for(; i <= EndIndex && i >= StartIndex; i += Step)
				Modify(i);
			DocumentModel.RaiseAfterOutlineButtonClick(Level, IsRowOutline);
			FinishExecute();
		} 
		#endregion
		#region OutlineLevelCommandBase Members
		protected abstract bool IsRowOutline { get; }
		protected abstract bool ValidateCore();
		protected abstract void StartExecute();
		protected abstract void Modify(int index);
		protected bool IsLevelVisible(int level, bool fallback) {
			Guard.ArgumentNonNegative(level, "level");
			// Searches the given level and then each deeper level, so with level 3 unset and level
			// 5 false the result is false.
			while(level <= MaxGroupLevel) {
				if(levelVisibility[level].HasValue)
					return levelVisibility[level].Value;
				else
					level++;
			}
			return fallback;
		}
		protected void SetLevelVisible(int level, bool visible) {
			levelVisibility[level] = visible;
		}
		protected void ClearLevelVisibility(int start) {
			for(int i = start; i <= MaxGroupLevel; i++)
				levelVisibility[i] = null;
		}
		protected abstract void FinishExecute();
		#endregion
	}
	#endregion
}
