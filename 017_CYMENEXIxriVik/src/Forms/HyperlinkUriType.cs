/*
 * Kind of hyperlink target: none, a URL, or an anchor.
 */
namespace CYMENEX.IxriVik.Forms {
    #region HyperlinkUriType
    public enum HyperlinkUriType {
        None,
        Url,
        Anchor
    }
    #endregion
}
