/*
 * Names the commands of HTML-like string markup, covering tags and character escapes alike.
 */
namespace CYMENEX.Utils.Text.Internal {
    public enum HtmlStringCommand {
        /// <summary>
        /// This is the first member, so default(HtmlStringCommand) and zero both mean Unknown.
        /// </summary>
        Unknown,
        Br,
        B,
        I,
        U,
        S,
        R,
        Nbsp,
        Sub,
        Sup,
        Href,
        ForeColor,
        BackColor,
        Size,
        Image,
        Font,
        P,
        Div,
        A,
        Greater,
        Less
    }

}
