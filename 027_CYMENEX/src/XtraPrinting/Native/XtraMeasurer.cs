/*
 * IMeasurer adds disposal and per-page-unit font metrics to the base measurer. IGdiMeasurer
 * additionally exposes the GDI+ Graphics it measures with.
 */
using System;
using CYMENEX.Drawing.TextFormatter;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing;

namespace CYMENEX.XtraPrinting.Native {

    public interface IGdiMeasurer : IMeasurer {
        System.Drawing.Graphics Graphics { get; }
    }

    public interface IMeasurer : CYMENEX.Drawing.Internal.IDXMeasurer, IDisposable {
        FontMetrics GetFontMetrics(DXFont font, DXGraphicsUnit pageUnit);
    }
}
