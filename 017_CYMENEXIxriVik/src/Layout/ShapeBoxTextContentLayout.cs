/*
 * Holds a shape's text layout result: the content rectangle and the DocumentLayout built for it.
 * The parameterless constructor leaves an empty rectangle and a null layout.
 */
using System.Drawing;
namespace CYMENEX.IxriVik.Layout {
	#region ShapeBoxTextContentLayout
	public class ShapeBoxTextContentLayout : IShapeBoxTextContentLayout {
		#region Fields
		DocumentLayout documentLayout;
		Rectangle contentBounds;
		#endregion
		public ShapeBoxTextContentLayout() {
		}
		public ShapeBoxTextContentLayout(Rectangle contentBounds) {
			this.contentBounds = contentBounds;
		}
		#region Properties
		public Rectangle ContentBounds { get { return contentBounds; } set { contentBounds = value; } }
		public DocumentLayout DocumentLayout { get { return documentLayout; } set { documentLayout = value; } }
		#endregion
	}
	#endregion
}
