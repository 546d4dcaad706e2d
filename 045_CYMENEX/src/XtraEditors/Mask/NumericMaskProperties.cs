/*
 * Makes Numeric the default MaskType: the constructor writes the backing field,
 * ShouldSerializeMaskType reports true only for other types, ResetMaskType restores Numeric, and
 * the MaskType override only re-declares designer attributes.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace CYMENEX.XtraEditors.Mask {
    public class NumericMaskProperties : CYMENEX.XtraEditors.Mask.MaskProperties {
        public NumericMaskProperties() {
            this.fMaskType = CYMENEX.XtraEditors.Mask.MaskType.Numeric;
        }
        [Category("Mask"), RefreshProperties(RefreshProperties.All), Localizable(true)]
        public override CYMENEX.XtraEditors.Mask.MaskType MaskType { get { return base.MaskType; } set { base.MaskType = value; } }

        protected override bool ShouldSerializeMaskType() {
            return !this.MaskType.Equals(CYMENEX.XtraEditors.Mask.MaskType.Numeric);
        }
        protected override void ResetMaskType() {
            this.MaskType = CYMENEX.XtraEditors.Mask.MaskType.Numeric;
        }
    }
}
