/*
 * Adapts the object header to the ClassicNew look. Year arrows are always hidden, and the caption
 * shows month and year centred between two arrows at the content edges. Arrow and background
 * visuals come from ClassicNew skin elements. Once CalcHitInfo has made this header the hit
 * object, pressing the caption asks the ClassicNew view info to show its popup month list.
 */
using System;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraEditors.Calendar;
using CYMENEX.XtraEditors.Drawing;
using CYMENEX.Utils.Drawing;
using CYMENEX.Skins;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;
using Rectangle = System.Drawing.Rectangle;

namespace CYMENEX.XtraEditors.Controls {
	public class ClassicNewCalendarObjectHeaderViewInfo : CalendarObjectHeaderViewInfo {
		public ClassicNewCalendarObjectHeaderViewInfo(CalendarObjectViewInfoBase viewInfo)
			: base(viewInfo) {
			// Set here and also forced by the overrides below, so the year arrows stay hidden
			// after each CalcViewInfo.
			ShowYearDecreaseButton = false;
			ShowYearIncreaseButton = false;
		}
		protected override bool ShouldShowYearDecrease() {
			return false;
		}
		protected override bool ShouldShowYearIncrease() {
			return false;
		}
		/// <summary>
		/// Skin content margins are used only in skin mode and only when the skin has the header
		/// element; otherwise the base padding applies.
		/// </summary>
		protected override SkinPaddingEdges GetHeaderContentPaddings() {
			if(ViewInfo.LookAndFeel.ActiveStyle != ActiveLookAndFeelStyle.Skin)
				return base.GetHeaderContentPaddings();
			SkinElementInfo info = GetBackgroundInfo();
			if(info == null) return base.GetHeaderContentPaddings();
			return info.Element.ContentMargins;
		}
		protected override string GetMonthCaption() {
			DateTime date = GetSelectedMonthDateTime();
			return ViewInfo.GetTextCase(date.ToString("MMMM yyyy", ViewInfo.Calendar.DateFormat), Calendar.CaseMonthNames);
		}
		protected override Size CalcMonthTextSize() {
			Size res = base.CalcMonthTextSize();
			Size yearSize = ViewInfo.PaintStyle.HeaderAppearance.CalcTextSize(ViewInfo.GInfo.Cache, Calendar.DateTime.ToString(" YYYY"), 0).ToSize();
			return new Size(res.Width + yearSize.Width, Math.Max(res.Height, yearSize.Height));
		}
		public override void CalcViewInfo(Rectangle bounds) {
			base.CalcViewInfo(bounds);
		}
		protected internal virtual SkinElement GetLeftArrowElement() {
			return EditorsSkins.GetSkin(ViewInfo.LookAndFeel.ActiveLookAndFeel)[EditorsSkins.SkinCalendarLeftArrowClassicNew];
		}
		protected internal virtual SkinElement GetRightArrowElement() {
			return EditorsSkins.GetSkin(ViewInfo.LookAndFeel.ActiveLookAndFeel)[EditorsSkins.SkinCalendarRightArrowClassicNew];
		}
		protected override void UpdateSkinInfo() {
			base.UpdateSkinInfo();
			MonthIncreaseButton.SkinElement = GetRightArrowElement();
			MonthDecreaseButton.SkinElement = GetLeftArrowElement();
		}
		protected override void InitializeMonthIncreaseSkinElement() { }
		/// <summary>
		/// Both arrows keep their current width, span the full content height, and sit against the
		/// left and right content edges.
		/// </summary>
		protected override Rectangle CalcMonthDecreaseButtonBounds() {
			return new Rectangle(ContentBounds.X, ContentBounds.Y, MonthDecreaseButton.Bounds.Width, ContentBounds.Height);
		}
		protected override Rectangle CalcMonthIncreaseButtonBounds() {
			return new Rectangle(ContentBounds.Right - MonthIncreaseButton.Bounds.Width, ContentBounds.Y, MonthIncreaseButton.Bounds.Width, ContentBounds.Height);
		}
		public override bool ShowYearCaption { get { return false; } }
		/// <summary>
		/// Centres the caption in the content area. Example: content at (10, 5) sized 180 by 20 and
		/// a 60 by 14 caption give X 10 + 60 = 70 and Y 5 + 3 = 8.
		/// </summary>
		protected override Rectangle CalcMonthCaptionBounds() {
			return new Rectangle(
				ContentBounds.X + (ContentBounds.Width - MonthCaptionBounds.Width) / 2, 
				ContentBounds.Y + (ContentBounds.Height - MonthCaptionBounds.Height) / 2, 
				MonthCaptionBounds.Width, MonthCaptionBounds.Height);
		}
		/// <summary>
		/// The caption is tested only when the base found no hit object. ContainsSet is given the
		/// EditMonth type, and when it returns true this header becomes the hit object.
		/// </summary>
		public override void CalcHitInfo(CalendarHitInfo hitInfo) {
			base.CalcHitInfo(hitInfo);
			if(hitInfo.HitObject == null) {
				if(hitInfo.ContainsSet(MonthCaptionBounds, CalendarHitInfoType.EditMonth))
					hitInfo.HitObject = this;
			}
		}
		/// <summary>
		/// ViewInfo must be a ClassicNewCalendarViewInfo here; any other type makes the cast throw.
		/// </summary>
		protected override void OnPressCore() {
			((ClassicNewCalendarViewInfo)ViewInfo).CheckShowPopupMonthList();
		}
		/// <summary>
		/// Returns null when the active skin has no ClassicNew header element, which makes the
		/// padding fall back to the base values.
		/// </summary>
		protected internal override SkinElementInfo GetBackgroundInfo() {
			SkinElement element = EditorsSkins.GetSkin(ViewInfo.LookAndFeel.ActiveLookAndFeel)[EditorsSkins.SkinCalendarHeaderClassicNew];
			if(element != null)
				return new SkinElementInfo(element, Bounds) { Cache = ViewInfo.GInfo.Cache };
			return null;
		}
	}
}
