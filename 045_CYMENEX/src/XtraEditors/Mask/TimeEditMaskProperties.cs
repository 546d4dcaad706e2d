/*
 * Date-time mask properties with "T" as the default edit mask. The constructor sets it, EditMask
 * is serialized only when it differs, reset restores "T", and the override only adds designer
 * attributes.
 */
using System.ComponentModel;

namespace CYMENEX.XtraEditors.Mask {
    public class TimeEditMaskProperties : DateTimeMaskProperties {
        public TimeEditMaskProperties() {
            this.fEditMask = "T";
        }
        protected override bool ShouldSerializeEditMask() {
            return EditMask != "T";
        }
        protected override void ResetEditMask() {
            EditMask = "T";
        }
        [RefreshProperties(RefreshProperties.All)]
        [Localizable(true)]
        [Category("Mask")]
        public override string EditMask {
            get {
                return base.EditMask;
            }
            set {
                base.EditMask = value;
            }
        }
    }
}
