/*
 * Shared settings for path-completion behaviors: whether to complete files, directories or both,
 * and a search pattern for the listing. Values are stored by name through the property store.
 */
using CYMENEX.XtraEditors;
using System.ComponentModel;
using CYMENEX.Utils.Base;

namespace CYMENEX.Utils.Behaviors.Common {
    public abstract class PathCompletionBehaviorProperties : FileIconBehaviorProperties, IPathCompletionBehaviorProperties {
        public PathCompletionBehaviorProperties() {
            // FilesAndDirectories is registered as the default so it agrees with the DefaultValue
            // attribute.
            SetDefaultValueCore("Mode", CompletionMode.FilesAndDirectories);
        }
        [DXCategory("Behavior")]
        [Description("")]
        [DefaultValue(CompletionMode.FilesAndDirectories)]
        public CompletionMode Mode {
            get { return GetValue<CompletionMode>("Mode"); }
            set { SetValueCore("Mode", value); }
        }
        [DXCategory("Behavior")]
        [Description("")]
        [DefaultValue(null)]
        public string Filter {
            get { return GetValue<string>("Filter"); }
            // A null or empty filter, or one that is not valid, makes the completion search use
            // "*".
            set { SetValueCore("Filter", value); }
        }
        protected internal override object[] GetSerializerParameters() {
            // Five values, starting with icon size; the derived file and folder dialog properties
            // put ShowIcon in front of these.
            return new object[] { this.IconSize, DefaultImage, InvalidPathImage, Mode, Filter };
        }
    }
}
