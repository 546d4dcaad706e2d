/*
 * Supplies editor settings for a SyntaxEdit. It builds a SyntaxEditViewInfo for drawing and
 * reports a fixed 10-point Consolas default font. It converts parsed edit values to CRLF line
 * breaks, and lazily creates scroll annotation options whose designer serialization depends on the
 * owning edit.
 */
using System.Drawing;
using System.ComponentModel;
using System.Security.Permissions;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Mask;
using CYMENEX.Utils;
using System.Windows.Forms;
using CYMENEX.XtraEditors.ViewInfo.StandardPainters;
using CYMENEX.XtraEditors.SyntaxEditor;
namespace CYMENEX.XtraEditors.Repository {
    [ToolboxItem(false)]
    public class RepositoryItemSyntaxEdit : RepositoryItemMemoEdit, IAppearanceOwner, IAppearanceDefaultFontProvider {
        internal static readonly Font defaultFont = new Font("Consolas", 10f, FontStyle.Regular);

        /// <summary>
        /// Every instance shares the one static font, and the setter discards whatever it is given,
        /// so this default cannot be replaced through the interface.
        /// </summary>
        Font IAppearanceDefaultFontProvider.DefaultFont {
            get { return defaultFont; }
            set {}
        }

        public override BaseEditViewInfo CreateViewInfo() {
            return new SyntaxEditViewInfo(this);
        }
        protected override AppearanceObject CreateAppearanceCore(string name) { 
            return new AppearanceObject(this, null, name);
        }
        SyntaxEdit OwnerEditCore { get { return OwnerEdit as SyntaxEdit; } }
        protected internal override object DoParseEditValue(object val, out bool handled) {
            string res = val as string;
            // Conversion happens only when the owner is a SyntaxEdit that is not in an internal
            // mask-box update and the converter reports that the text needs CRLF; otherwise the
            // text goes to the base parse unchanged.
            if (OwnerEditCore != null && !OwnerEditCore.IsMaskBoxUpdateInternal && LineBreakConverter.Default.ShouldConvertToCRLF(res)) {
                res = LineBreakConverter.Default.ConvertToCRLF(res);
            }
            return base.DoParseEditValue(res, out handled);
        }
        SyntaxEditScrollAnnotationsOptions scrollAnnotationsOptions = null;
        /// <summary>
        /// The decision is handed to the options object along with the owning SyntaxEdit, which is
        /// null when the owner is another editor type or absent.
        /// </summary>
        bool ShouldSerializeScrollAnnotationsOptions() { return ScrollAnnotationsOptions.ShouldSerializeInternal(OwnerEditCore); }
        void ResetScrollAnnotationsOptions() { ScrollAnnotationsOptions.Reset(); }
        [
        DXCategory("Appearance"),
        Description(""),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]
        public SyntaxEditScrollAnnotationsOptions ScrollAnnotationsOptions {
            get {
                // Created on first read, so callers never get null.
                if(scrollAnnotationsOptions == null)
                    scrollAnnotationsOptions = CreateScrollAnnotationsOptions();
                return scrollAnnotationsOptions;
            }
        }
        protected virtual SyntaxEditScrollAnnotationsOptions CreateScrollAnnotationsOptions() { 
            return new SyntaxEditScrollAnnotationsOptions(this); 
        }
    }
}
