/*
 * Static helpers that compare a run range's normalized start and end run indexes with a field's
 * code and result bounds. They tell whether an edit covers the whole field, stays inside its code
 * or result, or matches the result exactly. They also widen an interval so it encloses a field,
 * first pulling back run indexes that point past the run collection.
 */
namespace CYMENEX.IxriVik.Model {
	#region FieldsOperation
	public abstract class FieldsOperation {
		#region Static Members
		protected internal static bool IsEntireFieldAffected(RunInfo runInfo, Field field) {
			return runInfo.NormalizedStart.RunIndex <= field.Code.Start && runInfo.NormalizedEnd.RunIndex >= field.Result.End;
		}
		protected internal static bool IsFieldCodeTextAffectedOnly(RunInfo runInfo, Field field) {
			return runInfo.NormalizedStart.RunIndex > field.Code.Start && runInfo.NormalizedEnd.RunIndex < field.Code.End;
		}
		protected internal static bool IsFieldResultTextAffectedOnly(RunInfo runInfo, Field field) {
			return runInfo.NormalizedStart.RunIndex >= field.Result.Start && runInfo.NormalizedEnd.RunIndex < field.Result.End;
		}
		/// <summary>
		/// Code view always yields false, as does an empty result where Start is not below End.
		/// </summary>
		protected internal static bool IsEntireFieldResultAffectd(RunInfo runInfo, Field field) {
			if (field.IsCodeView)
				return false;
			RunIndex resultStart = field.Result.Start;
			RunIndex resultEnd = field.Result.End - 1;
			if (resultStart > resultEnd)
				return false;
			// For example, with Result 5..9 only a range of runs 5 through 8 matches.
			return runInfo.NormalizedStart.RunIndex == resultStart && runInfo.NormalizedEnd.RunIndex == resultEnd;
		}
		protected internal static void EnsureIntervalContainsField(RunInfo interval, Field field) {
			TextRunCollection runs = interval.Start.PieceTable.Runs;
			// True when the field's last run index is at or beyond the run count, so it would not
			// name an existing run.
			if (field.LastRunIndex - runs.Count >= RunIndex.Zero) {
				CorrectFieldRunIndexes(runs, field);
			}
			DocumentModelPosition start = interval.Start;
			DocumentModelPosition fieldStart = DocumentModelPosition.FromRunStart(start.PieceTable, field.FirstRunIndex);
			// Start only moves earlier and end only later, so the interval grows to enclose the
			// field and never shrinks.
			if (fieldStart.LogPosition < start.LogPosition)
				start.CopyFrom(fieldStart);
			DocumentModelPosition end = interval.End;
			DocumentModelPosition fieldEnd = DocumentModelPosition.FromRunStart(end.PieceTable, field.LastRunIndex);
			if (fieldEnd.LogPosition > end.LogPosition)
				end.CopyFrom(fieldEnd);
		}
		static void CorrectFieldRunIndexes(TextRunCollection runs, Field field) {
			for (int i = runs.Count - 1; i >= 0; i--) {
				TextRunBase textRun = runs[new RunIndex(i)];
				if (textRun.Type == RunType.FieldResultEndRun) {
					// Example: 10 runs, last FieldResultEndRun at index 7, so offset is -3. If no
					// such run exists, the field is left unchanged.
					int runsOffset = (runs.Count - i) * -1;
					field.Code.ShiftRunIndex(runsOffset);
					field.Result.ShiftRunIndex(runsOffset);
					return;
				}
			}
		}
		#endregion
	}
	#endregion
}
