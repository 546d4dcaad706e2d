/*
 * Adds the open-file dialog's filter and style to the shared file-dialog properties. It also lists
 * all eight values in constructor order for serialization.
 */
using CYMENEX.XtraEditors;
using System.ComponentModel;
using CYMENEX.Utils.Base;

namespace CYMENEX.Utils.Behaviors.Common {
    public sealed class OpenFileBehaviorProperties : FileDialogBehaviorProperties, IOpenFileBehaviorProperties {
        public OpenFileBehaviorProperties() {
            // Registers Default as the DialogStyle default, so the stored value agrees with the
            // DefaultValue attribute below.
            SetDefaultValueCore("DialogStyle", CommonDialogs.FileBrowserStyle.Default);
        }
        [DXCategory("Appearance")]
        [Description("")]
        [DefaultValue(null)]
        public string DialogFilter {
            get { return GetValue<string>("DialogFilter"); }
            set { SetValueCore("DialogFilter", value); }
        }
        [DXCategory("Appearance")]
        [Description("")]
        [DefaultValue(CommonDialogs.FileBrowserStyle.Default)]
        public CommonDialogs.FileBrowserStyle DialogStyle {
            get { return GetValue<CommonDialogs.FileBrowserStyle>("DialogStyle"); }
            set { SetValueCore("DialogStyle", value); }
        }
        protected internal override object[] GetSerializerParameters() {
            // The order must match the OpenFileBehavior constructor parameters after the source
            // type, ending with dialog filter and then style.
            return new object[] { ShowIcon, this.IconSize, DefaultImage, InvalidPathImage, Mode, Filter, DialogFilter, DialogStyle };
        }
        protected override IBaseProperties CloneCore() {
            // Returns a fresh instance with defaults; current values are not copied.
            return new OpenFileBehaviorProperties();
        }
    }
}
