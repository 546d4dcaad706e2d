namespace CYMENEX.SyvoRia.Model.CopyOperation {
	/// <summary>
	/// Four read-only flags on the shape of the source and target ranges and on whether they are
	/// equal.
	/// </summary>
	public interface IRangeInfo {
		bool SourceIsIntervalRange { get; }
		bool TargetBigRangeIsIntervalRange { get; }
		bool SourceIsWholeWorksheetRange { get; }
		bool SourceAndTargetEquals { get; }
	}
}
