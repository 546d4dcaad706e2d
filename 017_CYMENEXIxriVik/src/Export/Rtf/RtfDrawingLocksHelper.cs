/*
 * Adds four more shape locks (rotation, vertex editing, adjust handles and shape type) after the
 * common locks. Each is written as true only when its flag is set.
 */
using CYMENEX.Office.Drawing;
using CYMENEX.IxriVik.Export.Rtf;

namespace CYMENEX.IxriVik.Export.Rtf {
	internal abstract class RtfDrawingLocksHelper<T> : RtfCommonDrawingLocksHelper<T> where T : IDrawingLocks {
		protected RtfDrawingLocksHelper(IxriVik.Model.PieceTable pieceTable, RtfBuilder rtfBuilder, bool shouldExportCommonDrawingLocks) : base(pieceTable, rtfBuilder, shouldExportCommonDrawingLocks) {
		}
		/// <summary>
		/// The common-lock switch only stops base.Export, so these four locks are still written
		/// when ShouldExportCommonDrawingLocks is false.
		/// </summary>
		public override void Export(T locks) {
			base.Export(locks);
			ProcessLockRotation(locks);
			ProcessLockVerticies(locks);
			ProcessLockAdjustHandles(locks);
			ProcessLockShapeType(locks);
		}
		void ProcessLockRotation(IDrawingLocks locks) {
			if (locks.NoRotate)
				RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.LockRotation, true);
		}
		void ProcessLockVerticies(IDrawingLocks locks) {
			if (locks.NoEditPoints)
				RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.LockVerticies, true);
		}
		void ProcessLockAdjustHandles(IDrawingLocks locks) {
			if (locks.NoAdjustHandles)
				RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.LockAdjustHandles, true);
		}
		void ProcessLockShapeType(IDrawingLocks locks) {
			if (locks.NoChangeShapeType)
				RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.LockShapeType, true);
		}
	}
}
