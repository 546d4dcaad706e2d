/*
 * Exposes one page's header or footer as an editable text element in the accessibility tree.
 * Screen bounds come from the layout box's page-relative bounds placed on the matching visible
 * page. The value is read from a header/footer text model built at construction. The element
 * reports itself focused when its piece table is the document's active one, and its default action
 * makes that piece table active, so a later state query adds Focused.
 */
using CYMENEX.Accessibility;
using CYMENEX.RichEdit.Core.Accessibility;
using CYMENEX.UIAutomation;
using CYMENEX.Utils;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.IxriVik.Commands.Internal;
using CYMENEX.IxriVik.Layout;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace CYMENEX.IxriVik.Accessibility
{
	public class HeaderFooterAccessable : BaseAccessible
	{
		private LayoutHeaderFooterBase headerOfFooter;
		private RichEditControl richEditControl;
		private readonly HeaderFooterTextModel textModel;
		private readonly int pageIndex;
		private readonly string suffix;
		public int PageIndex { get { return pageIndex; } }
		public LayoutHeaderFooterBase HeaderOrFooter { get { return headerOfFooter; } }
		public override Rectangle ScreenBounds
		{
			get
			{
				// Looks up where the owning page is currently drawn; when that lookup does not
				// yield a visible page with this index, Rectangle.Empty is returned.
				var layout = richEditControl.ActiveView.GetVisiblePageLayoutInfos().FirstOrDefault(n => n.PageIndex == pageIndex);
				if (headerOfFooter != null && layout.PageIndex == pageIndex)
					return RichAccessibilityUtils.RecalcBoundsPageRelative(richEditControl.InnerControl, headerOfFooter.Bounds, layout.Bounds, richEditControl.RectangleToScreen);
				return Rectangle.Empty;
			}
		}
		public override string Value
		{
			get { return textModel?.textBuffer.ToString(); }
			set
			{
				base.Value = value;
			}
		}
		protected override bool Focusable { get { return true; } }
		/// <summary>
		/// When rich is null the constructor leaves every field unset, so Value then yields null
		/// through the null-conditional access on textModel.
		/// </summary>
		public HeaderFooterAccessable(RichEditControl rich, int pageIndex, LayoutHeaderFooterBase headerOfFooter, string suffix)
		{
			if (rich == null)
				return;
			this.richEditControl = rich;
			this.pageIndex = pageIndex;
			this.headerOfFooter = headerOfFooter;
			this.suffix = suffix;
			this.textModel = new HeaderFooterTextModel(richEditControl.InnerControl, headerOfFooter, pageIndex);
		}
		protected override string GetName()
		{
			// Page numbers are shown one-based: pageIndex 0 with suffix "footer" gives "Page 1
			// footer".
			return string.Format("Page {0} {1}", PageIndex + 1, suffix);
		}
		protected override AccessibleRole GetRole()
		{
			return AccessibleRole.Text;
		}
		protected override string GetLocalizedControlType()
		{
			return "edit";
		}
		protected override AutomationControlType? GetAutomationControlType()
		{
			return AutomationControlType.Edit;
		}
		protected override AccessibleStates GetState()
		{
			if (IsDisposed) return AccessibleStates.Unavailable;
			AccessibleStates accessibleStates = AccessibleStates.Focusable;
			// Focused is added only while this header or footer's piece table is the one being
			// edited; a null layout box reports just Focusable.
			if (headerOfFooter != null && headerOfFooter.ModelHeaderFooter.PieceTable == richEditControl.DocumentModel.ActivePieceTable)
				accessibleStates |= AccessibleStates.Focused;
			return accessibleStates;
		}
		protected override void DoDefaultAction()
		{
			new ChangeActivePieceTableCommand(richEditControl, headerOfFooter.ModelHeaderFooter.PieceTable, headerOfFooter.ModelHeaderFooter.Section, pageIndex).Execute();
		}
		protected override string GetDefaultAction()
		{
			return "Edit document header";
		}
		protected override string GetAutomationId()
		{
			return string.Format("{0} Page {1} Header", richEditControl.Name, pageIndex + 1);
		}
		public override Control GetOwnerControl()
		{
			return richEditControl;
		}
		public override void Dispose()
		{
			// Drops the control and layout references before the base disposal runs.
			this.richEditControl = null;
			this.headerOfFooter = null;
			base.Dispose();
		}
	}
}
