/*
 * Waterfall default style, id 395; everything else comes from the base builder.
 */
namespace CYMENEX.SyvoRia.Model {
	public class WaterfallDefaultStyleBuilder : ChartExDefaultStyleBuilderBase {
		protected override int StyleId { get { return 395; } }
	}
}
