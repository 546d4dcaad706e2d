/*
 * Holds the seven settings of a horizontal rule drawing as a mutable value object: position
 * alignment, relative size, three flags and two integer dimensions. Clone builds an empty instance
 * and fills it through CopyFrom, so both routes copy the same fields. Equals, GetHashCode and the
 * equality operators all compare that same set of seven properties, which keeps equal instances
 * hashing alike.
 */
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Layout;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Export;
using CYMENEX.Office.Export.OpenXml;
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.IxriVik.Model {
    public class HorizontalLineInfo : ICloneable<HorizontalLineInfo>, ISupportsCopyFrom<HorizontalLineInfo>, ISupportsSizeOf {
        /// <summary>
        /// Leaves every property at its default: zero for the integers, false for the flags and the
        /// default value of the alignment and size types.
        /// </summary>
        public HorizontalLineInfo() {
        }
        public HorizontalLineInfo(DrawingObjectHorizontalPositionAlignment alignment, DrawingObjectRelativeHorizontalSize relativeHorizontalSize, bool horizontalRuleStandardDisplay,
             bool horizontalRule, bool noShade, int dxHeight, int dxWidth) {
            this.HorizontalPositionAlignment = alignment;
            this.RelativeHorizontalSize = relativeHorizontalSize;
            this.HorizontalRuleStandardDisplay = horizontalRuleStandardDisplay;
            this.HorizontalRule = horizontalRule;
            this.NoShade = noShade;
            this.DxHeight = dxHeight;
            this.DxWidth = dxWidth;
        }
		public DrawingObjectHorizontalPositionAlignment HorizontalPositionAlignment { get; set; }

		public DrawingObjectRelativeHorizontalSize RelativeHorizontalSize { get; set; }

		public bool HorizontalRuleStandardDisplay { get; set; }

		public bool HorizontalRule { get; set; }

		public bool NoShade { get; set; }

		public int DxHeight { get; set; }

		public int DxWidth { get; set; }
        /// <summary>
        /// Because CopyFrom assigns every property, a clone compares equal to its source until
        /// either one is changed.
        /// </summary>
        public HorizontalLineInfo Clone() {
            HorizontalLineInfo result = new HorizontalLineInfo();
            result.CopyFrom(this);
            return result;
        }

        public void CopyFrom(HorizontalLineInfo value) {
            this.HorizontalPositionAlignment = value.HorizontalPositionAlignment;
            this.RelativeHorizontalSize = value.RelativeHorizontalSize;
            this.HorizontalRuleStandardDisplay = value.HorizontalRuleStandardDisplay;
            this.HorizontalRule = value.HorizontalRule;
            this.NoShade = value.NoShade;
            this.DxHeight = value.DxHeight;
            this.DxWidth = value.DxWidth;
        }
        #region ISupportsSizeOf Members
        public int SizeOf() {
            return ObjectSizeHelper.CalculateApproxObjectSize32(this);
        }
        #endregion

        public override bool Equals(object obj) {
            HorizontalLineInfo other = obj as HorizontalLineInfo;
            if (other == null)
                return false;
            return
                other.HorizontalPositionAlignment == HorizontalPositionAlignment &&
                other.RelativeHorizontalSize == RelativeHorizontalSize && 
                other.HorizontalRuleStandardDisplay == HorizontalRuleStandardDisplay &&
                other.HorizontalRule == HorizontalRule && 
                other.NoShade == NoShade && 
                other.DxHeight == DxHeight && 
                other.DxWidth == DxWidth;
        }

        public override int GetHashCode() {
            return HashCodeHelper.Calculate(HorizontalPositionAlignment.GetHashCode(), RelativeHorizontalSize.GetHashCode(), HorizontalRuleStandardDisplay.GetHashCode(), HorizontalRule.GetHashCode(),
                NoShade.GetHashCode(), DxHeight, DxWidth);
        }

        /// <summary>
        /// Reference equality short-circuits to true, and this also covers two nulls; a null left
        /// side is false. Otherwise Equals decides, and it returns false for a null right side
        /// because the as cast yields null. Example: for a non-null x, x == null calls Equals(null)
        /// and gives false.
        /// </summary>
        public static bool operator ==(HorizontalLineInfo properties1, HorizontalLineInfo properties2) {
            if ((object) properties1 == (object) properties2)
                return true;
            if ((object) properties1 == null)
                return false;
            return properties1.Equals(properties2);
        }
        /// <summary>
        /// Defined as the negation of ==, so the null rules above carry over.
        /// </summary>
        public static bool operator !=(HorizontalLineInfo width1, HorizontalLineInfo width2) {
            return !(width1 == width2);
        }
    }
}
