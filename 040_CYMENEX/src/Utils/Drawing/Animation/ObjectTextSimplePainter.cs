/*
 * Paints text by calling a delegate stored in the args, with the graphics cache and an opaque text
 * object, and draws nothing when no delegate is set.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace CYMENEX.Utils.Drawing.Animation 
{
    public class ObjectTextSimplePainter : ObjectPainter {
        public override void DrawObject(ObjectInfoArgs e) {
            // The direct cast throws when the args are of any other type.
            ObjectTextSimpleInfoArgs ex = (ObjectTextSimpleInfoArgs)e;
            if(ex.DrawTextMethod != null) 
                ex.DrawTextMethod(e.Cache, ex.TextInfo);
        }
    }

    public class ObjectTextSimpleInfoArgs : ObjectInfoArgs {

        /// <summary>
        /// Both values are fixed at construction and exposed read-only.
        /// </summary>
        public ObjectTextSimpleInfoArgs(DrawTextInvoker drawTextMethod, object textInfo) {
            this.drawTextMethod = drawTextMethod;
            this.textInfo = textInfo;
        }
        private DrawTextInvoker drawTextMethod;
        public DrawTextInvoker DrawTextMethod { get { return drawTextMethod; } }

        private object textInfo;
        public object TextInfo { get { return textInfo; } }
    }
}
