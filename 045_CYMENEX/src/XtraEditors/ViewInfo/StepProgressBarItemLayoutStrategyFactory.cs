/*
 * Chooses the item layout strategy for a bar orientation: Orientation.Horizontal gets the
 * horizontal strategy, and any other value gets the vertical one.
 */
using CYMENEX.XtraEditors.Helpers;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.ViewInfo {
    internal static class StepProgressBarItemLayoutStrategyFactory {
        public static IStepProgressBarItemLayoutStrategy CreateStrategy(Orientation orientation) {
            if(orientation == Orientation.Horizontal) {
                return new StepProgressBarItemHorizontalLayoutStrategy();
            }
            return new StepProgressBarItemVerticalLayoutStrategy();
        }
    }
}
