/*
 * A base class for ribbon page groups whose buttons run commands on a RichEditControl. It exposes
 * the control through a property that is hidden from the designer and not serialized. It can also
 * load the group's default image by name, preferring an SVG image over a small bitmap.
 */
using CYMENEX.XtraBars.InternalCommands;
using CYMENEX.Utils.Svg;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Utils;
using System.ComponentModel;
using CYMENEX.XtraBars.Commands.Internal;
using CYMENEX.XtraBars.Commands.Ribbon;
namespace CYMENEX.IxriVik.UI {
    public abstract class RichEditControlRibbonPageGroup : ControlCommandBasedRibbonPageGroup<RichEditControl, Commands.RichEditCommandId> {
        protected RichEditControlRibbonPageGroup() : this(string.Empty) { }
        protected RichEditControlRibbonPageGroup(string text) : base(text) { }
        /// <summary>
        /// This tries the SVG image first and returns as soon as one is found, so a found SVG never
        /// also sets ImageOptions.Image. Only if no SVG is found does it fall back to the small
        /// bitmap.
        /// </summary>
        protected void LoadDefaultGroupImage(string pageGroupImageName) {
            SvgImage svgImage = ExternalResourceImageLoader.LoadSvgImage(pageGroupImageName);
            if(svgImage != null) {
                svgImage.Tag = BarCollectorBase.DefaultImageTag;
                this.ImageOptions.DefaultSvgImage = svgImage;
                return;
            }
            var image = ExternalResourceImageLoader.LoadSmallImage(pageGroupImageName);
            if (image != null) {
                image.Tag = BarCollectorBase.DefaultImageTag;
            }
            // This is assigned even when the bitmap lookup returned null, so a name with no image
            // of either kind sets Image to null.
            this.ImageOptions.Image = image;
        }
        #region Properties
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RichEditControl RichEditControl { get { return Control; } set { Control = value; } }
        #endregion
        /// <summary>
        /// This supplies RichEditCommandId.None to the generic base as its empty command id.
        /// </summary>
        protected override Commands.RichEditCommandId EmptyCommandId { get { return Commands.RichEditCommandId.None; } }
    }
}
