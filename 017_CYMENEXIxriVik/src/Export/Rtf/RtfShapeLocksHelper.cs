/*
 * Writes the lock flags of shapes, connectors, groups and pictures as RTF shape boolean properties
 * through the builder held by each helper's base class. Each Export override first runs the base
 * export for the shared locks and then adds one flag of its own. That flag is written only when
 * the lock is set, so an unset lock leaves no property behind. Every helper also overrides
 * NoChangeAspectDefaultValue, which is true only for pictures.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Drawing;
namespace CYMENEX.IxriVik.Export.Rtf {
	#region RtfShapeLocksHelper
	internal class RtfShapeLocksHelper : RtfDrawingLocksHelper<ShapeLocks> {
		public RtfShapeLocksHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, bool shouldExportCommonDrawingLocks) 
			: base(pieceTable, rtfBuilder, shouldExportCommonDrawingLocks)
		{
		}
		public override bool NoChangeAspectDefaultValue { get { return false; } }
		/// <summary>
		/// The base export runs first, so the text lock comes after the common lock properties in
		/// the output.
		/// </summary>
		public override void Export(ShapeLocks locks) {
			base.Export(locks);
			ProcessLockText(locks);
		}
		void ProcessLockText(ShapeLocks locks) {
			if (locks.NoTextEdit)
				RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.LockText, true);
		}
	}
	#endregion
	#region RtfConnectionShapeLocksHelper
	internal class RtfConnectionShapeLocksHelper : RtfDrawingLocksHelper<ConnectionShapeLocks> {
		public RtfConnectionShapeLocksHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, bool shouldExportCommonDrawingLocks) 
			: base(pieceTable, rtfBuilder, shouldExportCommonDrawingLocks) {
		}
		public override bool NoChangeAspectDefaultValue { get { return false; } }
	}
	#endregion
	#region RtfGroupShapeLocksHelper
	/// <summary>
	/// Unlike the other three helpers, this one derives from RtfCommonDrawingLocksHelper rather
	/// than RtfDrawingLocksHelper.
	/// </summary>
	internal class RtfGroupShapeLocksHelper : RtfCommonDrawingLocksHelper<GroupShapeLocks> {
		public RtfGroupShapeLocksHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, bool shouldExportCommonDrawingLocks) 
			: base(pieceTable, rtfBuilder, shouldExportCommonDrawingLocks){
		}
		public override bool NoChangeAspectDefaultValue { get { return false; } }
		public override void Export(GroupShapeLocks locks) {
			base.Export(locks);
			ProcessLockAgainstUngrouping(locks);
		}
		void ProcessLockAgainstUngrouping(GroupShapeLocks locks) {
			// Only a set NoUngroup produces output; a false value writes nothing rather than an
			// explicit false.
			if (locks.NoUngroup)
				RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.LockAgainstGrouping, true);
		}
	}
	#endregion
	#region RtfPictureLocksHelper
	internal class RtfPictureLocksHelper : RtfDrawingLocksHelper<PictureLocks> {
		public RtfPictureLocksHelper(PieceTable pieceTable, RtfBuilder rtfBuilder, bool shouldExportCommonDrawingLocks) 
			: base(pieceTable, rtfBuilder, shouldExportCommonDrawingLocks)
		{
		}
		public override bool NoChangeAspectDefaultValue { get { return true; } }
		public override void Export(PictureLocks locks) {
			base.Export(locks);
			ProcessLockCropping(locks);
		}
		private void ProcessLockCropping(PictureLocks locks) {
			if (locks.NoCrop)
				this.RtfBuilder.WriteShapeBoolProperty(RtfDrawingKeywords.LockCropping, true);
		}
	}
	#endregion
}
