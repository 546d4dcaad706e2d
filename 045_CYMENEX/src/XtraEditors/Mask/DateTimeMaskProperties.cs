/*
 * Mask property sets whose defaults differ from the base MaskProperties. DateTimeMaskProperties
 * starts with MaskType.DateTime and treats that value as its default, so ShouldSerializeMaskType
 * reports true only for other types and ResetMaskType restores DateTime. DateEditMaskProperties
 * builds on it with an edit mask of "d" and the same serialize-if-different and reset pair. The
 * overridden properties only forward to the base and re-declare the designer attributes.
 */
using System;
using System.ComponentModel;

namespace CYMENEX.XtraEditors.Mask {
    public class DateTimeMaskProperties : global::CYMENEX.XtraEditors.Mask.MaskProperties {
        public DateTimeMaskProperties() {
            this.fMaskType = global::CYMENEX.XtraEditors.Mask.MaskType.DateTime;
        }
        [Category("Mask"), RefreshProperties(RefreshProperties.All), Localizable(true)]
        public override CYMENEX.XtraEditors.Mask.MaskType MaskType { get { return base.MaskType; } set { base.MaskType = value; } }
        protected override bool ShouldSerializeMaskType() {
            return !this.MaskType.Equals(CYMENEX.XtraEditors.Mask.MaskType.DateTime);
        }
        protected override void ResetMaskType() {
            this.MaskType = CYMENEX.XtraEditors.Mask.MaskType.DateTime;
        }
    }
    public class DateEditMaskProperties : DateTimeMaskProperties {
        public DateEditMaskProperties() {
            this.fEditMask = "d";
        }
        protected override bool ShouldSerializeEditMask() {
            return EditMask != "d";
        }
        protected override void ResetEditMask() {
            EditMask = "d";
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
