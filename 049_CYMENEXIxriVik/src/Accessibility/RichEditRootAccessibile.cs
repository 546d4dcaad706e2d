/*
 * Serves as the accessibility root of the rich edit control, presenting the whole document as a
 * Document element. GetChildrenInfo counts the children each category should have: two
 * header/footer slots per page, each page's floating objects, and inline pictures in body, header
 * and footer. OnChildrenCountChanged then builds those children page by page in that same order.
 * The Text patterns are answered by one lazily built TextProvider while the main body is being
 * edited, and SetIsDirty resets the child collection and marks the text model dirty.
 */
using CYMENEX.Accessibility;
using CYMENEX.UIAutomation;
using System;
using System.Linq;
using System.Windows.Forms;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.IxriVik.DrawEngine;
using Automation = CYMENEX.UIAutomation.Automation;
using AutomationProperties = CYMENEX.UIAutomation.AutomationProperties;
using CYMENEX.IxriVik.Layout;
using CYMENEX.RichEdit.Core.Accessibility;
using CYMENEX.IxriVik.Accessibility;
using static CYMENEX.UIAutomation.Automation;
using static CYMENEX.IxriVik.Accessibility.TextProvider;

namespace CYMENEX.IxriVik.Accessibility
{
	public class RichEditRootAccessibile : BaseControlAccessible
	{
		private RichEditControl richEditControl;
		private TextProvider textProvider;
		public override string Value
		{
			get
			{
				return richEditControl?.Text ?? string.Empty;
			}
			set
			{
				if (richEditControl != null)
					richEditControl.Text = value;
			}
		}
		protected override bool Focusable { get { return true; } }
		public RichEditRootAccessibile(RichEditControl richEditControl) : base(richEditControl)
		{
			this.richEditControl = richEditControl;
		}
		/// <summary>
		/// Creates the text model and provider on first request and reuses them afterwards, which
		/// lets SetIsDirty reach the same provider.
		/// </summary>
		private TextProvider GetTextProvider()
		{
			if (textProvider == null)
			{
				var textModel = new TextModel(richEditControl.InnerControl, true);
				textProvider = new TextProvider(richEditControl, textModel);
			}
			return textProvider;
		}

		/// <summary>
		/// Visits every inline drawing box in a page's body by walking each page area's columns.
		/// </summary>
		private void ForeachInlineDrawingBox(LayoutPage page, Action<InlineDrawingObjectBox> action)
		{
			foreach (LayoutPageArea column in page.PageAreas) {
				ForeachInlineDrawingBox(column.Columns, action);
			}
		}

		/// <summary>
		/// Walks columns, their sorted layout elements and each row's boxes, calling action once
		/// per InlineDrawingObjectBox; elements that are not rows and boxes of other kinds are
		/// skipped.
		/// </summary>
		private void ForeachInlineDrawingBox(LayoutColumnCollection columns, Action<InlineDrawingObjectBox> action)
		{
			foreach (LayoutColumn column in columns) {
				foreach(var element in column.SortedLayoutElements) {
					if(element.Value is LayoutRow row) {
						foreach(var box in row.Boxes) {
							if (!(box is InlineDrawingObjectBox inlineDrawingObject))
								continue;

							action(inlineDrawingObject);
						}
					}
				}
			}
		}

