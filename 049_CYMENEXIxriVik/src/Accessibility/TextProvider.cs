/*
 * Implements the UI Automation text pattern for the document over a TextModel. Every range it
 * hands out comes from GetTextRangeProvider, which builds one TextRangeProvider lazily and returns
 * the result of its Clone; selection and caret queries then set that result's Start and End from
 * positions read from the model. The ITextProvider2 members forward to the ITextProvider ones, and
 * a header/footer subclass changes only how IsActive decides whether its piece table is being
 * edited.
 */
using System;
using CYMENEX.Accessibility;
using CYMENEX.RichEdit.Core.Accessibility;
using CYMENEX.UIAutomation;
using Point = System.Windows.Point;
using AutomationProperties = CYMENEX.UIAutomation.AutomationProperties;

namespace CYMENEX.IxriVik.Accessibility
{
	public class TextProvider : ITextProvider, ITextProvider2
	{
		private readonly TextModel textModel;

		public TextProvider(RichEditControl rich, TextModel textModel)
		{
			this.textModel = textModel;
			RichEditControl = rich;
		}

		protected internal RichEditControl RichEditControl { get; }

		internal void SetIsDirty()
		{
			textModel?.SetIsDirty();
		}

		TextRangeProvider provider;

		RawElementProviderSimple rawElementProviderSimple;
		/// <summary>
		/// Built once and reused, so every caller shares one wrapper that answers its text pattern
		/// with this provider.
		/// </summary>
		public RawElementProviderSimple GetRawElementProviderSimple()
		{
			if (rawElementProviderSimple == null)
				rawElementProviderSimple = new RawElementProviderSimple(RichEditControl, this);
			return rawElementProviderSimple;
		}

		#region ITextProvider

		ITextRangeProvider ITextProvider.DocumentRange
		{
			get
			{
				// The static TextModel logging flag is switched off around range creation and then
				// set to true, not back to its previous value.
				TextModel.IsEnableLog = false;
				ITextRangeProvider provider = GetTextRangeProvider() as TextRangeProvider;
				TextModel.IsEnableLog = true;
				return provider;
			}
		}

		SupportedTextSelection ITextProvider.SupportedTextSelection
		{
			get
			{
				return SupportedTextSelection.Single;
			}
		}

		ITextRangeProvider[] ITextProvider.GetSelection()
		{
			TextModel.IsEnableLog = false;
			TextRangeProvider provider = GetTextRangeProvider() as TextRangeProvider;
			// One range is returned, matching SupportedTextSelection.Single; its bounds are the
			// model's selection start and end positions.
			provider.Start = textModel.GetSelectionStartPos();
			provider.End = textModel.GetSelectionEndPos();
			TextModel.IsEnableLog = true;
			return new ITextRangeProvider[] { provider };
		}

		ITextRangeProvider[] ITextProvider.GetVisibleRanges()
		{
			TextRangeProvider provider = GetTextRangeProvider() as TextRangeProvider;
			return new ITextRangeProvider[] { provider };
		}

		ITextRangeProvider ITextProvider.RangeFromChild(IRawElementProviderSimple childElement)
		{
			// The child element is not consulted; the whole-document range is returned for any
			// child.
			return GetTextRangeProvider() as TextRangeProvider;
		}

		ITextRangeProvider ITextProvider.RangeFromPoint(Point screenLocation)
		{
			// Point hit-testing is not supported; callers always get null.
			return null;
		}

		private ITextRangeProvider GetTextRangeProvider()
		{
			if (provider == null)
			{
				provider = new TextRangeProvider(this.textModel, this);
			}
			TextModel.IsEnableLog = false;
			TextRangeProvider result = provider.Clone();
			TextModel.IsEnableLog = true;
			return result;
		}
		#endregion

		#region ITextProvider2

		ITextRangeProvider ITextProvider2.DocumentRange
		{
			get
			{
				return (this as ITextProvider).DocumentRange;
			}
		}

		SupportedTextSelection ITextProvider2.SupportedTextSelection
		{
			get
			{
				return (this as ITextProvider).SupportedTextSelection;
			}
		}

		ITextRangeProvider ITextProvider2.RangeFromAnnotation(IRawElementProviderSimple annotation)
		{
			throw new NotImplementedException();
		}

		ITextRangeProvider ITextProvider2.GetCaretRange(out BOOL isActive)
		{
			if (RichEditControl.Focused)
				isActive = BOOL.True;
			else
				isActive = BOOL.False;
			TextRangeProvider provider = GetTextRangeProvider() as TextRangeProvider;
			// The caret range is empty: a caret at position 12 gives Start 12 and End 12. isActive
			// reflects the control's keyboard focus, not which piece table is active.
			int pos = textModel.GetCaretPos();
			provider.Start = pos;
			provider.End = pos;
			return provider;
		}

		ITextRangeProvider[] ITextProvider2.GetSelection()
		{
			return (this as ITextProvider).GetSelection();
		}

		ITextRangeProvider[] ITextProvider2.GetVisibleRanges()
		{
			return (this as ITextProvider).GetVisibleRanges();
		}

		ITextRangeProvider ITextProvider2.RangeFromChild(IRawElementProviderSimple childElement)
		{
			return (this as ITextProvider).RangeFromChild(childElement);
		}

		ITextRangeProvider ITextProvider2.RangeFromPoint(Point screenLocation)
		{
			return (this as ITextProvider).RangeFromPoint(screenLocation);
		}

		#endregion

		protected virtual bool IsActive()
		{
			// The base provider counts as active only while the main body piece table is being
			// edited.
			return RichEditControl.DocumentModel.ActivePieceTable.IsMain;
		}
	}

	public class HeaderFooterTextProvider : TextProvider
	{
		private readonly CYMENEX.IxriVik.API.Layout.LayoutPage page;

		public HeaderFooterTextModel HeaderTextModel { get; }

		public HeaderFooterTextProvider(RichEditControl richEditControl, HeaderFooterTextModel textModel, CYMENEX.IxriVik.API.Layout.LayoutPage page) : base(richEditControl, textModel)
		{
			this.page = page;
			HeaderTextModel = textModel;
		}

		protected override bool IsActive()
		{
			// A header/footer provider is active when its page's header piece table is the active
			// one.
			return this.page.Header.ModelHeaderFooter.PieceTable == this.RichEditControl.DocumentModel.ActivePieceTable;
		}
	}
}
