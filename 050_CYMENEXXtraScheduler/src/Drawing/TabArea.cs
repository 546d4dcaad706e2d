/*
 * Lays out and hit-tests the strip that holds the resource tab headers and its own buttons panel.
 * Hit testing tries each visible tab before the area's buttons, and disposing the area also
 * disposes every tab it holds. No custom draw event is raised for the area.
 */
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraScheduler.Buttons;
using CYMENEX.XtraScheduler.Drawing.Internal;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.XtraEditors.ButtonPanel;

#region XtraScheduler.TabArea
namespace CYMENEX.XtraScheduler.Drawing {
	#region TabArea
	public class TabArea : SchedulerButtonsHeader {
		public TabArea(BaseHeaderAppearance appearance, SchedulerViewBase view) : base(appearance, view) { }
		public override SchedulerHitTest HitTestType { get { return SchedulerHitTest.TabArea; } }
		public override SchedulerHeaderPreliminaryLayoutResult CalculateHeaderPreliminaryLayout(GraphicsCache cache, SchedulerHeaderPainter painter)
		{
			return base.CalculateHeaderPreliminaryLayout(cache, painter);
		}
		/// <summary>
		/// Visible tabs are tried in list order, and the first one whose result differs from the
		/// area's own hit wins. Area buttons are checked only after all tabs miss.
		/// </summary>
		public override SchedulerHitInfo CalculateHitInfo(Point pt, SchedulerHitInfo nextHitInfo) {
			SchedulerHitInfo baseHitInfo = base.CalculateHitInfo(pt, nextHitInfo);
			if (baseHitInfo == nextHitInfo)
				return nextHitInfo;
			foreach (SchedulerHeaderTab tab in HeaderTabs)
				if (tab.IsVisible) {
					SchedulerHitInfo tabHitInfo = tab.CalculateHitInfo(pt, baseHitInfo);
					if (tabHitInfo != baseHitInfo)
						return tabHitInfo;
				}
			BaseButtonInfo info = ButtonsPanel.ViewInfo.CalcHitInfo(pt);
			if (info != null)
				return new SchedulerHitInfo((SelectableIntervalViewInfo)(info.Button as SchedulerButton).ButtonInfo, SchedulerHitTest.ResourceHeaderButton, baseHitInfo);
			return baseHitInfo;
		}
		protected internal override string CalcActualSkinElementName(bool hideSelection) {
			return SchedulerSkins.SkinTabArea;
		}
		protected internal override SchedulerHeaderPreliminaryLayoutResult CreatePreliminaryLayoutResultObject() {
			return new TabAreaPreliminaryLayoutResult();
		}
		protected internal override SchedulerHeaderContentLayoutCalculator CreateContentLayoutCalculator(SchedulerHeaderPreliminaryLayoutResult preliminaryResult) {
			// The cast requires a TabAreaPreliminaryLayoutResult, which
			// CreatePreliminaryLayoutResultObject supplies.
			return new TabAreaContentLayoutCalculator(this, (TabAreaPreliminaryLayoutResult)preliminaryResult);
		}
		protected internal override bool RaiseCustomDrawEvent(GraphicsCache cache, ISupportCustomDraw customDrawProvider, DefaultDrawDelegate defaultDrawDelegate) {
			return false;
		}
		protected override void CalculateHeaderAppearances(SchedulerHeaderPainter painter) {
			SetAppearanceParameters(painter, Appearance.HeaderCaption, SchedulerSkins.SkinTabArea);
		}
		protected override SchedulerHeader CreateCloneInstance() {
			return new TabArea(Appearance, View);
		}
		/// <summary>
		/// Tabs are disposed, then the list is cleared and set to null. Any later code that uses
		/// HeaderTabs must handle null.
		/// </summary>
		protected override void Dispose(bool disposing) {
			base.Dispose(disposing);
			if (HeaderTabs != null) {
				HeaderTabs.ForEach(x => {
					x.Dispose();
				});
				HeaderTabs.Clear();
				HeaderTabs = null;
			}
		}
		public List<SchedulerHeaderTab> HeaderTabs { get; set; } = new List<SchedulerHeaderTab>();
		protected internal override BaseButtonsPanelPainter GetPanelPainter() {
			// A missing or disposed ViewInfo yields null instead of a painter.
			if (ViewInfo?.IsDisposed ?? true)
				return null;
			return ViewInfo.Painter.TabAreaButtonPanelPainter; 
		}
	}
	#endregion

}
#endregion
