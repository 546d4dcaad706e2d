/*
 * Keeps one GraphicsCache per thread, built on a screen Graphics from
 * Graphics.FromHwnd(IntPtr.Zero) and held only through a weak reference. The cache is reused while
 * it is alive and rebuilt once the garbage collector has reclaimed it. GetDPIUnsafeCache returns
 * the cache as it is, while GetCache also aligns its DPI scaling and active skin with the caller.
 * Both methods share the same field.
 */
using System;
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.DPI;
namespace CYMENEX.XtraScheduler {
    internal static class GraphicsCachePool {
        /// <summary>
        /// ThreadStatic gives each thread its own reference, which starts as null, so a cache is
        /// never handed to another thread.
        /// </summary>
        [ThreadStatic]
        static WeakReference<GraphicsCache> threadCache;
        public static GraphicsCache GetDPIUnsafeCache() {
            GraphicsCache cache = null;
            if (threadCache == null || !threadCache.TryGetTarget(out cache)) {
                cache = new GraphicsCache(Graphics.FromHwnd(IntPtr.Zero));
                threadCache = new WeakReference<GraphicsCache>(cache);
            }
            return cache;
        }
        public static GraphicsCache GetCache(ScaleHelper scaleDpi, CYMENEX.Utils.DirectXPaint.DirectXPaint directXPaint, ISkinProvider skinProvider = null) {
            GraphicsCache cache = null;
            // A cache is built when none exists or its target has been collected. DirectX paint is
            // enabled only at creation, so a reused cache keeps the state it was made with.
            if (threadCache == null || !threadCache.TryGetTarget(out cache)) {
                cache = new GraphicsCache(Graphics.FromHwnd(IntPtr.Zero), scaleDpi);
                if (directXPaint != null)
                    cache.EnableDirectXPaint(directXPaint);
                threadCache = new WeakReference<GraphicsCache>(cache);
            }
            else
                EnsureDPI(cache, scaleDpi);
            // The active skin is set again on every call that passes a provider, with an empty
            // second argument.
            if (skinProvider != null)
                cache.SetActiveSkinInfo(skinProvider.SkinName, "");

            return cache;
        }
        static void EnsureDPI(GraphicsCache cache, ScaleHelper scaleDpi) {
            // If ScaleDPI is null, the lifted comparison is unequal, so the caller's helper is
            // assigned. Only the horizontal factor and the DPI are compared.
            if (cache.ScaleDPI?.ScaleFactorHorz != scaleDpi.ScaleFactorHorz || cache.ScaleDPI?.ScaleDpi != scaleDpi.ScaleDpi)
                cache.ScaleDPI = scaleDpi;
        }
    }
}
