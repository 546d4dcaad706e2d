/*
 * Exposes an inline picture drawn in a page's text as an image element, naming it from the
 * drawing's non-visual properties and placing it on screen relative to the page it was laid out
 * on.
 */
using System;
using System.Drawing;
using CYMENEX.Accessibility;
using CYMENEX.RichEdit.Core.Accessibility;
using CYMENEX.UIAutomation;
using CYMENEX.IxriVik.API.Layout;
using System.Linq;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout;
using System.Windows.Forms;

namespace CYMENEX.IxriVik.Accessibility
{
	public class InlinePictureBoxAccessable : BaseAccessible
	{
		private readonly RichEditControl richEditControl;
		private readonly LayoutPage page;
		private readonly InlineDrawingObjectBox pictureBox;

		protected NonVisualDrawingObjectProperties DrawingObjectProperties
		{
			// Yields null when the box, its model drawing box or the run's drawing object is
			// absent, or when that object is not a DrawingObject.
			get { return (pictureBox?.ModelDrawingBox?.GetDrawingObjectRun().DrawingObject as DrawingObject)?.NonVisualDrawingProperties; }
		}

		public IRunVisual Run
		{
			get { return pictureBox.ModelBox.GetRun(pictureBox.ModelDrawingBox.PieceTable); }
		}

		public int PageIndex { get => page.Index; }

		public override Rectangle ScreenBounds
		{
			get
			{
				var layout = richEditControl.ActiveView.GetVisiblePageLayoutInfos().FirstOrDefault(n => n.PageIndex == page.Index);
				if (layout.PageIndex == page.Index)
					return RichAccessibilityUtils.RecalcBoundsPageRelative(richEditControl.InnerControl, pictureBox.Bounds, layout.Bounds, richEditControl.RectangleToScreen);
				return Rectangle.Empty;
			}
		}

		public InlinePictureBoxAccessable(RichEditControl richEditControl, LayoutPage page, InlineDrawingObjectBox pictureBox)
		{
			this.richEditControl = richEditControl;
			this.page = page;
			this.pictureBox = pictureBox;
		}

		protected override AutomationControlType? GetAutomationControlType()
		{
			return AutomationControlType.Image;
		}

		protected override string GetName()
		{
			// Joins name, title and alt text with single spaces, and a missing part becomes empty:
			// Name "Picture 1", no title and AltText "Logo" give "Picture 1  Logo".
			return DrawingObjectProperties?.Name + " " +
				DrawingObjectProperties?.Title + " " +
				DrawingObjectProperties?.AltText;
		}
	}
}
