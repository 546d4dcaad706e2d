/*
 * Image options for a tab page that add a glyph skinning flag and a padding to those of
 * ImageCollectionImageOptions. The image collection comes from the owning page, and changes are
 * reported back to it. Assign, reset and serialization are extended to cover the two extra values.
 */
using System.ComponentModel;
using System.Windows.Forms;
using CYMENEX.Utils;
using CYMENEX.Utils.DPI;

namespace CYMENEX.XtraTab {
    public class XtraTabPageImageOptions : ImageCollectionImageOptions {
        XtraTabPage owner;
        public XtraTabPageImageOptions(XtraTabPage owner) {
            this.owner = owner;
        }
        /// <summary>
        /// Dropping the owner makes later image lookups return null and turns change notifications
        /// into no-ops.
        /// </summary>
        protected override void OnDisposing() {
            base.OnDisposing();
            owner = null;
        }
        protected override object GetImageCollection() {
            if(owner == null)
                return null;
            return owner.Images;
        }
        /// <summary>
        /// The base handling runs first, then the page is told its image options changed.
        /// </summary>
        protected override void OnObjectChanged(string propertyName, bool imageSizeChanged = false) {
            base.OnObjectChanged(propertyName, imageSizeChanged);
            if(owner != null)
                owner.OnImageOptionsChanged();
        }
        protected virtual void NotifyPageChanged(){
            if(owner != null)
                owner.OnPageChanged();
        }
        DefaultBoolean allowGlyphSkinningCore = DefaultBoolean.Default;
        [Description(""), Category("Behavior"),
        DefaultValue(DefaultBoolean.Default)]
        public DefaultBoolean AllowGlyphSkinning {
            get { return allowGlyphSkinningCore; }
            // NotifyPageChanged is handed to SetValue so the owning page can be told of the
            // change.
            set { SetValue(ref allowGlyphSkinningCore, value, "AllowGlyphSkinning", NotifyPageChanged); }
        }
        Padding paddingCore = Padding.Empty;
        [Description(""), Category("Appearance")]
        public Padding Padding {
            get { return paddingCore; }
            set { SetValue(ref paddingCore, value, "Padding", NotifyPageChanged); }
        }
        bool ShouldSerializePadding() { return Padding != Padding.Empty; }
        void ResetPadding() { Padding = Padding.Empty; }
        /// <summary>
        /// The two extra values are copied only when the source is also a tab page options object,
        /// and they are written to the fields directly, bypassing SetValue.
        /// </summary>
        protected override void AssignCore(ImageOptions source) {
            base.AssignCore(source);
            XtraTabPageImageOptions options = source as XtraTabPageImageOptions;
            if(options != null) {
                allowGlyphSkinningCore = options.AllowGlyphSkinning;
                paddingCore = options.Padding;
            }
        }
        protected override void ResetCore() {
            base.ResetCore();
            allowGlyphSkinningCore = DefaultBoolean.Default;
            paddingCore = Padding.Empty;
        }
        /// <summary>
        /// Serialization is needed when the base requires it or either extra value differs from its
        /// default.
        /// </summary>
        protected override bool ShouldSerializeCore() {
            return base.ShouldSerializeCore() || AllowGlyphSkinning != DefaultBoolean.Default ||
                ShouldSerializePadding();
        }
        /// <summary>
        /// Writes the field directly, so no change notification is raised for the scaled padding.
        /// </summary>
        public void ScalePadding(ScaleHelper scaleHelper){
            paddingCore = scaleHelper.ScalePadding(paddingCore);
        }
    }
}
