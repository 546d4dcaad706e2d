/*
 * Presents a floating table box as a ranged layout element whose content is built from the box's
 * own page. Its range is that of the first content table, its bounds are the model box's bounds,
 * and it never reports paragraph frames.
 */
namespace CYMENEX.IxriVik.API.Layout {
	using System.Drawing;

	using CYMENEX.IxriVik.API.Native;
	using CYMENEX.IxriVik.Layout;
	using CYMENEX.IxriVik.Model;

	public class LayoutFloatingTable : RangedLayoutElementBase, IPieceTableContainer, IParagraphFrameContainer {
		internal LayoutFloatingTable(FloatingTableBox modelBox, LayoutElement parent) : base(parent) {
			this.ModelBox = modelBox;
			this.Content = new LayoutFloatingTableContent(modelBox.Page, this);
		}

		public override LayoutType Type => LayoutType.FloatingTable;
		internal FloatingTableBox ModelBox { get; }
		internal LayoutFloatingTableContent Content { get; }
		PieceTable IPieceTableContainer.PieceTable => this.ModelBox.PieceTable;
		public ParagraphFrameBoxCollection ParagraphFrames => DocumentLayoutHelper.EmptyParagraphFrameBoxCollection;

		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitFloatingTable(this);
		}
		protected override Rectangle GetBounds() {
			return this.ModelBox.Bounds;
		}
		
		/// <summary>
		/// The range covers only the first table of the content, not any later table or row.
		/// </summary>
		internal override FixedRange CreateRange() => this.Content.Tables.First.Range;
	}
}