		protected override AccessibleRole GetRole()
		{
			return AccessibleRole.Document;
		}
		protected override AutomationControlType? GetAutomationControlType()
		{
			return AutomationControlType.Document;
		}
		protected override string GetName()
		{
			return "Rich Edit document";
		}
		protected override AccessibleStates GetState()
		{
			if (IsDisposed || richEditControl.DocumentModel == null)
				return AccessibleStates.Unavailable;
			AccessibleStates accessibleStates = AccessibleStates.Focusable;
			if (richEditControl.DocumentModel.ActivePieceTable.IsMain)
				accessibleStates |= AccessibleStates.Focused;
			return accessibleStates;
		}
		protected override ChildrenInfo GetChildrenInfo()
		{
			var baseInfo = base.GetChildrenInfo();
			// Header and footer are counted for every page whether or not the page has one,
			// matching the two HeaderFooterAccessable children added per page; 3 pages give 6.
			baseInfo["PageHeaderFooters"] = richEditControl.DocumentLayout.GetPageCount() * 2;
			var documentLayout = richEditControl.DocumentLayout;

			int floatingObjectsCount = 0;
			int pagesCount = documentLayout.GetPageCount();

			int inlinePicturesCount = 0;

			for (int i = 0; i < pagesCount; i++) {
				var page = documentLayout.GetPage(i);

				floatingObjectsCount += page.FloatingObjects.Count;

				// The same walk that builds the picture children counts them here, so the count
				// and the created children agree.
				ForeachInlineDrawingBox(page, _ => inlinePicturesCount++);

				if (page.Header != null) {
					ForeachInlineDrawingBox(page.Header.Columns, _ => inlinePicturesCount++);
				}

				if (page.Footer != null) {
					ForeachInlineDrawingBox(page.Footer.Columns, _ => inlinePicturesCount++);
				}
			}

			baseInfo["FloatingObjects"] = floatingObjectsCount;
			baseInfo["InlinePictures"] = inlinePicturesCount;

			return baseInfo;
		}
		protected override void OnChildrenCountChanged()
		{
			var pageCount = richEditControl.DocumentLayout.GetPageCount();
			for (var i = 0; i < pageCount; i++)
			{
				var page = richEditControl.DocumentLayout.GetPage(i);
				// Both children are added even when page.Header or page.Footer is null; such a
				// child reports empty bounds and no Focused state.
				AddChild(new HeaderFooterAccessable(richEditControl, page.Index, page.Header, "header"));
				AddChild(new HeaderFooterAccessable(richEditControl, page.Index, page.Footer, "footer"));

				foreach (var floatingObject in page.FloatingObjects)
				{
					FloatingObjectAccessible accessibleElement;
					// Text boxes get their own accessible type; every other floating object gets
					// the generic one.
					if (floatingObject is LayoutTextBox box)
					{
						accessibleElement = new TextBoxAccessable(richEditControl, page, box);
					}
					else
					{
						accessibleElement = new FloatingObjectAccessible(richEditControl, page, floatingObject);
					}
					AddChild(accessibleElement);
				}

				ForeachInlineDrawingBox(page, pictureBox => AddChild(new InlinePictureBoxAccessable(richEditControl, page, pictureBox)));

				if (page.Header != null)
					ForeachInlineDrawingBox(page.Header.Columns, 
						pictureBox => AddChild(new InlinePictureBoxAccessable(richEditControl, page, pictureBox)));

				if (page.Footer != null)
					ForeachInlineDrawingBox(page.Footer.Columns, 
						pictureBox => AddChild(new InlinePictureBoxAccessable(richEditControl, page, pictureBox)));

			}
			base.OnChildrenCountChanged();
		}

		protected override object GetPatternProvider(AutomationPattern pattern)
		{
			// While a non-main piece table such as a header or footer is active, no pattern at all
			// is returned, not even from the base.
			if (richEditControl != null && !richEditControl.DocumentModel.ActivePieceTable.IsMain)
				return null;
			if (richEditControl != null)
			{
				if (pattern == Patterns.Text || pattern == Patterns.Text2)
					return GetTextProvider();
			}

			return base.GetPatternProvider(pattern);
		}
		internal void SetIsDirty()
		{
			base.ForceResetCollection();
			textProvider?.SetIsDirty();
		}
		public override Control GetOwnerControl()
		{
			return richEditControl;
		}
		public override void Dispose()
		{
			base.Dispose();
			// The control reference is cleared only after base disposal has run.
			this.richEditControl = null;
		}
	}
}
