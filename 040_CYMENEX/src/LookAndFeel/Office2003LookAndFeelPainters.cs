/*
 * Supplies the Office 2003 painter set by overriding the WindowsXPPainters factory methods. Group
 * panel, button, border, header, open/close button, indicator and footer painters always use
 * Office 2003 classes. The progress bar, marquee, size grip and sort-shape painters use the
 * Windows XP themed class when WXPPainter.Default.ThemesEnabled is true, and the plain class
 * otherwise.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.WXPaint;

namespace CYMENEX.LookAndFeel {
    public class Office2003LookAndFeelPainters : WindowsXPPainters {
        public Office2003LookAndFeelPainters(UserLookAndFeel owner) : base(owner) { }
        /// <summary>
        /// Checked each time one of the themed painters is created, so a painter keeps the choice
        /// made at its creation.
        /// </summary>
        public bool AllowWindowsXP { get { return WXPPainter.Default.ThemesEnabled; } }
        protected override GridGroupPanelPainter CreateGroupPanelPainter() { return new Office2003GridGroupPanelPainter(); }
        protected override ObjectPainter CreateButtonPainter() { return new Office2003ButtonObjectPainter(); }
        protected override BorderPainter CreateBorderPainter() { return new Office2003BorderPainter(); }
        protected override HeaderObjectPainter CreateHeaderPainter() { return new Office2003HeaderObjectPainter(); }
        protected override ObjectPainter CreateOpenCloseButtonPainter() { return new Office2003OpenCloseButtonObjectPainter(); }
        protected override IndicatorObjectPainter CreateIndicatorPainter() { return new Office2003IndicatorObjectPainter(); }
        protected override ProgressBarObjectPainter CreateProgressBarPainter() {
            if(!AllowWindowsXP) return new ProgressBarObjectPainter();
            return new WindowsXPProgressBarObjectPainter();
        }
        protected override ProgressBarObjectPainter CreateMarqueeProgressBarPainter() {
            if(!AllowWindowsXP) return new MarqueeProgressBarObjectPainter();
            return new WindowsXPMarqueeProgressBarObjectPainter();
        }
        protected override SizeGripObjectPainter CreateSizeGripPainter() {
            if(!AllowWindowsXP) return new SizeGripObjectPainter();
            return new WindowsXPSizeGripObjectPainter();
        }
        protected override ObjectPainter CreateSortedShapePainter() {
            if(!AllowWindowsXP) return new SortedShapeObjectPainter();
            return new WindowsXPSortedShapeObjectPainter();
        }
        protected override FooterPanelPainter CreateFooterPanelPainter() {
            // The generic FooterPanelPainter is kept, and only the object painter it wraps is the
            // Office 2003 one.
            return new FooterPanelPainter(new Office2003FooterPanelObjectPainter());
        }
        protected override FooterCellPainter CreateFooterCellPainter() {
            return new Office2003FooterCellPainter();
        }
    }
}
