/*
 * Draws a resource header using the caption appearance and a skin element from
 * CalcActualSkinElementName(false); it takes its HTML template from the options.
 */
using CYMENEX.Utils.Html;

namespace CYMENEX.XtraScheduler.Drawing {
    public class HorizontalResourceHeader : ResourceHeader {
        public HorizontalResourceHeader(BaseHeaderAppearance appearance, 
			SchedulerResourceHeaderOptions options) : base(appearance, options) { }
		protected override void CalculateHeaderAppearances(SchedulerHeaderPainter painter) {
            SetAppearanceParameters(painter, Appearance.HeaderCaption, CalcActualSkinElementName(false));
		}
		protected override SchedulerHeader CreateCloneInstance() {
			// The clone reuses this header's appearance and options.
			return new HorizontalResourceHeader(Appearance, Options);
		}
		/// <summary>
		/// Never draws the today highlight background.
		/// </summary>
		protected internal override bool AllowDrawHighlightTodayBackground { get { return false; } }
		protected internal override HtmlTemplate GetHtmlTemplate() {
			return Options.ResourceHeaderHtmlTemplate;
		}
	}
}
