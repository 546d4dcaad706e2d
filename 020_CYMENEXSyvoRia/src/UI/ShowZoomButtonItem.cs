/*
 * Status bar button that shows the zoom command's caption, centered, right-aligned and 45 wide.
 * After each UI state update it parses the caption as a number and sets the width to zero when the
 * zoom exceeds 999.
 */
using CYMENEX.XtraBars;
using CYMENEX.SyvoRia.Commands;
using CYMENEX.XtraBars.Commands.Internal;
using System;
using CYMENEX.Utils;

namespace CYMENEX.SyvoRia.UI {
    public class ShowZoomButtonItem : SpreadsheetCommandBarButtonItem {
        private readonly int defaultWidth = 45;
        public ShowZoomButtonItem() {
            SmallWithTextWidth = defaultWidth;
            Width = defaultWidth;
            InitializeTextHAlignment();
            Alignment = BarItemLinkAlignment.Right;
        }
        public override int Width {
            get { return base.Width; }
            set { base.Width = value; }
        }
        protected override SpreadsheetCommandId CommandId {
            get { return SpreadsheetCommandId.ViewZoomStatusBar; }
        }
        protected override void UpdateUIStateCore() {
            // Caption is reset before the base update and width is corrected after it, so
            // CorrectWidth reads the caption that update produced.
            ResetCaption();
            base.UpdateUIStateCore();
            CorrectWidth();
        }
        protected override void RecreateItemSuperToolTip() {
            SuperTip = SuperToolTipHelper.CreateSuperToolTipDescription(GetDefaultSuperTipDescription());
        }
        void InitializeTextHAlignment() {
            ItemAppearance.Normal.TextOptions.HAlignment = HorzAlignment.Center;
            ItemAppearance.Hovered.TextOptions.HAlignment = HorzAlignment.Center;
            ItemAppearance.Pressed.TextOptions.HAlignment = HorzAlignment.Center;
            ItemAppearance.Disabled.TextOptions.HAlignment = HorzAlignment.Center;
        }
        void CorrectWidth() {
            int zoom;
            // Percent signs are removed before parsing. For example, 250% gives 250 and keeps both
            // widths at 45, while 1000% gives 1000 and sets both to 0. A caption that does not
            // parse leaves the widths as they were.
            if (int.TryParse(Caption.Replace("%", string.Empty), out zoom)) {
                if (zoom > 999) {
                    SmallWithTextWidth = 0;
                    Width = 0;
                    return;
                }
                SmallWithTextWidth = defaultWidth;
                Width = defaultWidth;
            }
        }
    }
}
