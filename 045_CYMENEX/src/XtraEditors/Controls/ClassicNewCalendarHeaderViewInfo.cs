/*
 * Adapts the calendar header to show month navigation only: the year buttons, year caption and
 * year navigation are switched off, and the month arrows take dedicated left and right skin
 * elements. The arrows span the full content height at the two edges, with the month caption
 * centred between them. Under a skin style, the outer size and the content bounds come from the
 * margins of the header background skin element. Pressing the header makes the view info check
 * whether to show its popup month list.
 */
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.Skins;
using CYMENEX;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.Calendar;

namespace CYMENEX.XtraEditors.Controls {
    public class ClassicNewCalendarHeaderViewInfo : CalendarHeaderViewInfo, ICalendarClickableObject {
        /// <summary>
        /// Only the year buttons' own flags are cleared here; ShowYearNavigationButtons and
        /// ShowYearCaption below also return false.
        /// </summary>
        public ClassicNewCalendarHeaderViewInfo(CalendarViewInfoBase viewInfo) : base(viewInfo) {
            this.ShowYearIncreaseButton = false;
            this.ShowYearDecreaseButton = false;
        }
        protected internal virtual SkinElement GetLeftArrowElement() {
            return EditorsSkins.GetSkin(((ISkinProvider)ViewInfo.LookAndFeel.ActiveLookAndFeel))[EditorsSkins.SkinCalendarLeftArrowClassicNew];
        }
        protected internal virtual SkinElement GetRightArrowElement() {
            return EditorsSkins.GetSkin(((ISkinProvider)ViewInfo.LookAndFeel.ActiveLookAndFeel))[EditorsSkins.SkinCalendarRightArrowClassicNew];
        }
        protected override void InitializeMonthIncreaseSkinElement() {
            this.MonthIncreaseButton.SkinElement = this.GetRightArrowElement();
        }
        protected override void InitializeMonthDecreaseSkinElement() {
            this.MonthDecreaseButton.SkinElement = this.GetLeftArrowElement();
        }
        /// <summary>
        /// Keeps the base X and width at the left content edge, but spans the full content height
        /// instead of being centred.
        /// </summary>
        protected override Rectangle CalcMonthDecreaseButtonBounds() {
            Rectangle res = base.CalcMonthDecreaseButtonBounds();
            return new Rectangle(res.X, this.ContentBounds.Y, res.Width, this.ContentBounds.Height);
        }
        protected internal override bool ShowYearNavigationButtons {
            get {
                return false;
            }
        }
        public override bool ShowYearCaption {
            get {
                return false;
            }
        }
        /// <summary>
        /// Pinned to the right content edge and spans the full content height.
        /// </summary>
        protected override Rectangle CalcMonthIncreaseButtonBounds() {
            return new Rectangle(this.ContentBounds.Right - MonthIncreaseButton.Bounds.Width, ContentBounds.Y, MonthIncreaseButton.Bounds.Width, this.ContentBounds.Height);
        }
        /// <summary>
        /// The caption width is clamped to the space left after both arrows and their gaps, then
        /// centred. With content 200, arrows 20 and gap 0, the free width is 160, so a 180 caption
        /// is cut to 160 and placed at X + 20.
        /// </summary>
        protected override Rectangle CalcMonthCaptionBounds() {
            int freeWidth = this.ContentBounds.Width - MonthIncreaseButton.Bounds.Width * 2 - this.RealButtonToCaptionIndent * 2;
            int captionWidth = MonthCaptionBounds.Width;
            if(captionWidth > freeWidth)
                captionWidth = freeWidth;
            return new Rectangle(this.ContentBounds.X + (this.ContentBounds.Width - captionWidth) / 2, ContentBounds.Y + (this.ContentBounds.Height - MonthCaptionBounds.Height) / 2, captionWidth, MonthCaptionBounds.Height);
        }
        /// <summary>
        /// Returns null when the active skin has no header element of this kind; both size methods
        /// below then fall back to the unpadded size.
        /// </summary>
        protected internal override CYMENEX.Skins.SkinElementInfo GetBackgroundInfo() {
            SkinElement skin = EditorsSkins.GetSkin(((ISkinProvider)ViewInfo.LookAndFeel.ActiveLookAndFeel))[EditorsSkins.SkinCalendarHeaderClassicNew];
            if(skin != null) {
                return new SkinElementInfo(skin, this.Bounds) { Cache = this.ViewInfo.GInfo.Cache };
            }
            return null;
        }
        /// <summary>
        /// Non-skin styles use the base result. Under a skin with no background element, the
        /// content size is returned unchanged; otherwise it is grown by the element's margins.
        /// </summary>
        protected override Size CalcSizeFromContentSize(Size contentSize) {
            if(ViewInfo.LookAndFeel.ActiveStyle != ActiveLookAndFeelStyle.Skin)
                return base.CalcSizeFromContentSize(contentSize);
            SkinElementInfo backInfo = GetBackgroundInfo();
            if(backInfo == null)
                return contentSize;
            return SkinElementPainter.Default.CalcBoundsByClientRectangle(
                        backInfo,
                        new Rectangle(Point.Empty, contentSize)
                    ).Size;
        }
        /// <summary>
        /// Inverse of CalcSizeFromContentSize: the content area is the background element's client
        /// rectangle within the given bounds.
        /// </summary>
        protected override Rectangle CalcContentBounds(Rectangle bounds) {
            if(ViewInfo.LookAndFeel.ActiveStyle != ActiveLookAndFeelStyle.Skin)
                return base.CalcContentBounds(bounds);
            SkinElementInfo backInfo = GetBackgroundInfo();
            if(backInfo == null)
                return bounds;
            return SkinElementPainter.Default.GetObjectClientRectangle(
                        backInfo, bounds
                    );
        }
        #region ICalendarClickableObject Members
        /// <summary>
        /// A click does nothing; only a press acts, through OnPress below.
        /// </summary>
        void ICalendarClickableObject.OnClick() { }
        void ICalendarClickableObject.OnPress() {
            ((ClassicNewCalendarViewInfo)ViewInfo).CheckShowPopupMonthList();
        }
        #endregion
    }
}
