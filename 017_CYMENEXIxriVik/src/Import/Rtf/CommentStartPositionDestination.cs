/*
 * Marks where a comment starts. When the group closes, the collected string is used to fetch that
 * comment's info from the importer, and its Start is set to the current log position.
 */
namespace CYMENEX.IxriVik.Import.Rtf {
	using CYMENEX.IxriVik.Model;

	#region CommentStartPositionDestination
	public class CommentStartPositionDestination : StringValueDestination {
		public CommentStartPositionDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		protected internal override StringValueDestination CreateEmptyClone() {
			return new CommentStartPositionDestination(Importer);
		}
		public override void AfterPopRtfState() {
			var info = Importer.GetCommentInfo(Value);
			DocumentLogPosition position = Importer.Position.LogPosition;
			info.Start = position;
		}
	}
	#endregion
}
