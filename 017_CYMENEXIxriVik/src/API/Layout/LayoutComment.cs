/*
 * Wraps a comment's view info as a public layout element whose columns come from the first area of
 * the first page of the comment's own document layout. On construction it shifts every element the
 * offset visitor reaches by the comment's content location. Its range runs from the first column's
 * start to the last column's end.
 */
namespace CYMENEX.IxriVik.API.Layout {
	#region Using Directives
	using System;
	using System.Drawing;
	using Model;
	using CYMENEX.IxriVik.API.Native;
    #endregion
    #region LayoutComment
    public class LayoutComment : RangedLayoutElementBase, IPieceTableContainer {
		#region Fields
		private readonly Lazy<LayoutColumnCollection> columns;
		/// <summary>
		/// Supplies the bounds, the content bounds, the comment's own layout and the model comment
		/// whose Index and piece table are used below.
		/// </summary>
		readonly CYMENEX.IxriVik.Layout.CommentViewInfo modelComment;
		#endregion
		internal LayoutComment(CYMENEX.IxriVik.Layout.CommentViewInfo modelComment, LayoutElement parent)
			: base(parent) {
			this.modelComment = modelComment;
			// The collection is built on the first read of Columns. The lazy value is created
			// before the offset pass below, so that pass can read Columns.
			this.columns = new Lazy<LayoutColumnCollection>(() => new LayoutColumnCollection(ModelColumns, this));
			// ContentBounds reads modelComment, so that field must be assigned first. For example,
			// a content location of (300, 50) moves a row at (0, 10) to (300, 60).
			LayoutElementsOffsetHelper helper = new LayoutElementsOffsetHelper(ContentBounds.Location);
			helper.Visit(this);
		}
		public LayoutColumnCollection Columns { get { return columns.Value; } }
		internal CYMENEX.IxriVik.Layout.CommentViewInfo ModelComment { get { return modelComment; } }
		public override LayoutType Type { get { return LayoutType.Comment; } }
		public Rectangle ContentBounds { get { return modelComment.ContentBounds; } }
		internal PieceTable PieceTable { get { return GetPieceTable(); } }
		private CYMENEX.IxriVik.Layout.ColumnCollection ModelColumns { get { return modelComment.CommentDocumentLayout.Pages[0].Areas[0].Columns; } }
		protected override Rectangle GetBounds()
		{
			return ModelComment.Bounds;
		}
		public Comment GetDocumentComment()
		{
			// Finds the enclosing LayoutPage and indexes its main document's Comments by the model
			// comment's Index.
			LayoutPage page = this.GetParentByType<LayoutPage>();
			int commentIndex = ModelComment.Comment.Index;
			return page.MainDocument.Comments[commentIndex];
		}
		private PieceTable GetPieceTable()
		{
			return ModelComment.Comment.Content.PieceTable;
		}
		public override void Accept(LayoutVisitor visitor)
		{
			visitor.VisitComment(this);
		}
		internal override FixedRange CreateRange()
		{
			return GetColumnsRange();
		}
		private FixedRange GetColumnsRange() {
			// With no columns the range is null. With a first column starting at 10 and a last
			// column at 40 with length 15, the end is 55 and the range is (10, 45).
			if (Columns.Count == 0)
				return null;
			int start = Columns.First.Range.Start;
			FixedRange last = Columns.Last.Range;
			int end = last.Start + last.Length;
			return new FixedRange(start, end - start);
		}
		#region IPieceTableContainer Members
		PieceTable IPieceTableContainer.PieceTable { get { return GetPieceTable(); } }
		#endregion
		#region Obsolete
		/// <summary>
		/// Passing true to Obsolete turns any call into a compile error.
		/// </summary>
		[Obsolete("This method has become obsolete. Use the 'CYMENEX.IxriVik.API.Layout.DocumentLayout.BeginUpdateDocument(RangedLayoutElement element)' where 'element' is the LayoutComment instance.", true)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public SubDocument BeginUpdate() {
			Comment documentComment = GetDocumentComment();
			return documentComment.BeginUpdate();
		}
		[Obsolete("This method has become obsolete. Use the CYMENEX.IxriVik.API.Layout.DocumentLayout.EndUpdateDocument(SubDocument document) method instead.", true)]
		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public void EndUpdate(SubDocument document) {
			Comment documentComment = GetDocumentComment();
			documentComment.EndUpdate(document);
		}
		#endregion
	}
	#endregion
}
