/*
 * Holds a worksheet's sparkline groups in an undoable collection and keeps them in step with edits
 * to the sheet. It forwards range insertions and removals to each group and shifts the formula
 * references in groups and sparklines. It also finds the sparklines that meet a range or a cell
 * for copying, and clears ranges. Loops that may remove groups run from the last index down, so a
 * removal never shifts an entry that has not been visited yet.
 */
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.Utils;
using System.Collections.Generic;
namespace CYMENEX.SyvoRia.Model {
	public class SparklineGroupCollection : CYMENEX.Office.UndoableCollection<SparklineGroup>, ISupportsResetState {
		public SparklineGroupCollection(Worksheet sheet) : base(sheet)
		{
		}
		public void OnRangeRemoving(RemoveRangeNotificationContext context) {
			RemoveCellMode removeMode = context.Mode;
			// In Default mode no group is notified or removed.
			if(removeMode == RemoveCellMode.Default)
				return;
			for(int i = Count - 1; i >= 0; i--) {
				SparklineGroup item = InnerList[i];
				// A group is dropped when its own handler returns true.
				if(item.OnRangeRemoving(context.Mode, context.Range))
					Remove(item);
			}
		}
		public void OnRangeInserting(InsertRangeNotificationContext context) {
			for(int i = Count - 1; i >= 0; i--)
				InnerList[i].OnRangeInserting(context.Mode, context.Range);
		}
		/// <summary>
		/// Group expressions and each sparkline's expression are replaced only when the visitor
		/// reports a change.
		/// </summary>
		public void ShiftReferences(ReplaceThingsPRNVisitor walker) {
			foreach(SparklineGroup item in this) {
				ParsedExpression expression = GetShiftedExpression(walker, item.Expression);
				if(expression != null)
					item.Expression = expression;
				foreach(ModelSparkline sparkline in item.Sparklines) {
					expression = GetShiftedExpression(walker, sparkline.Expression);
					if(expression != null)
						sparkline.Expression = expression;
				}
			}
		}
		/// <summary>
		/// Returns null when the formula is unchanged, so callers keep the existing expression.
		/// </summary>
		ParsedExpression GetShiftedExpression(ReplaceThingsPRNVisitor walker, ParsedExpression expression) {
			ReplaceThingsVisitorResult result = walker.Process(expression);
			if(result.FormulaChanged)
				return result.Expression;
			else
				return null;
		}
		/// <summary>
		/// Yields one entry per group that has at least one sparkline in the range; groups with no
		/// match are left out.
		/// </summary>
		public List<SparklinesForCopyInfo> GetIntersectedSparklines(CellRangeBase range) {
			List<SparklinesForCopyInfo> result = new List<SparklinesForCopyInfo>();
			foreach(SparklineGroup group in this) {
				List<ModelSparkline> intersected = group.Sparklines.FindAll(range);
				if(intersected.Count > 0)
					result.Add(new SparklinesForCopyInfo(group, intersected));
			}
			return result;
		}
		public SparklineGroup TryGetSparklineGroup(CellPosition position) {
			List<SparklinesForCopyInfo> sparkline = GetIntersectedSparkline(position);
			// Returns the first group in collection order with a sparkline at the position, or
			// null.
			return sparkline.Count > 0 ? sparkline[0].Parent : null;
		}
		public List<SparklinesForCopyInfo> GetIntersectedSparkline(CellPosition position) {
			List<SparklinesForCopyInfo> result = new List<SparklinesForCopyInfo>();
			foreach(SparklineGroup group in this) {
				ModelSparkline intersected = group.Sparklines.Find(position);
				if(intersected != null) {
					result.Add(new SparklinesForCopyInfo(group, new List<ModelSparkline>() { intersected }));
					// Stopping at the first match means the list holds at most one entry.
					break;
				}
			}
			return result;
		}
		public void ClearRange(CellRange range) {
			// Passing Count lets any group emptied by the clear be removed.
			ClearRange(range, Count);
		}
		/// <summary>
		/// Only groups with an index below groupCountBeforeCopy may be removed, so groups appended
		/// later survive even when empty. For example, with Count 5 and a limit of 3, emptied
		/// groups at indices 3 and 4 are kept. The return value counts only the groups actually
		/// removed.
		/// </summary>
		public int ClearRange(CellRange range, int groupCountBeforeCopy) {
			int removedGroups = 0;
			for(int i = Count - 1; i >= 0; i--) {
				SparklineGroup group = InnerList[i];
				SparklineCollection sparklines = group.Sparklines;
				sparklines.ClearRange(range);
				if(sparklines.Count == 0 && i < groupCountBeforeCopy) {
					Remove(group);
					removedGroups++;
				}
			}
			return removedGroups;
		}
		#region ISupportsResetState
		bool ISupportsResetState.IsDefaultState() {
			return Count == 0;
		}
		void ISupportsResetState.Reset() {
			ClearCore();
		}
#endregion
		public override SparklineGroup DeserializeItem(Office.History.IHistoryReader reader) {
			// Reads an int id and resolves it through the reader; the result is null if the object
			// is not a SparklineGroup.
			return reader.GetObject(reader.ReadInt32()) as SparklineGroup;
		}
	}
	/// <summary>
	/// Pairs a group with the subset of its sparklines that matched a range or a cell.
	/// </summary>
	public struct SparklinesForCopyInfo {
		public SparklinesForCopyInfo(SparklineGroup parent, List<ModelSparkline> intersectedSparklines) : this() {
			Parent = parent;
			IntersectedSparklines = intersectedSparklines;
		}
		public SparklineGroup Parent { get; private set; }
		public  List<ModelSparkline> IntersectedSparklines { get; private set;}
	}
}
