/*
 * Presents a floating drawing object as a picture layout element, whose image is fetched through
 * the drawing object's properties on first request.
 */
#region Using Directives
using System.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Model;
#endregion
namespace CYMENEX.IxriVik.API.Layout {
	public class LayoutFloatingPicture : LayoutFloatingObject {
		/// <summary>
		/// Cache for Image. It stays null until Image is first read, and it is fetched again on
		/// each read for as long as the accessor returns null.
		/// </summary>
		OfficeImage image;
		internal LayoutFloatingPicture(DrawingObjectBox floatingObject, LayoutElement parent)
			: base(floatingObject, parent) {
		}
		public OfficeImage Image {
			get {
				if (image == null)
					image = new DrawingObjectPropertiesAccessor(DrawingObjectRun.DrawingObject).Image;
				return image;
			}
		}
		public override LayoutType Type {
			get { return LayoutType.FloatingPicture; }
		}
		public override void Accept(LayoutVisitor visitor) {
			visitor.VisitFloatingPicture(this);
		}
	}
}
