/*
 * Represents one coordinate of a model LayoutOptions (left, top, width or height), chosen by
 * positionType at construction. Reads pick the matching model position and cast its mode to the
 * API enum. Writes replace that model position with a new ManualLayoutPosition built from a mode
 * and a value. The Mode and Value setters each read the other half back through its getter, so
 * changing one keeps the other.
 */
namespace CYMENEX.SyvoRia.API.Native.Implementation {
    #region NativeLayoutPosition
    internal class NativeLayoutPosition : NativeObjectBase, CYMENEX.Spreadsheet.Charts.LayoutPosition {
        readonly CYMENEX.SyvoRia.Model.LayoutOptions modelLayout;
        /// <summary>
        /// This is fixed per instance and selects which model property every member reads or
        /// writes.
        /// </summary>
        readonly NativeLayoutPositionType positionType;

        public NativeLayoutPosition(CYMENEX.SyvoRia.Model.LayoutOptions modelLayout, NativeLayoutPositionType positionType) {
            this.modelLayout = modelLayout;
            this.positionType = positionType;
        }

        public CYMENEX.Spreadsheet.Charts.LayoutMode Mode {
            get {
                CheckValid();
                switch (this.positionType) {
                    case NativeLayoutPositionType.Left:
                        return (CYMENEX.Spreadsheet.Charts.LayoutMode)this.modelLayout.Left.Mode;
                    case NativeLayoutPositionType.Top:
                        return (CYMENEX.Spreadsheet.Charts.LayoutMode)this.modelLayout.Top.Mode;
                    case NativeLayoutPositionType.Width:
                        return (CYMENEX.Spreadsheet.Charts.LayoutMode)this.modelLayout.Width.Mode;
                    case NativeLayoutPositionType.Height:
                        return (CYMENEX.Spreadsheet.Charts.LayoutMode)this.modelLayout.Height.Mode;
                    // This branch is reached only if positionType holds a value outside the four
                    // named cases, and it then reports Auto.
                    default:
                        return CYMENEX.Spreadsheet.Charts.LayoutMode.Auto;
                }
            }
            set {
                // Setting Mode first reads the current Value. For example, if Value reads 0.3,
                // assigning Mode = Auto stores ManualLayoutPosition(0.3, Auto).
                SetPosition(value, Value);
            }
        }

        public double Value {
            get {
                CheckValid();
                switch (this.positionType) {
                    case NativeLayoutPositionType.Left:
                        return this.modelLayout.Left.Value;
                    case NativeLayoutPositionType.Top:
                        return this.modelLayout.Top.Value;
                    case NativeLayoutPositionType.Width:
                        return this.modelLayout.Width.Value;
                    case NativeLayoutPositionType.Height:
                        return this.modelLayout.Height.Value;
                    // An unrecognised positionType reads as 0.0 instead of failing.
                    default:
                        return 0.0d;
                }
            }
            set {
                // Setting Value keeps the current mode. For example, if Mode reads Auto, assigning
                // 0.5 stores ManualLayoutPosition(0.5, Auto).
                SetPosition(Mode, value);
            }
        }

        /// <summary>
        /// The value is not range-checked here. If positionType matches none of the cases, nothing
        /// is written.
        /// </summary>
        public void SetPosition(CYMENEX.Spreadsheet.Charts.LayoutMode mode, double value) {
            CheckValid();
            switch (this.positionType) {
                case NativeLayoutPositionType.Left:
                    // Each branch replaces the whole model position object rather than changing it
                    // in place, and casts the mode by numeric value.
                    this.modelLayout.Left = new CYMENEX.SyvoRia.Model.ManualLayoutPosition(value, (CYMENEX.SyvoRia.Model.LayoutMode)mode);
                    break;
                case NativeLayoutPositionType.Top:
                    this.modelLayout.Top = new CYMENEX.SyvoRia.Model.ManualLayoutPosition(value, (CYMENEX.SyvoRia.Model.LayoutMode)mode);
                    break;
                case NativeLayoutPositionType.Width:
                    this.modelLayout.Width = new CYMENEX.SyvoRia.Model.ManualLayoutPosition(value, (CYMENEX.SyvoRia.Model.LayoutMode)mode);
                    break;
                case NativeLayoutPositionType.Height:
                    this.modelLayout.Height = new CYMENEX.SyvoRia.Model.ManualLayoutPosition(value, (CYMENEX.SyvoRia.Model.LayoutMode)mode);
                    break;
            }
        }
    }
    #endregion
}
