/*
 * Finds the single hyperlink that the selection touches, either a field or a drawing object with a
 * click hyperlink. SelectedHyperlinkSource wraps the result: a source, nothing found, or a
 * conflict between differing hyperlinks. HyperlinkSource is null in the last two cases.
 */
using System;
using CYMENEX.IxriVik.Model;
using CYMENEX.Utils.Commands;
namespace CYMENEX.IxriVik.Commands {
	public class SelectedHyperlinkSource {
		public SelectedHyperlinkSource(HyperlinkSource source) {
			Source = source;
			IsEmpty = source == null;
		}
		public SelectedHyperlinkSource(bool isEmpty) {
			IsEmpty = isEmpty;
			Source = null;
		}
		public HyperlinkSource Source { get; private set;}
		public bool IsEmpty { get; private set; }
	}
	#region RichEditHyperlinkCommandBase
	public abstract class RichEditHyperlinkCommandBase : RichEditMenuItemSimpleCommand {
		/// <summary>
		/// Computed once in the constructor, so the command reflects the selection at the time it
		/// was created, not at the time it runs.
		/// </summary>
		readonly SelectedHyperlinkSource hyperlinkSource;
		protected RichEditHyperlinkCommandBase(IRichEditControl control)
			: base(control) {
				hyperlinkSource = GetSelectedHyperlinkSource();
		}
		protected virtual HyperlinkSource HyperlinkSource { get { return SelectedHyperlinkSource.Source; } }
		protected SelectedHyperlinkSource SelectedHyperlinkSource { get { return hyperlinkSource; } }
		protected virtual SelectedHyperlinkSource GetSelectedHyperlinkSource() {
			HyperlinkSource result = null;
			RunInfo selectionRun = DocumentModel.Selection.Interval;
			DocumentModelPosition start = selectionRun.NormalizedStart;
			DocumentModelPosition end = selectionRun.NormalizedEnd;
			// A non-empty selection that ends at offset 0 of a run does not include that run, so
			// the scan stops at the previous run. Example: an end at run 5, offset 0 scans up to
			// run 4.
			RunIndex endOffset = DocumentModel.Selection.Length > 0 && end.RunOffset == 0 ? end.RunIndex - 1 : end.RunIndex;
			PieceTable table = DocumentModel.ActivePieceTable;
			for (RunIndex i = start.RunIndex; i <= endOffset; i++) {
				HyperlinkSource hyperlinkSource = GetHyperlinkSourceByRunIndex(table, i);
				if (hyperlinkSource == null)
					continue;
				// Runs without a hyperlink are skipped. The first hyperlink found is kept, and any
				// later one that is not Equal to it ends the scan with a non-empty result that has
				// no source.
				if (result == null)
					result = hyperlinkSource;
				else if (!result.Equals(hyperlinkSource))
					return new SelectedHyperlinkSource(false);
			}
			return new SelectedHyperlinkSource(result);
		}
		protected HyperlinkSource GetHyperlinkSourceByRunIndex(PieceTable pieceTable, RunIndex runIndex) {
			DrawingObjectContainerRun drawingObjectContainerRun = pieceTable.Runs[runIndex] as DrawingObjectContainerRun;
			if (drawingObjectContainerRun != null) {
				if (drawingObjectContainerRun.DrawingObjectProperties.ClickHyperlink != null)
					return new FloatingObjectHyperlinkSource(drawingObjectContainerRun);
			}
			return GetFieldHyperlinkSourceByRunIndex(pieceTable, runIndex);
		}
		protected virtual FieldHyperlinkSource GetFieldHyperlinkSourceByRunIndex(PieceTable pieceTable, RunIndex runIndex) {
			Field field = pieceTable.GetHyperlinkField(runIndex);
			if (field == null)
				return null;
			return new FieldHyperlinkSource(field);
		}
		protected override void UpdateUIStateCore(ICommandUIState state) {
			CheckExecutedAtUIThread();
			ApplyCommandsRestriction(state, Options.DocumentCapabilities.Hyperlinks);
			state.Enabled = state.Enabled && HyperlinkSource != null;
		}
	}
	#endregion
}
