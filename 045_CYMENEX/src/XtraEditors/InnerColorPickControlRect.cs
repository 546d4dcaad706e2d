/*
 * Layout rectangles of the inner color pick control: buttons with their captions and glyph, and
 * the captions, caption texts and contents of the theme, standard and recent groups.
 */
namespace CYMENEX.XtraEditors
{
    public enum InnerColorPickControlRect
    {
        AutomaticButtonBounds,
        MoreButtonBounds,
        ThemeGroupCaptionBounds,
        ThemeGroupContentBounds,
        StandardGroupCaptionBounds,
        StandardGroupContentBounds,
        AutomaticButtonCaptionBounds,
        MoreButtonCaptionBounds,
        ThemeGroupCaptionTextBounds,
        StandardGroupCaptionTextBounds,
        AutomaticColorItemBounds,
        MoreButtonGlyphBounds,
        RecentGroupCaptionBounds,
        RecentGroupCaptionTextBounds,
        RecentGroupContentBounds,
    }
}
