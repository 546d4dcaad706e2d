/*
 * Holds the magnifier settings for this editor library, adding editor-button image options on top
 * of the shared magnifier properties. GetSerializerParameters lists its values in the same order
 * as MagnifierBehavior's constructor arguments after the source type.
 */
namespace CYMENEX.XtraEditors.Behaviors {
    using CYMENEX.Utils;
    using CYMENEX.Utils.Base;
    using CYMENEX.Utils.Behaviors;
    using CYMENEX.Utils.Behaviors.Common;
    using CYMENEX.XtraEditors.Controls;
    using System.ComponentModel;

    public sealed class MagnifierBehaviorProperties : MagnifierBehaviorPropertiesBase {
        public MagnifierBehaviorProperties() {
            // Registers a new EditorButtonImageOptions as the default stored under the
            // "ImageOptions" key, which the ImageOptions getter reads.
            SetDefaultValueCore("ImageOptions", new EditorButtonImageOptions());
        }

        [Description(""), DXCategory(CategoryName.Options)]
        public EditorButtonImageOptions ImageOptions { get { return GetValue<EditorButtonImageOptions>("ImageOptions"); } }

        protected override ImageOptions ImageOptionsCore { get { return ImageOptions; } }

        protected sealed override IBaseProperties CloneCore() {
            return new MagnifierBehaviorProperties();
        }
        protected override object[] GetSerializerParameters() {
            return new object[] { ImageOptions, InitialZoomFactor, CloseOnMouseClick, PickColorToClipboard, ColorFormat, ShowPixelGrid };
        }
    }
}
