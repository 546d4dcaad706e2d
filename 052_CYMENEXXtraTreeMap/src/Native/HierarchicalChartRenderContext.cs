/*
 * Carries what one render pass needs: the drawing surface, the area to draw into, the surrounding
 * window area and a DPI provider. All four are fixed at construction and exposed read-only through
 * IChartRenderContext.
 */
using CYMENEX.Charts.Model;
using CYMENEX.Drawing.Internal;
using CYMENEX.TreeMap;

namespace CYMENEX.XtraTreeMap.Native;

public class HierarchicalChartRenderContext : IChartRenderContext
{
    public ModelRect WindowBounds { get; }
    public ModelRect Bounds { get; }

    public IDXGraphics Graphics { get; }

    public ITreeMapDpiProvider DpiProvider { get; }

    public HierarchicalChartRenderContext(IDXGraphics gr, ModelRect bounds, ModelRect windowBounds, ITreeMapDpiProvider dpiProvider)
    {
        Bounds = bounds;
        WindowBounds = windowBounds;
        Graphics = gr;
        DpiProvider = dpiProvider;
    }

    /// <summary>
    /// Wraps a raw GDI+ Graphics in GdiPlusGraphics, so Graphics has the same IDXGraphics type as
    /// with the other constructor.
    /// </summary>
    public HierarchicalChartRenderContext(System.Drawing.Graphics gr, ModelRect bounds, ModelRect windowBounds, ITreeMapDpiProvider dpiProvider)
    {
        Bounds = bounds;
        WindowBounds = windowBounds;
        Graphics = new GdiPlusGraphics(gr);
        DpiProvider = dpiProvider;
    }
}
