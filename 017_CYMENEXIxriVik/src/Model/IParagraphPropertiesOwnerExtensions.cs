/*
 * Extension methods on IParagraphPropertiesOwner work out a paragraph's effective formatting by
 * merging several sources in a fixed order: its own list level, its paragraph style, the table
 * cell, the table or a given table style, and then the document defaults. List membership is found
 * in two steps. The owner's own numbering index is used when it names a real list or is explicitly
 * NoNumberingList; otherwise the style's index is used. The same list and level lookup supplies
 * both paragraph properties and tabs. Frame properties fall back to one shared default when an
 * enclosing table has rows with different frames.
 */
using System;
using System.Diagnostics;
namespace CYMENEX.IxriVik.Model {
	public static class IParagraphPropertiesOwnerExtensions {
		/// <summary>
		/// This overload passes the table style's conditional properties, or null when tableStyle
		/// is null.
		/// </summary>
		public static MergedParagraphProperties GetParentMergedWithTableStyleParagraphProperties(this IParagraphPropertiesOwner owner, TableCell cell, bool useSpecialTableStyle, TableStyle tableStyle) {
			return GetParentMergedWithTableStyleParagraphProperties(owner, cell, useSpecialTableStyle, tableStyle, tableStyle?.ConditionalStyleProperties);
		}
		public static MergedParagraphProperties GetParentMergedWithTableStyleParagraphProperties(this IParagraphPropertiesOwner owner, TableCell cell, bool useSpecialTableStyle, TableStyle tableStyle, TableConditionalStyleProperties conditionalStyleProperties) {
			ParagraphStyle style = owner.ParagraphStyle;
			ParagraphPropertiesMerger merger;
			// This is non-null only when the owner itself names a list, not when the list is
			// inherited from its style.
			ParagraphProperties listLevelParagraphProperties = GetOwnListLevelParagraphProperties(owner);
			if (listLevelParagraphProperties != null) {
				Debug.Assert(IsInNonStyleList(owner));
				merger = new ParagraphPropertiesMerger(listLevelParagraphProperties);
				merger.Merge(style.GetMergedParagraphProperties(ParagraphPropertiesMergerFlags.None)); 
			}
			else {
				// If the owner explicitly opts out with NoNumberingList, IgnoreNumbering drops the
				// numbering that would come from the style. Other own values below MinValue keep
				// the style's numbering.
				ParagraphPropertiesMergerFlags flags = (GetOwnNumberingListIndex(owner) == NumberingListIndex.NoNumberingList) ? ParagraphPropertiesMergerFlags.IgnoreNumbering : ParagraphPropertiesMergerFlags.None;
				merger = new ParagraphPropertiesMerger(style.GetMergedParagraphProperties(flags));
			}
			// Cell properties are merged before table properties. When useSpecialTableStyle is
			// true, the given tableStyle replaces the table's own style. If that tableStyle is
			// null, only the cell's properties are merged.
			if (cell != null) {
				merger.Merge(cell.GetMergedParagraphProperties());
				if (!useSpecialTableStyle)
					merger.Merge(cell.Table.GetMergedParagraphProperties(cell));
				else if (tableStyle != null)
					merger.Merge(cell.Table.GetMergedParagraphProperties(tableStyle, cell, conditionalStyleProperties));
			}
			// Document defaults are merged last, after every more specific source.
			merger.Merge(owner.DocumentModel.DefaultParagraphProperties);
			return merger.MergedProperties;
		}
		/// <summary>
		/// When listIndex is NoNumberingList, the list is taken from the paragraph style. If the
		/// style has no real list either, the result is false.
		/// </summary>
		public static bool ShouldExportNumbering(this IParagraphPropertiesOwner owner, NumberingListIndex listIndex) {
			DocumentModel documentModel = owner.DocumentModel;
			NumberingOptions numberingOptions = documentModel.DocumentCapabilities.Numbering;
			NumberingType listType;
			if (listIndex == NumberingListIndex.NoNumberingList) {
				NumberingListIndex numberingListIndex = owner.ParagraphStyle.GetNumberingListIndex();
				if (numberingListIndex >= NumberingListIndex.MinValue)
					listType = NumberingListHelper.GetListType(documentModel.NumberingLists[numberingListIndex]);
				else
					return false;
			}
			else
				listType = NumberingListHelper.GetListType(documentModel.NumberingLists[listIndex]);
			// Any list type other than Bullet or Simple is checked against the multi-level option.
			switch (listType) {
				case NumberingType.Bullet:
					return numberingOptions.BulletedAllowed;
				case NumberingType.Simple:
					return numberingOptions.SimpleAllowed;
				default:
					return numberingOptions.MultiLevelAllowed;
			}
		}
		/// <summary>
		/// Looks only at the owner's own index and ignores any list that comes from the style.
		/// </summary>
		public static bool IsInNonStyleList(this IParagraphPropertiesOwner owner) {
			return owner.NumberingListIndex >= NumberingListIndex.MinValue;
		}
		public static bool IsInList(this IParagraphPropertiesOwner owner) {
			NumberingListIndex numberingListIndex = GetNumberingListIndex(owner);
			return numberingListIndex >= NumberingListIndex.MinValue;
		}
		public static NumberingListIndex GetOwnNumberingListIndex(this IParagraphPropertiesOwner owner) {
			return owner.NumberingListIndex; 
		}
		public static NumberingListIndex GetNumberingListIndex(this IParagraphPropertiesOwner owner) {
			NumberingListIndex numberingListIndex = owner.NumberingListIndex;
			// NoNumberingList is returned as it is, so an explicit opt-out blocks the style's
			// list. Any other value below MinValue defers to the style.
			if (numberingListIndex >= NumberingListIndex.MinValue || numberingListIndex == NumberingListIndex.NoNumberingList)
				return numberingListIndex;
			else
				return owner.ParagraphStyle.GetNumberingListIndex();
		}
		public static int GetListLevelIndex(this IParagraphPropertiesOwner owner) {
			// The level index comes from the owner only when the owner has its own list. Otherwise
			// the style's level index is used, including when the owner opted out of numbering.
			if(GetOwnNumberingListIndex(owner) >= NumberingListIndex.MinValue)
				return owner.ListLevelIndex;
			else {				
				return owner.ParagraphStyle.GetListLevelIndex();
			}
		}
		public static int GetOwnListLevelIndex(this IParagraphPropertiesOwner paragraphPropertiesOwner) {
			return paragraphPropertiesOwner.ListLevelIndex;
		}
		public static ParagraphProperties GetOwnListLevelParagraphProperties(this IParagraphPropertiesOwner owner) {
			// Both conditions hold exactly when the owner's own index is a real list, because
			// GetNumberingListIndex then returns that same index.
			if (!IsInList(owner) || !IsInNonStyleList(owner))
				return null;
			else
				return GetListLevelParagraphProperties(owner);
		}
		public static ParagraphProperties GetListLevelParagraphProperties(this IParagraphPropertiesOwner owner) {
			if (!IsInList(owner))
				return null;
			else {
				NumberingList list = owner.DocumentModel.NumberingLists[GetNumberingListIndex(owner)];
				IListLevel level = list.Levels[GetListLevelIndex(owner)];
				return level.ParagraphProperties;
			}
		}
		/// <summary>
		/// Returns -1 when the owner has no own list-level properties. This value serves as one of
		/// the cache keys below.
		/// </summary>
		internal static int GetOwnListLevelParagraphPropertiesIndex(IParagraphPropertiesOwner owner) {
			ParagraphProperties paragraphProperties = GetOwnListLevelParagraphProperties(owner);
			if (paragraphProperties != null)
				return paragraphProperties.Index;
			else
				return -1;
		}
		/// <summary>
		/// A single shared instance, returned by the frame methods below whenever frame properties
		/// cannot or need not be merged.
		/// </summary>
		static readonly DefaultMergedFrameProperties DefaultMergedFrameProperties = new DefaultMergedFrameProperties();
		/// <summary>
		/// The cache counts as valid only if ParagraphPropertiesIndex is negative and the style,
		/// own list-level and table style indices all match. On a mismatch it stores the current
		/// keys, resets the index to -1 and returns false so the caller recomputes. A repeat call
		/// with unchanged keys then returns true.
		/// </summary>
		public static bool TryUseParentMergedCachedResult(this IParagraphPropertiesOwner owner, ParagraphMergedParagraphPropertiesCachedResult cachedResult, int tableStyleIndex) {
			int ownListLevelParagraphPropertiesIndex = GetOwnListLevelParagraphPropertiesIndex(owner);
			bool isCachedResultValid = cachedResult.ParagraphPropertiesIndex < 0 &&
				cachedResult.ParagraphStyleIndex == owner.ParagraphStyleIndex &&
				cachedResult.OwnListLevelParagraphPropertiesIndex == ownListLevelParagraphPropertiesIndex &&
				cachedResult.TableStyleParagraphPropertiesIndex == tableStyleIndex;
			if (isCachedResultValid)
				return true;
			else {
				cachedResult.ParagraphPropertiesIndex = -1;
				cachedResult.ParagraphStyleIndex = owner.ParagraphStyleIndex;
				cachedResult.OwnListLevelParagraphPropertiesIndex = ownListLevelParagraphPropertiesIndex;
				cachedResult.TableStyleParagraphPropertiesIndex = tableStyleIndex;
				return false;
			}
		}
		#region FrameProperties
		public static MergedFrameProperties GetMergedFrameProperties(this IParagraphPropertiesOwner owner, TableCell cell) {
			// When the owner has its own frame properties, the table check is skipped and only the
			// style is merged, without the document defaults.
			if (owner.FrameProperties != null) {
				if (owner.FrameProperties.Index == 1)
					return DefaultMergedFrameProperties;
				else {
					FramePropertiesMerger merger = new FramePropertiesMerger(owner.FrameProperties);
					merger.Merge(owner.ParagraphStyle.GetMergedFrameProperties());
					return merger.MergedProperties;
				}
			}
			else {
				// Without own frame properties, the style's frames are used only if no enclosing
				// table blocks them.
				MergedFrameProperties result = owner.ParagraphStyle.GetMergedFrameProperties();
				return CanUseFrameProperties(result, cell) ? result : DefaultMergedFrameProperties;
			}
		}
		public static MergedFrameProperties GetParentMergedFrameProperties(this IParagraphPropertiesOwner owner, TableCell cell) {
			// Unlike GetMergedFrameProperties, this ignores the owner's own frame properties and
			// adds the document defaults.
			MergedFrameProperties parentMergedProperties = GetParentMergedFramePropertiesCore(owner);
			return CanUseFrameProperties(parentMergedProperties, cell) ? parentMergedProperties : DefaultMergedFrameProperties;
		}
		static MergedFrameProperties GetParentMergedFramePropertiesCore(IParagraphPropertiesOwner owner) {
			FramePropertiesMerger merger = new FramePropertiesMerger(owner.ParagraphStyle.GetMergedFrameProperties());
			merger.Merge(owner.DocumentModel.DefaultFrameProperties);
			return merger.MergedProperties;
		}
		/// <summary>
		/// Null properties, or properties that are not a paragraph frame, are always usable.
		/// Otherwise the loop walks outward through nested tables using ParentCell. For example, a
		/// paragraph frame in an inner table whose outer table has rows with different frames
		/// yields false.
		/// </summary>
		static bool CanUseFrameProperties(MergedFrameProperties properties, TableCell cell) {
			if (properties != null && properties.IsParagraphFrame) {
				while (cell != null) {
					if (cell.Table.ContainsRowsWithDifferentFrames)
						return false;
					cell = cell.Table.ParentCell;
				}
			}
			return true;
		}
		#endregion
		#region Tabs
		public static TabFormattingInfo GetMergedTabs(this IParagraphPropertiesOwner owner) {
			// The owner's own tabs are merged with the tabs inherited from the list level and the
			// style.
			return TabFormattingInfo.Merge(owner.Tabs.GetTabs(), GetParentTabs(owner), false);
		}
		public static TabFormattingInfo GetParentTabs(this IParagraphPropertiesOwner owner) {
			TabFormattingInfo styleTabs = owner.ParagraphStyle.GetAllTabs();
			TabFormattingInfo listLevelTabs = GetListLevelTabs(owner);
			// List-level tabs are combined with the style's GetAllTabs. Without them, the style's
			// GetTabs is returned instead.
			if (listLevelTabs != null && listLevelTabs.Count > 0)
				return TabFormattingInfo.Merge(listLevelTabs, styleTabs, false);
			else
				return owner.ParagraphStyle.GetTabs();
		}
		public static TabFormattingInfo GetListLevelTabs(this IParagraphPropertiesOwner owner) {
			if (!IsInList(owner))
				return null;
			else {
				// This uses the same list and level lookup as GetListLevelParagraphProperties, so
				// both follow the same inheritance rules.
				NumberingList list = owner.DocumentModel.NumberingLists[GetNumberingListIndex(owner)];
				IListLevel level = list.Levels[GetListLevelIndex(owner)];
				return level.Tabs.Info;
			}
		}
		#endregion
		public static MergedCharacterProperties GetMergedCharacterProperties(this IParagraphPropertiesOwner owner, bool useSpecialTableStyle, TableCell cell, TableStyle tableStyle, TableConditionalStyleProperties conditionalStyleProperties, CharacterPropertiesMergerFlags flags) {
			// Unlike paragraph properties, character properties start from the style and take no
			// list-level layer.
			CharacterPropertiesMerger merger = new CharacterPropertiesMerger(owner.DocumentModel, owner.ParagraphStyle.GetMergedCharacterProperties());
			if (cell != null) {
				merger.Merge(cell.GetMergedCharacterProperties());
				if (!useSpecialTableStyle)
					merger.Merge(cell.Table.GetMergedCharacterProperties(cell));
				else if (tableStyle != null)
					merger.Merge(cell.Table.GetMergedCharacterProperties(cell, tableStyle, conditionalStyleProperties));
			}
			// Defaults are merged after the table sources, and theme fonts are resolved last, once
			// every source has been merged.
			merger.MergeWithDefaults();
			merger.ResolveThemeFonts(flags);
			return merger.MergedProperties;
		}
	}
}
