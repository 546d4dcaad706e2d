/*
 * Modifiers that apply paragraph formatting and tab stops, each reading a value from a paragraph,
 * merging values from several paragraphs and writing the new value back.
 * ParagraphPropertiesModifier writes only the properties whose Use flag is set, and its Merge
 * clears a flag wherever two paragraphs differ, so applying a merged value leaves those properties
 * alone. TabFormattingInfoModifier sets a paragraph's own tabs from the new tab set, adding
 * entries derived from the style's tabs, and also writes the document-wide default tab width.
 */
using System;
using CYMENEX.Office;
using CYMENEX.IxriVik.History;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Utils.Guard;
using CYMENEX.IxriVik.API.Internal;

namespace CYMENEX.IxriVik.Model {
	#region ParagraphPropertiesModifier
	public class ParagraphPropertiesModifier : MergedParagraphPropertyModifier<MergedParagraphProperties> {
		public ParagraphPropertiesModifier(MergedParagraphProperties newValue) : base(newValue) {
		}
		#region Overrides of ModifierBase<MergedParagraphProperties>
		public override MergedParagraphProperties GetParagraphPropertyValue(Paragraph paragraph) {
			return paragraph.GetMergedParagraphProperties();
		}
		public override void ModifyParagraph(Paragraph paragraph, ParagraphIndex paragraphIndex) {
			ParagraphFormattingInfo info = NewValue.Info;
			ParagraphFormattingOptions options = NewValue.Options;
			if (options.UseRightIndent)
				paragraph.RightIndent = info.RightIndent;
			if (options.UseLeftIndent)
				paragraph.LeftIndent = info.LeftIndent;
			// Indent type and amount are written together under one flag, and Merge keeps the flag
			// only when both match.
			if (options.UseFirstLineIndent) {
				paragraph.FirstLineIndentType = info.FirstLineIndentType;
				paragraph.FirstLineIndent = info.FirstLineIndent;
			}
			if (options.UseAlignment)
				paragraph.Alignment = info.Alignment;
			// Bidi levels are invalidated right after the direction changes, because they depend
			// on it.
			if (options.UseRightToLeft) {
				paragraph.RightToLeft = info.RightToLeft;
				paragraph.InvalidateBidiLevels();
			}
			if (options.UseSpacingAfter)
				paragraph.SpacingAfter = info.SpacingAfter;
			if (options.UseSpacingBefore)
				paragraph.SpacingBefore = info.SpacingBefore;
			if (options.UseLineSpacing) {
				paragraph.LineSpacingType = info.LineSpacingType;
				paragraph.LineSpacing = info.LineSpacing;
			}
			if (options.UseSuppressHyphenation)
				paragraph.SuppressHyphenation = info.SuppressHyphenation;
			if (options.UseSuppressLineNumbers)
				paragraph.SuppressLineNumbers = info.SuppressLineNumbers;
			if (options.UseContextualSpacing)
				paragraph.ContextualSpacing = info.ContextualSpacing;
			if (options.UsePageBreakBefore)
				paragraph.PageBreakBefore = info.PageBreakBefore;
			if (options.UseBeforeAutoSpacing)
				paragraph.BeforeAutoSpacing = info.BeforeAutoSpacing;
			if (options.UseAfterAutoSpacing)
				paragraph.AfterAutoSpacing = info.AfterAutoSpacing;
			if (options.UseKeepWithNext)
				paragraph.KeepWithNext = info.KeepWithNext;
			if (options.UseKeepLinesTogether)
				paragraph.KeepLinesTogether = info.KeepLinesTogether;
			if (options.UseWidowOrphanControl)
				paragraph.WidowOrphanControl = info.WidowOrphanControl;
			if (options.UseOutlineLevel)
				paragraph.OutlineLevel = info.OutlineLevel;
			if (options.UseShadingInfoIndex)
				paragraph.ShadingInfoIndex = info.ShadingInfoIndex;
		}
		/// <summary>
		/// The result starts from the left value's info and options; each Use flag is then ANDed
		/// with equality against the right value. Example: left indents 720 and 360 clear
		/// UseLeftIndent, so a later ModifyParagraph leaves every paragraph's left indent as is.
		/// </summary>
		public override MergedParagraphProperties Merge(MergedParagraphProperties leftValue, MergedParagraphProperties rightValue) {
			MergedParagraphProperties result = new MergedParagraphProperties(leftValue.Info, leftValue.Options);
			ParagraphFormattingOptions leftOptions = result.Options;
			ParagraphFormattingInfo leftInfo = result.Info;
			ParagraphFormattingInfo rightInfo = rightValue.Info;
			leftOptions.UseLeftIndent = leftOptions.UseLeftIndent && leftInfo.LeftIndent == rightInfo.LeftIndent;
			leftOptions.UseRightIndent = leftOptions.UseRightIndent && leftInfo.RightIndent == rightInfo.RightIndent;
			leftOptions.UseFirstLineIndent = leftOptions.UseFirstLineIndent && leftInfo.FirstLineIndent == rightInfo.FirstLineIndent && leftInfo.FirstLineIndentType == rightInfo.FirstLineIndentType;
			leftOptions.UseRightToLeft = leftOptions.UseRightToLeft && leftInfo.RightToLeft == rightInfo.RightToLeft;
			leftOptions.UseAlignment = leftOptions.UseAlignment && leftInfo.Alignment == rightInfo.Alignment;
			leftOptions.UseSpacingBefore = leftOptions.UseSpacingBefore && leftInfo.SpacingBefore == rightInfo.SpacingBefore;
			leftOptions.UseSpacingAfter = leftOptions.UseSpacingAfter && leftInfo.SpacingAfter == rightInfo.SpacingAfter;
			// Line spacing, like the first-line indent, needs both the amount and the type to
			// match.
			leftOptions.UseLineSpacing = leftOptions.UseLineSpacing && leftInfo.LineSpacing == rightInfo.LineSpacing && leftInfo.LineSpacingType == rightInfo.LineSpacingType;
			leftOptions.UseSuppressHyphenation = leftOptions.UseSuppressHyphenation && leftInfo.SuppressHyphenation == rightInfo.SuppressHyphenation;
			leftOptions.UseSuppressLineNumbers = leftOptions.UseSuppressLineNumbers && leftInfo.SuppressLineNumbers == rightInfo.SuppressLineNumbers;
			leftOptions.UseContextualSpacing = leftOptions.UseContextualSpacing && leftInfo.ContextualSpacing == rightInfo.ContextualSpacing;
			leftOptions.UsePageBreakBefore = leftOptions.UsePageBreakBefore && leftInfo.PageBreakBefore == rightInfo.PageBreakBefore;
			leftOptions.UseBeforeAutoSpacing = leftOptions.UseBeforeAutoSpacing && leftInfo.BeforeAutoSpacing == rightInfo.BeforeAutoSpacing;
			leftOptions.UseAfterAutoSpacing = leftOptions.UseAfterAutoSpacing && leftInfo.AfterAutoSpacing == rightInfo.AfterAutoSpacing;
			leftOptions.UseKeepWithNext = leftOptions.UseKeepWithNext && leftInfo.KeepWithNext == rightInfo.KeepWithNext;
			leftOptions.UseKeepLinesTogether = leftOptions.UseKeepLinesTogether && leftInfo.KeepLinesTogether == rightInfo.KeepLinesTogether;
			leftOptions.UseWidowOrphanControl = leftOptions.UseWidowOrphanControl && leftInfo.WidowOrphanControl == rightInfo.WidowOrphanControl;
			leftOptions.UseOutlineLevel = leftOptions.UseOutlineLevel && leftInfo.OutlineLevel == rightInfo.OutlineLevel;
			leftOptions.UseShadingInfoIndex = leftOptions.UseShadingInfoIndex && leftInfo.ShadingInfoIndex == rightInfo.ShadingInfoIndex;
			return result;
		}
		#endregion
	}
	#endregion
	#region TabFormattingInfoModifier
	public class TabFormattingInfoModifier : MergedParagraphPropertyModifier<TabFormattingInfo> {
		int newDefaultTabWidth;
		public TabFormattingInfoModifier(TabFormattingInfo newValue, int defaultTabWidth) : base(newValue) {
			NewDefaultTabWidth = defaultTabWidth;
		}
		public int NewDefaultTabWidth { get { return newDefaultTabWidth; } set { newDefaultTabWidth = value; } }
		#region Overrides of ModifierBase<MergedParagraphProperties<TabFormattingInfo>>
		public override TabFormattingInfo GetParagraphPropertyValue(Paragraph paragraph) {
			return paragraph.GetTabs();
		}
		public override void ModifyParagraph(Paragraph paragraph, ParagraphIndex paragraphIndex) {
			// The new tabs are combined with the paragraph's current own tabs and its style's
			// tabs, and the result replaces the own tabs.
			TabFormattingInfo newTabInfo = GetMergedTabInfo(NewValue, paragraph.GetOwnTabs(), paragraph.ParagraphStyle.GetTabs());
			paragraph.SetOwnTabs(newTabInfo);
			// The default tab width is a document setting, so it is written again for every
			// paragraph modified, and the last value wins.
			paragraph.DocumentModel.DocumentSettings.DefaultTabWidth = NewDefaultTabWidth;
		}
		/// <summary>
		/// TabFormattingInfo.Merge combines the new tabs with the style tabs; each tab in that
		/// result that is in neither the new set nor the old own tabs is appended as a new TabInfo
		/// with the same position, alignment and leader and the last argument true. The additions
		/// go into newTabInfo itself, which is then returned.
		/// </summary>
		protected internal TabFormattingInfo GetMergedTabInfo(TabFormattingInfo newTabInfo, TabFormattingInfo oldOwnTabInfo, TabFormattingInfo styleTabInfo) {
			TabFormattingInfo deletedTabs = TabFormattingInfo.Merge(newTabInfo, styleTabInfo, false);
			// The count is read once into i before the loop, so it is fixed for the whole loop.
			for (int i = deletedTabs.Count, counter = 0; counter < i; counter++) {
				TabInfo deletedTab = deletedTabs[counter];
				if (!newTabInfo.Contains(deletedTab) && !oldOwnTabInfo.Contains(deletedTab))
					newTabInfo.Add(new TabInfo(deletedTab.Position, deletedTab.Alignment, deletedTab.Leader, true));
			}
			return newTabInfo;
		}
		public override TabFormattingInfo Merge(TabFormattingInfo leftValue, TabFormattingInfo rightValue) {
			// The cast selects the Equals(object) overload; equal sets give a clone of the left
			// value, any difference gives an empty tab set.
			if (leftValue.Equals((object)rightValue))
				return leftValue.Clone();
			return new TabFormattingInfo();
		}
		#endregion
	}
	#endregion
}
