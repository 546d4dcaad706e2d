/*
 * Sizes a data bar whose length depends on the cell value's magnitude between the smallest and
 * largest absolute bounds, then lets a derived class shift the bar within the paint area. Process
 * must run before the bar is painted.
 */
using System;
using System.Drawing;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Internal {
    public abstract class CondFmtDataBarUnipolarCalculator : CondFmtDataBarPainterCalculator {
        protected CondFmtDataBarUnipolarCalculator(ConditionalFormattingDataBarEvaluationResult value, Rectangle cellBounds, int inflateScaleFactor) : base(value, cellBounds, inflateScaleFactor) { }

        public override void Process() {
            var minAbsoluteValue = Math.Min(Math.Abs(Value.MinValue), Math.Abs(Value.MaxValue));
            var maxAbsoluteValue = Math.Max(Math.Abs(Value.MinValue), Math.Abs(Value.MaxValue));
            // When both bounds have the same magnitude there is no range to scale against, so the
            // bar gets zero width and the axis goes to the middle of the paint area.
            if (maxAbsoluteValue == minAbsoluteValue) {
                SetBarWidth(0);
                SetAxisTop(PaintArea.X + PaintArea.Width / 2, CellBounds.Y);
            }
            else {
                // Example: MinValue 2, MaxValue 10 and Value 6 give (6-2)/(10-2) = 0.5. With
                // LengthBias 0.9 and MinLength 0.1 the ratio is 0.55, so a bar 100 wide becomes
                // 55.
                var ratio = (Math.Abs(Value.Value) - minAbsoluteValue) / (maxAbsoluteValue - minAbsoluteValue) * Value.LengthBias + Value.MinLength;
                SetBarWidth((int)Math.Round(Bar.Width * ratio));
            }
            TryShiftBar(PaintArea.Width - Bar.Width);
        }

        protected abstract void TryShiftBar(int offset);
    }
}
