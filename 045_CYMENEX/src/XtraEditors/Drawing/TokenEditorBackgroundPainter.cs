/*
 * Paints the token editor's background. The skin lookup ignores the provider passed in and asks
 * the token view info for its background element, based on the view info's own look and feel.
 */
using CYMENEX.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors;
using CYMENEX.XtraEditors.TextEditController;
using CYMENEX.XtraEditors.ViewInfo;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.Drawing
{
    public class TokenEditorBackgroundPainter : EditorBackgroundPainter
    {
        public TokenEditorBackgroundPainter(TokenEditViewInfo vi): base(vi)
        {

        }

        /// <summary>
        /// The `as` cast gives null when the base view info is not a TokenEditViewInfo.
        /// </summary>
        private new TokenEditViewInfo ViewInfo { get { return base.ViewInfo as TokenEditViewInfo; } }

        protected override SkinElement GetSkinTextEdit(ISkinProvider provider)
        {
            return ViewInfo.GetBackgroundSkinElement(ViewInfo.LookAndFeel, true);
        }
    }
}
