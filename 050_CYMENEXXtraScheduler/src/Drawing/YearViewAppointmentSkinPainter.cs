/*
 * Skins the border and body pieces of year-view appointments. Border widths come from skin element
 * minimum sizes; the same-day border elements are used only when the appointment is same-day and
 * long appointments are highlighted. Each draw method either reuses the view info's cached skin
 * element infos or builds one from the colored-element cache, using the appointment's back colour
 * and computed bounds. It then sets right-to-left and the selected image index before painting.
 */
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.XtraScheduler.Native;

namespace CYMENEX.XtraScheduler.Drawing {
	public class YearViewAppointmentSkinPainter : TimelineAppointmentSkinPainter {
		public YearViewAppointmentSkinPainter(bool isRightToLeft, UserLookAndFeel lookAndFeel)
			: base(isRightToLeft, lookAndFeel) {
		}
		/// <summary>
		/// Both width methods require a YearViewAppointmentViewInfo; any other BorderObjectViewInfo
		/// throws on the cast.
		/// </summary>
		public override int GetNoRightBorderWidth(BorderObjectViewInfo viewInfo) {
			YearViewAppointmentViewInfo ai = (YearViewAppointmentViewInfo)viewInfo;
			if (ai.SameDay && ai.HighlightLongAppointments)
				return CalculateObjectMinSize(SchedulerSkins.SkinAppointmentSameDayRightBorder).Width;
			else
				return CalculateObjectMinSize(SchedulerSkins.SkinAppointmentRightGradientArea).Width;
		}
		public override int GetNoLeftBorderWidth(BorderObjectViewInfo viewInfo) {
			YearViewAppointmentViewInfo ai = (YearViewAppointmentViewInfo)viewInfo;
			if (ai.SameDay && ai.HighlightLongAppointments)
				return CalculateObjectMinSize(SchedulerSkins.SkinAppointmentSameDayLeftBorder).Width;
			else
				return CalculateObjectMinSize(SchedulerSkins.SkinAppointmentLeftGradientArea).Width;
		}
		protected override void DrawRightBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			YearViewAppointmentViewInfo ap = (YearViewAppointmentViewInfo)viewInfo;
			SkinElementInfo ei;
			// Without a cached entry the rectangle is RightBorderBounds unless a right area is
			// set. When that area overlaps the left border, it is cut from the left by the left
			// border's width through RectUtils.CutFromLeft before the coordinate transform.
			if (ap.CachedSkinElementInfos == null) {
				Rectangle borderRect = viewInfo.RightBorderBounds;
				if (!ap.RightAreaBounds.IsEmpty) {
					borderRect = ap.RightAreaBounds;
					if (borderRect.IntersectsWith(ap.LeftBorderBounds))
						borderRect = CoordConverter.Transform(borderRect, RectUtils.CutFromLeft(borderRect, viewInfo.LeftBorderBounds.Width));
				}
				ei = SupportAppointmentsInternal.ColoredSkinElementCache.GetColoredSkinElementInfo(ap.EndBorderSkinElementName,
					ap.Appearance.GetBackColor(LookAndFeel), LookAndFeel.ActiveLookAndFeel, borderRect);
			}
			else
				ei = ap.CachedSkinElementInfos.RightBorder;
			ei.RightToLeft = IsRightToLeft;
			// Image index 1 marks a selected appointment and 0 any other, on both the cached and
			// the freshly built info.
			ei.ImageIndex = ap.Selected ? 1 : 0;
			ObjectPainter.DrawObject(cache, SkinElementPainter.Default, ei);
		}
		protected override void DrawLeftBorder(GraphicsCache cache, BorderObjectViewInfo viewInfo) {
			YearViewAppointmentViewInfo ap = (YearViewAppointmentViewInfo)viewInfo;
			SkinElementInfo ei;
			// Mirror of DrawRightBorder: a set left area that overlaps the right border is cut
			// from the right by the right border's width.
			if (ap.CachedSkinElementInfos == null) {
				Rectangle borderRect = viewInfo.LeftBorderBounds;
				if (!ap.LeftAreaBounds.IsEmpty) {
					borderRect = ap.LeftAreaBounds;
					if (borderRect.IntersectsWith(ap.RightBorderBounds))
						borderRect = CoordConverter.Transform(borderRect, RectUtils.CutFromRight(borderRect, viewInfo.RightBorderBounds.Width));
				}
				ei = SupportAppointmentsInternal.ColoredSkinElementCache.GetColoredSkinElementInfo(ap.StartBorderSkinElementName,
					ap.Appearance.GetBackColor(LookAndFeel), LookAndFeel.ActiveLookAndFeel, borderRect);
			}
			else
				ei = ap.CachedSkinElementInfos.LeftBorder;
			ei.RightToLeft = IsRightToLeft;
			ei.ImageIndex = ap.Selected ? 1 : 0;
			ObjectPainter.DrawObject(cache, SkinElementPainter.Default, ei);
		}
		protected override void DrawBackgroundContent(GraphicsCache cache, AppointmentViewInfo viewInfo) {
			YearViewAppointmentViewInfo ap = (YearViewAppointmentViewInfo)viewInfo;
			SkinElementInfo ei;
			// An empty center area falls back to CalcContentBounds. Otherwise the center is
			// trimmed by a border's width only on a side whose area is empty, since a non-empty
			// side area is drawn by the border methods.
			if (viewInfo.CachedSkinElementInfos == null) {
				Rectangle contentArea = ap.CenterAreaBounds;
				if (contentArea.IsEmpty) {
					contentArea = viewInfo.CalcContentBounds(this);
				} else {
					if (ap.LeftAreaBounds.IsEmpty)
						contentArea = CoordConverter.Transform(contentArea, RectUtils.CutFromLeft(contentArea, viewInfo.LeftBorderBounds.Width));
					if (ap.RightAreaBounds.IsEmpty)
						contentArea = CoordConverter.Transform(contentArea, RectUtils.CutFromRight(contentArea, viewInfo.RightBorderBounds.Width));
				}
				ei = SupportAppointmentsInternal.ColoredSkinElementCache.GetColoredSkinElementInfo(viewInfo.ContentSkinElementName, viewInfo.Appearance.GetBackColor(LookAndFeel), LookAndFeel, contentArea);
				// Fore colour is adjusted only on this uncached path, when the view info is not
				// yet marked adjusted and GetAdjustForeColor returns true.
				if (!viewInfo.IsAdjustedForeColor && GetAdjustForeColor())
					AdjustAppointmentForeColor(viewInfo, ei, cache);
			} else {
				ei = ap.CachedSkinElementInfos.Content;
			}
			ei.RightToLeft = IsRightToLeft;
			ei.ImageIndex = viewInfo.Selected ? 1 : 0;
			ObjectPainter.DrawObject(cache, SkinElementPainter.Default, ei);
			// These flags are set on the info after it has been drawn, so they do not affect this
			// paint.
			ei.UseBorderRight = true;
			ei.UseBorderLeft = true;
		}
	}
}
