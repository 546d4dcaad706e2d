#region Using Directives

using System.Drawing;
using CYMENEX.Office.History;
using CYMENEX.SyvoRia.DocumentFormats.Sdm.Export;

#endregion

namespace CYMENEX.SyvoRia.Model.History {
    #region SparklineGroupColorsHistoryItem

    /// <summary>
    /// Sets one color of a sparkline group. colorType selects which color; undo applies the old
    /// Color and redo the new one through SetColorIndexCore. Write stores colorType as a byte,
    /// followed by the old and new colors.
    /// </summary>
    public class SparklineGroupColorsHistoryItem : SpreadsheetSimpleTypeHistoryItem<Color> {
        readonly SparklineGroup sparklineGroup;
        readonly SparklineColorType colorType;
        public SparklineGroupColorsHistoryItem(SparklineGroup sparklineGroup, SparklineColorType colorType, Color oldValue, Color newValue)
            : base(sparklineGroup.Sheet, oldValue, newValue) {
            this.sparklineGroup = sparklineGroup;
            this.colorType = colorType;
        }
        protected override void UndoCore() {
            sparklineGroup.SetColorIndexCore(OldValue, colorType);
        }
        protected override void RedoCore() {
            sparklineGroup.SetColorIndexCore(NewValue, colorType);
        }
        public override object GetTargetObject() {
            return sparklineGroup;
        }
        public override void Write(IHistoryWriter writer) {
            base.Write(writer);
            writer.Write((byte)colorType);
            writer.Write(OldValue);
            writer.Write(NewValue);
        }
    }
    #endregion
}
