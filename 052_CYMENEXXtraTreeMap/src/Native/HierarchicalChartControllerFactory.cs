/*
 * Builds a render context from loosely typed parameters: the first is the graphics target, an
 * optional second the destination bounds and an optional third a DPI provider. Any exception, such
 * as an empty array or a wrongly typed parameter, yields null instead of a context.
 */
using CYMENEX.Charts.Model;
using CYMENEX.TreeMap.Data;

namespace CYMENEX.XtraTreeMap.Native
{
    public abstract class HierarchicalChartControllerFactory : ModelControllerFactoryBase
    {
		public override IChartRenderContext CreateRenderContext(ModelRect bounds, params object[] renderParams)
		{
			try
			{
				var destBounds = renderParams.Length > 1 ? (ModelRect)renderParams[1] : bounds;
				var dpiProvider = renderParams.Length > 2 ? renderParams[2] as ITreeMapDpiProvider : null;
				var context = renderParams[0];
				return context is CYMENEX.Drawing.Internal.IDXGraphics
				  ? new HierarchicalChartRenderContext((CYMENEX.Drawing.Internal.IDXGraphics)context, bounds, destBounds, dpiProvider)
				  : new HierarchicalChartRenderContext((System.Drawing.Graphics)context, bounds, destBounds, dpiProvider);
			}
			catch
			{
				return null;
			}
		}
	}
}
