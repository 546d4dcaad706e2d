/*
 * Adds a folder-browser style to the shared file-dialog properties. It also lists the settings in
 * constructor order for serialization.
 */
using System.ComponentModel;
using CYMENEX.XtraEditors;
using CYMENEX.Utils.Base;

namespace CYMENEX.Utils.Behaviors.Common {
    public sealed class OpenFolderBehaviorProperties : FileDialogBehaviorProperties, IOpenFolderBehaviorProperties {
        public OpenFolderBehaviorProperties() {
            // Stores Default as the style's default so it matches the DefaultValue attribute.
            SetDefaultValueCore("DialogStyle", CommonDialogs.FolderBrowserStyle.Default);
        }
        protected override IBaseProperties CloneCore() {
            // Returns a new instance with default values only.
            return new OpenFolderBehaviorProperties();
        }
        [DXCategory("Appearance")]
        [Description("")]
        [DefaultValue(CommonDialogs.FolderBrowserStyle.Default)]
        public CommonDialogs.FolderBrowserStyle DialogStyle {
            get { return GetValue<CommonDialogs.FolderBrowserStyle>("DialogStyle"); }
            set { SetValueCore("DialogStyle", value); }
        }
        protected internal override object[] GetSerializerParameters() {
            // Seven values with no dialog filter; the order matches the OpenFolderBehavior
            // constructor after the source type.
            return new object[] { ShowIcon, this.IconSize, DefaultImage, InvalidPathImage, Mode, Filter, DialogStyle };
        }
    }
}
