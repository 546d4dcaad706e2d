/*
 * Each modifier here drives one of a format's Apply flags, and ApplyAllPropertyModifier drives all
 * six together. Modify writes the flag onto the format target, and the target-based getter reads
 * it back. Every getter that takes a CellFormatBase returns false without looking at the format.
 */
namespace CYMENEX.SyvoRia.Model {
    public class ApplyAllPropertyModifier : FormatBasePropertyModifier<bool> {
        /// <summary>
        /// All six flags get the same value, so a single call switches every category on or off
        /// together.
        /// </summary>
        public override void Modify(IFormatBaseBatchUpdateable cell, bool value) {
            cell.ApplyNumberFormat = value;
            cell.ApplyFont = value;
            cell.ApplyFill = value;
            cell.ApplyBorder = value;
            cell.ApplyAlignment = value;
            cell.ApplyProtection = value;
        }
        public override bool GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            // This is true only when all six flags are set. For example, five true and
            // ApplyProtection false gives false, even though Modify(true) would have set it.
            return cell.ApplyNumberFormat && cell.ApplyFont && cell.ApplyFill && cell.ApplyBorder && cell.ApplyAlignment && cell.ApplyProtection;
        }
        public override bool GetFormatPropertyValue(CellFormatBase format) {
            // A constant false, so reading through a CellFormatBase never reports a flag as
            // applied.
            return false;
        }
    }

    /// <summary>
    /// Changes only ApplyNumberFormat and leaves the other five flags as they are.
    /// </summary>
    public class ApplyNumberPropertyModifier : FormatBasePropertyModifier<bool> {
        public override void Modify(IFormatBaseBatchUpdateable cell, bool value) {
            cell.ApplyNumberFormat = value;
        }
        public override bool GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ApplyNumberFormat;
        }
        public override bool GetFormatPropertyValue(CellFormatBase format) {
            return false;
        }
    }
    public class ApplyAlignmentPropertyModifier : FormatBasePropertyModifier<bool> {
        public override void Modify(IFormatBaseBatchUpdateable cell, bool value) {
            cell.ApplyAlignment = value;
        }
        public override bool GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ApplyAlignment;
        }
        public override bool GetFormatPropertyValue(CellFormatBase format) {
            return false;
        }
    }
    public class ApplyFontPropertyModifier : FormatBasePropertyModifier<bool> {
        public override void Modify(IFormatBaseBatchUpdateable cell, bool value) {
            cell.ApplyFont = value;
        }
        public override bool GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ApplyFont;
        }
        public override bool GetFormatPropertyValue(CellFormatBase format) {
            return false;
        }
    }
    /// <summary>
    /// Drives the single ApplyBorder flag.
    /// </summary>
    public class ApplyBordersPropertyModifier : FormatBasePropertyModifier<bool> {
        public override void Modify(IFormatBaseBatchUpdateable cell, bool value) {
            cell.ApplyBorder = value;
        }
        public override bool GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ApplyBorder;
        }
        public override bool GetFormatPropertyValue(CellFormatBase format) {
            return false;
        }
    }
    public class ApplyFillPropertyModifier : FormatBasePropertyModifier<bool> {
        public override void Modify(IFormatBaseBatchUpdateable cell, bool value) {
            cell.ApplyFill = value;
        }
        public override bool GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ApplyFill;
        }
        public override bool GetFormatPropertyValue(CellFormatBase format) {
            return false;
        }
    }
    /// <summary>
    /// Like its siblings, it changes only the ApplyProtection flag.
    /// </summary>
    public class ApplyProtectionPropertyModifier : FormatBasePropertyModifier<bool> {
        public override void Modify(IFormatBaseBatchUpdateable cell, bool value) {
            cell.ApplyProtection = value;
        }
        public override bool GetFormatPropertyValue(IFormatBaseBatchUpdateable cell) {
            return cell.ApplyProtection;
        }
        public override bool GetFormatPropertyValue(CellFormatBase format) {
            return false;
        }
    }
}
