/*
 * Exposes a floating object laid out on a page (a shape, picture, group, text box or SmartArt) to
 * accessibility clients. Its name, role, state and screen rectangle come from the layout object,
 * the object's drawing properties and the control's visible pages. The text box subclass keeps
 * this behaviour but builds its name from the box's text instead of alternative text.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.RichEdit.Core.Accessibility;
using CYMENEX.Utils;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.IxriVik.Model;
using AccessibleObject = System.Windows.Forms.AccessibleObject;
using RichEditControl = CYMENEX.IxriVik.RichEditControl;

namespace CYMENEX.IxriVik.Accessibility {
	public class FloatingObjectAccessible : BaseAccessible {
		readonly RichEditControl richEditControl;
		readonly LayoutFloatingObject floatingObject;

		/// <summary>
		/// Walks from the layout object through its drawing run to the properties and yields null
		/// if either link is missing, which is why the name getters check it and return an empty
		/// string.
		/// </summary>
		protected NonVisualDrawingObjectProperties DrawingObjectProperties { get { return floatingObject?.DrawingObjectRun?.DrawingObjectProperties; } }

		readonly LayoutPage page;
		
		public int PageIndex {
			get { return page.Index; }
		} 

		public DrawingObjectContainerRun DrawingObjectContainerRun { get { return floatingObject.DrawingObjectRun; } }

		public override Rectangle ScreenBounds => GetScreenBounds();
		/// <summary>
		/// Finds this object's page among the visible page layouts and maps the object's
		/// page-relative bounds through that page's on-screen bounds into screen coordinates; when
		/// no entry matches the page, the result is Rectangle.Empty.
		/// </summary>
		Rectangle GetScreenBounds() {
			PageLayoutInfo pageLayoutInfo = richEditControl.ActiveView.GetVisiblePageLayoutInfos().FirstOrDefault(n => n.PageIndex == page.Index);
			if (pageLayoutInfo.PageIndex == page.Index)
				return RichAccessibilityUtils.RecalcBoundsPageRelative(richEditControl.InnerControl, floatingObject.Bounds, pageLayoutInfo.Bounds, richEditControl.RectangleToScreen);
			return Rectangle.Empty;
		}

		public FloatingObjectAccessible(RichEditControl rich, LayoutPage page, LayoutFloatingObject floatingObject) {
			// With a null control nothing is assigned, so page, control and floating object all
			// stay null; the null checks in GetState, GetRole and DrawingObjectProperties handle
			// that case.
			if(rich != null) {
				Guard.ArgumentNotNull(rich, "rich");
				Guard.ArgumentNotNull(page, "page");
				Guard.ArgumentNotNull(floatingObject, "floatingObject");
				this.page = page;
				this.richEditControl = rich;
				this.floatingObject = floatingObject;
			}
		}

		protected override AccessibleStates GetState() {
			if (floatingObject == null)
				return AccessibleStates.None;
			AccessibleStates state = AccessibleStates.Focusable;
			// The object counts as focused when its piece table is the document's active one, as
			// when editing inside it.
			if(floatingObject.ModelFloatingObject.PieceTable == richEditControl.DocumentModel.ActivePieceTable)
				state = state | AccessibleStates.Focused;
			return state;
		}
		protected override string GetName() {
			if(DrawingObjectProperties == null)
				return string.Empty;
			// Parts are joined with single spaces even when empty, so name Pic, an empty title and
			// alt text Logo give Pic, two spaces, then Logo.
			return DrawingObjectProperties.Name + " " + DrawingObjectProperties.Title + " " + DrawingObjectProperties.AltText;
		}
		protected override AccessibleRole GetRole() {
			if (floatingObject == null)
				return AccessibleRole.None;
			// Text box layouts map to Text; shapes, pictures, groups and SmartArt map to Graphic;
			// any other layout type maps to StaticText.
			switch (floatingObject.Type) {
				case LayoutType.Shape:
				case LayoutType.Picture:
				case LayoutType.Group:
					return AccessibleRole.Graphic;
				case LayoutType.TFloatingObject:
				case LayoutType.VFloatingObject:
					return AccessibleRole.Text;
				case LayoutType.SmartArt:
					return AccessibleRole.Graphic;
				default:
					return AccessibleRole.StaticText;
			}
		}
		public override void Dispose() {
			base.Dispose();
		}
	}
	public class TextBoxAccessable : FloatingObjectAccessible {
		readonly TextBoxTextModel textBoxTextModel;
		/// <summary>
		/// The text model, built from the text box layout and the page index, is created only when
		/// a control is given.
		/// </summary>
		public TextBoxAccessable(RichEditControl rich, LayoutPage page, LayoutTextBox layoutTextBox) : base(rich, page, layoutTextBox) {
			if(rich != null)
				this.textBoxTextModel = new TextBoxTextModel(rich.InnerControl, layoutTextBox, page.Index);
		}
		protected override string GetName() {
			if(DrawingObjectProperties == null)
				return string.Empty;
			// The third part is the text box's buffered text rather than the alternative text used
			// by the base class.
			return string.Format("{0} {1} {2}", DrawingObjectProperties.Name, DrawingObjectProperties.Title, textBoxTextModel.textBuffer);
		}
	}
}
