/*
 * Controller for multi-line text editing: it reports Multiline as true and plugs in a
 * memo-specific embedded look-and-feel whose skin lookups prefer memo elements and fall back to
 * text-edit ones.
 */
using System.Runtime.CompilerServices;
using CYMENEX.XtraEditors.TextEditController.LookAndFeel;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.Skins;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors.TextEditController
{
    public class MultilineTextEditController : TextEditController
    {
        public MultilineTextEditController(ITextEditControllerOwner owner) : base(owner)
        {
        }

        public override bool Multiline
        {
            get
            {
                return true;
            }
        }

        protected override TextEditEmbeddedLookAndFeel CreateElementsLookAndFeel()
        {
            return new MemoEditEmbeddedLookAndFeel(this);
        }
    }

    internal class MemoEditEmbeddedLookAndFeel : TextEditEmbeddedLookAndFeel
    {
        public MemoEditEmbeddedLookAndFeel(MultilineTextEditController controller) : base(controller)
        {
        }

        /// <summary>
        /// Uses the skin's memo element when the active skin defines one, otherwise the base
        /// background element.
        /// </summary>
        protected override SkinElement GetBackgroundElementCore(ISkinProvider provider)
        {
            SkinElement e = EditorsSkins.GetSkin(provider)[EditorsSkins.SkinMemoEdit];
            return (e == null) ? base.GetBackgroundElementCore(provider) : e;
        }

        /// <summary>
        /// Padding is read from the given element first; only when that result is empty is the
        /// text-edit skin element read for the same option, so a skin without memo padding still
        /// gets text-box padding.
        /// </summary>
        protected override SkinPaddingEdges GetPaddingEdgesCore(SkinElement element, string optName)
        {
            SkinPaddingEdges result = base.GetPaddingEdgesCore(element, optName);
            if (!result.IsEmpty)
            {
                return result;
            }
            element = EditorsSkins.GetSkin(Controller.LookAndFeel)[EditorsSkins.SkinTextEdit];
            return base.GetPaddingEdgesCore(element, optName);
        }
    }
}
