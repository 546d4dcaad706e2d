/*
 * Holds a comment and its VML shape together, both fixed when the holder is built.
 */
namespace CYMENEX.SyvoRia.Model.CopyOperation {
	#region CommentCopyInfo
	public class CommentCopyInfo {
		#region Constructors
		public CommentCopyInfo(Comment comment, VmlShape vmlShape) {
			this.Comment = comment;
			this.VmlShape = vmlShape;
		}
		#endregion
		#region Properties
		public Comment Comment { get; }
		public VmlShape VmlShape { get; }
		#endregion
	}
	#endregion
}
