/*
 * Extends the form HTML graphics cache with the look-and-feel passed at construction, one button
 * painter created per cache, and a typed view of the base form painter.
 */
using System.Windows.Forms;
using CYMENEX.Utils.DirectXForm.Html;
using CYMENEX.Utils.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors.Drawing;

namespace CYMENEX.XtraEditors
{
    public class HtmlMessageBoxFormGraphicsCache : FormHtmlGraphicsCache
    {
        UserLookAndFeel lookAndFeel;

        public HtmlMessageBoxFormGraphicsCache(GraphicsCache cache, Utils.DirectXForm.Painter.DirectXFormPainterBase painter,
            UserLookAndFeel lookAndFeel) : base(cache, painter, lookAndFeel) 
        {
            this.lookAndFeel = lookAndFeel;
            buttonPainter = new BaseButtonPainter();
        }

        public UserLookAndFeel LookAndFeel
        {
            get { return lookAndFeel; }
        }

        public HtmlMessageBoxFormPainter FormPainter
        {
            // Returns null when the base painter is not an HtmlMessageBoxFormPainter, because the
            // as cast does not throw.
            get { return base.FormPainter as HtmlMessageBoxFormPainter; }
        }

        BaseButtonPainter buttonPainter;
        public BaseButtonPainter ButtonPainter
        {
            get { return buttonPainter; }
        }
    }
}
