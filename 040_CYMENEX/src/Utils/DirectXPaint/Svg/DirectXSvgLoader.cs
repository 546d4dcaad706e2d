/*
 * Rasterizes a batch of SVG images in one pass. The images are laid out as cells of one surface,
 * each is drawn at its cell offset into a WIC-backed Direct2D context, and every cell is copied
 * out as its own Bitmap. The context is kept between loads and recreated only when a layout needs
 * more width or height than the current capacity, which defaults to 1024×1024.
 */
using System.Collections.Generic;
using System.Drawing;

namespace CYMENEX.Utils.DirectXPaint.Svg
{
    public class DirectXSvgLoader : SvgLoaderBase
    {
        public DirectXSvgLoader() : this(new Size(1024, 1024))
        {

        }

        public DirectXSvgLoader(Size capacity)
        {
            this.deviceContext = null;
            this.capacity = capacity;
            this.cacheLayout = null;
        }

        /// <summary>
        /// Without a context, one is created at the current capacity, or at size if size is larger.
        /// With a context that already covers size in both dimensions, it is reused. Otherwise the
        /// old context is disposed and a new one is built with capacity set to size.
        /// </summary>
        internal void EnsureDeviceContext(Size size)
        {
            if (this.IsDeviceContextCreated && !this.ShouldEnlargeCache(size))
            {
                return;
            }
            if (this.IsDeviceContextCreated)
            {
                this.deviceContext.Dispose();
            }
            if (this.ShouldEnlargeCache(size))
            {
                this.capacity = size;
            }
            this.Initialize();
        }

        protected virtual void Initialize()
        {
            this.deviceContext = SvgRenderDeviceContextFactory.Create(capacity);
        }

        private bool ShouldEnlargeCache(Size reqSize)
        {
            return this.capacity.Width < reqSize.Width || this.capacity.Height < reqSize.Height;
        }

        /// <summary>
        /// Each load lays out all items, clears the surface so pixels from earlier loads cannot
        /// leak into cells, and draws every cell at its offset. EndDraw runs even if a
        /// rasterization throws. Every item must be an SvgImageData, because of the cast.
        /// </summary>
        protected override Image[] LoadCore(SvgImageData[] svgData)
        {
            this.cacheLayout = SvgCacheLayoutCalculator.Calculate(svgData);
            EnsureDeviceContext(cacheLayout.RequiredSize);
            deviceContext.BeginDraw();
            try
            {
                deviceContext.ClearContext();
                foreach (var cacheCell in cacheLayout.CellList)
                {
                    deviceContext.SetTransform(cacheCell.Rect.Location);
                    deviceContext.Rasterize((SvgImageData)cacheCell.SvgData);
                }
            }
            finally
            {
                deviceContext.EndDraw();
            }
            return BuildImages(cacheLayout);
        }

        /// <summary>
        /// The images come back in cell order, which is the input order, so result[i] belongs to
        /// svgData[i].
        /// </summary>
        internal Image[] BuildImages(SvgCacheLayout cacheLayout)
        {
            IReadOnlyCollection<SvgCacheCell> cellList = cacheLayout.CellList;
            int index = 0;
            Image[] array = new Image[cellList.Count];
            foreach (SvgCacheCell svgCacheCell in cellList)
            {
                array[index++] = deviceContext.CreateImage(svgCacheCell.Rect);
            }
            return array;
        }

        /// <summary>
        /// Only managed disposal releases the device context; the field is then nulled, so
        /// IsDeviceContextCreated reports false.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (deviceContext != null)
                {
                    deviceContext.Dispose();
                }
                deviceContext = null;
            }
            base.Dispose(disposing);
        }

        internal bool IsDeviceContextCreated
        {
            get { return this.deviceContext != null; }
        }

        public Size Capacity
        {
            get { return this.capacity; }
        }

        internal SvgRenderDeviceContext DeviceContext
        {
            get { return this.deviceContext; }
        }

        private SvgRenderDeviceContext deviceContext;

        private Size capacity;

        /// <summary>
        /// The most recent layout, replaced on every load.
        /// </summary>
        private SvgCacheLayout cacheLayout;
    }
}
