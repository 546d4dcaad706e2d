/*
 * Identifiers for the layout designer's localizable strings: form captions, buttons, page and
 * group titles, and option labels.
 */
namespace CYMENEX.XtraGrid.Views.Layout.Designer {
	using CYMENEX.XtraGrid;
	using CYMENEX.XtraGrid.Views.Layout;

	/// <summary>
	/// Internal, so only this assembly can use these IDs. Each member is a key, not the text
	/// itself. Implicit values follow declaration order, so inserting a member renumbers the ones
	/// after it.
	/// </summary>
	internal enum CustomizationStringID {
		CustomizationFormCaption,
		CustomizationFormDescription,
		ModifiedMessage,
		ButtonOk,
		ButtonCancel,
		ButtonApply,
		ButtonPreview,
		ButtonSaveLayout,
		ButtonLoadLayout,
		ButtonCustomizeShow,
		ButtonCustomizeHide,
		ButtonReset,
		ButtonShrinkToMinimum,
		PageTemplateCard,
		PageViewLayout,
		GroupCustomization,
		GroupCaptions,
		GroupIndents,
		GroupHiddenItems,
		GroupTreeView,
		GroupPropertyGrid,
		LabelTextIndent,
		LabelPadding,
		LabelSpacing,
		LabelCaptionLocation,
		LabelGroupCaptionLocation,
		LabelTextAlignment,
		GroupView,
		GroupLayout,
		GroupCards,
		GroupFields,
		LabelShowLines,
		LabelShowHeaderPanel,
		LabelShowFilterPanel,
		LabelScrollVisibility,
		LabelViewMode,
		LabelCardArrangeRule,
		LabelCardEdgeAlignment,
		IntervalsGroup,
		LabelHorizontal,
		LabelVertical,
		LabelShowCardCaption,
		LabelShowCardExpandButton,
		LabelShowCardBorder,
		LabelAllowFieldHotTracking,
		LabelShowFieldBorder,
		LabelShowFieldHint
	}
}
