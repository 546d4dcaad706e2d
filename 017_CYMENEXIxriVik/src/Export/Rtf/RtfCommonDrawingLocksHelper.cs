/*
 * Writes the lock flags shared by drawing objects as RTF shape boolean properties. The whole
 * export is skipped when the constructor flag is off. The aspect-ratio lock is always passed to
 * the builder together with a subclass-chosen default. The grouping, position and select locks are
 * written only when they are set.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Export.Rtf;

namespace CYMENEX.IxriVik.Export.Rtf {
	internal abstract class RtfCommonDrawingLocksHelper<T> : RtfShapeExportHelperBase<T> where T : ICommonDrawingLocks {
		protected RtfCommonDrawingLocksHelper(IxriVik.Model.PieceTable pieceTable, RtfBuilder rtfBuilder, bool shouldExportCommonDrawingLocks) : base(pieceTable, rtfBuilder) {
			ShouldExportCommonDrawingLocks = shouldExportCommonDrawingLocks;
		}
		protected bool ShouldExportCommonDrawingLocks { get; }
		public abstract bool NoChangeAspectDefaultValue { get; }
		/// <summary>
		/// This early return only leaves this method, so a subclass that calls base.Export still
		/// runs its own steps afterwards.
		/// </summary>
		public override void Export(T locks) {
			if (!ShouldExportCommonDrawingLocks)
				return;
			ProcessLockAspectRatio(locks);
			ProcessLockAgainstGrouping(locks);
			ProcessLockPosition(locks);
			ProcessLockAgainstSelect(locks);
		}
		void ProcessLockAspectRatio(ICommonDrawingLocks locks) {
			// Passes NoChangeAspectDefaultValue with the value, so the builder receives the value
			// together with its default.
			RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.LockAspectRatio, locks.NoChangeAspect, NoChangeAspectDefaultValue);
		}
		void ProcessLockAgainstGrouping(ICommonDrawingLocks locks) {
			if (locks.NoGroup)
				RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.LockAgainstGrouping, true);
		}
		void ProcessLockAgainstSelect(ICommonDrawingLocks locks) {
			if (locks.NoSelect)
				RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.LockAgainstSelect, true);
		}
		void ProcessLockPosition(ICommonDrawingLocks locks) {
			if (locks.NoMove)
				RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.LockPosition, true);
		}
	}
}
