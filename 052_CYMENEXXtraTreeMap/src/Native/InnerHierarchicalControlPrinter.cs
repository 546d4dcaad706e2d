/*
 * Renders a tree map control into printed documents and image exports. When a printing system
 * calls Initialize, the printer attaches to its change events and shows a fixed set of commands.
 * CreateArea then draws the "Detail" area by rendering the control's content into a bitmap or
 * metafile, sized by the print size mode, and placing it as one borderless image brick. Export
 * calls go through a lazily created ComponentExporter whose document is cleared before each
 * export. ExportToImage writes the control's content straight to a stream or file at its client
 * size.
 */
using CYMENEX.Data;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.Drawing;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.TreeMap.Native;
using CYMENEX.Utils;
using System;
using System.Drawing;
using System.IO;

namespace CYMENEX.XtraTreeMap.Native
{
    /// <summary>
    /// Implements IBasePrintable, so the printing system drives it through Initialize, CreateArea
    /// and Finalize.
    /// </summary>
    public class InnerHierarchicalControlPrinter : IDisposable, IBasePrintable
    {
        readonly InnerHierarchicalControlBase treeMap;

        /// <summary>
        /// Created on first use by ComponentPrinter and released by Dispose.
        /// </summary>
        ComponentExporter componentPrinter;
        /// <summary>
        /// Changed only through SetPrintingSystem, so subscribing and unsubscribing the AfterChange
        /// handler stay paired.
        /// </summary>
        PrintingSystemBase printingSystem;
        /// <summary>
        /// Kept so margin changes can be copied to it and the document rebuilt.
        /// </summary>
        LinkBase link;
        BrickGraphics graphics;
        /// <summary>
        /// Metafile selects the vector path in PrintDetailArea; any other value gives a bitmap.
        /// </summary>
        PrintImageFormat imageFormat;

        protected InnerHierarchicalControlBase TreeMap { get { return treeMap; } }
        protected ComponentExporter ComponentPrinter
        {
            get
            {
                // After Dispose nulls the field, the next access builds a new exporter through the
                // virtual factory.
                componentPrinter ??= CreateComponentPrinter();
                return componentPrinter;
            }
        }
        public PrintImageFormat ImageFormat
        {
            get { return imageFormat; }
            set { imageFormat = value; }
        }
        /// <summary>
        /// When null, the brick graphics keep their own DeviceIndependentPixel setting.
        /// </summary>
        public bool? DeviceIndependentPixel { get; set; }
        public bool CreatesIntersectedBricks
        {
            get { return true; }
        }

        public InnerHierarchicalControlPrinter(InnerHierarchicalControlBase treeMap)
        {
            Guard.ArgumentNotNull(treeMap, "treeMap");
            this.treeMap = treeMap;
        }
        protected virtual void Dispose(Boolean disposing)
        {
            if (disposing && componentPrinter != null)
            {
                componentPrinter.Dispose();
                componentPrinter = null;
            }
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// The commands made visible on the printing system during Initialize.
        /// </summary>
        PrintingSystemCommand[] GetSupportedCommands()
        {
            return new PrintingSystemCommand[]
            {
                 (PrintingSystemCommand)29, (PrintingSystemCommand)38,
                 (PrintingSystemCommand)33, (PrintingSystemCommand)30,
                 (PrintingSystemCommand)36, (PrintingSystemCommand)34,
                 (PrintingSystemCommand)35, (PrintingSystemCommand)40,
                 (PrintingSystemCommand)44, (PrintingSystemCommand)41,
                 (PrintingSystemCommand)47, (PrintingSystemCommand)45,
                 (PrintingSystemCommand)46, (PrintingSystemCommand)37,
                 (PrintingSystemCommand)48
            };
        }

        /// <summary>
        /// The handler is removed from the old system before the field is replaced, so switching
        /// systems or passing null leaves no handler on the old one.
        /// </summary>
        void SetPrintingSystem(PrintingSystemBase ps)
        {
            if (printingSystem != null)
                printingSystem.AfterChange -= OnPrintingSystemAfterChange;
            printingSystem = ps;
            if (printingSystem != null)
                printingSystem.AfterChange += OnPrintingSystemAfterChange;
        }
        void SetCommandVisibility(IPrintingSystem ps, PrintingSystemCommand[] commands)
        {
            foreach (PrintingSystemCommand command in commands)
                ps.SetCommandVisibility(command, true);
        }
        /// <summary>
        /// Ignored outside the span between Initialize and Finalize. For the two page events,
        /// margins are copied to the link before CreateDocument, so the rebuilt layout uses the new
        /// margins.
        /// </summary>
        void OnPrintingSystemAfterChange(Object sender, ChangeEventArgs e)
        {
            if (printingSystem == null || link == null)
                return;
            switch (e.EventName)
            {
                case "PageSettingsChanged":
                case "AfterMarginsChange":
                    link.Margins = printingSystem.PageMargins;
                    link.CreateDocument();
                    break;
            }
        }
        internal DXBitmap CreateDetailBitmap(Size size)
        {
            DXBitmap result = CreateBitmapInstance(size);
            RenderToImageInternal(result, size);

            return result;
        }
        /// <summary>
        /// If drawing throws, the metafile is disposed and the exception rethrown, so the caller
        /// never receives a half-drawn metafile.
        /// </summary>
        internal DXMetafile CreateDetailMetafile(Size clientSize)
        {
            DXMetafile result = CreateMetafile(null, clientSize);
            try
            {
                DrawMetafile(result, clientSize);
            }
            catch
            {
                result.Dispose();
                throw;
            }
            return result;
        }
        DXBitmap CreateBitmapInstance(Size size)
        {
            return new DXBitmap(size.Width, size.Height);
        }
        static DXMetafile CreateMetafile(Stream stream, Size size)
        {
            // CreateDetailMetafile passes no stream, while ExportToMetafile passes the export
            // stream; the frame is in pixels and the type is EMF+ dual.
            return DXMetafileCreator.Create(stream, size, DXMetafileFrameUnit.Pixel, DXEmfType.EmfPlusDual);
        }
        void PrintDetailArea(BrickGraphics graphics)
        {
            if (treeMap == null)
                return;
            this.graphics = graphics;
            if (DeviceIndependentPixel.HasValue)
                this.graphics.DeviceIndependentPixel = DeviceIndependentPixel.Value;
            // The bounds come from the control's print size mode and may differ from its client
            // size.
            Size bounds = CalculatePrintBounds(TreeMap.ClientSize, treeMap.PrintOptions.SizeMode);
            // The area is skipped when either side is zero.
            if (bounds.Width == 0 || bounds.Height == 0)
                return;
            // The image is handed to the brick, which disposes it, because DisposeImage is set.
            DXImage image = imageFormat != PrintImageFormat.Metafile ? CreateDetailBitmap(bounds) : (DXImage)CreateDetailMetafile(bounds);
            DrawToBrickGraphics(this.graphics, bounds, image);
        }
        void DrawToBrickGraphics(BrickGraphics brickGraph, Size size, DXImage image)
        {
            // Only an image with both sides zero is rejected here; PrintDetailArea already filters
            // out a single zero side.
            if (image == null || brickGraph == null || (size.Width == 0 && size.Height == 0))
                return;
            // The caller's page unit is saved and restored in finally, so the brick rectangle is
            // read in pixels without the change leaking, even on an exception.
            DXGraphicsUnit pageUnit = brickGraph.PageUnit;
            try
            {
                brickGraph.PageUnit = DXGraphicsUnit.Pixel;

                ImageBrick imageBrick = new ImageBrick();
                imageBrick.ImageSource = new ImageSource(image);
                imageBrick.Sides = BorderSide.None;
                imageBrick.DisposeImage = true;
                brickGraph.DrawBrick(imageBrick, new RectangleF(PointF.Empty, size));
            }
            finally
            {
                brickGraph.PageUnit = pageUnit;
            }
        }
        /// <summary>
        /// The last DrawContent argument is true here and false in RenderToImageInternal; otherwise
        /// both draw the same rectangle at the origin.
        /// </summary>
        void DrawMetafile(DXMetafile metafile, Size clientSize)
        {
            using (IDXGraphics graphics = metafile.CreateGraphics())
                treeMap.DrawContent(graphics, new Rectangle(Point.Empty, clientSize), true);
        }
        void RenderToImageInternal(DXImage image, Size clientSize)
        {
            using (IDXGraphics graphics = image.CreateGraphics())
                treeMap.DrawContent(graphics, new Rectangle(Point.Empty, clientSize), false);
        }
        /// <summary>
        /// The printable area is the page bounds minus margins and minus one more unit, scaled from
        /// 100 dpi to the pixel dpi. For example, a width of 850 with margins of 100 each gives
        /// 649, which at 96 dpi is about 623 pixels.
        /// </summary>
        SizeF GetPSSize()
        {
            PrintingSystemBase ps = printingSystem;
            if (ps == null)
                return SizeF.Empty;
            Rectangle pageRect = ps.PageBounds;
            DXMargins pageMargins = ps.PageMargins;
            float width = (float)GraphicsUnitConverter.Convert(pageRect.Width - pageMargins.Left - pageMargins.Right - 1f, 100F, DXGraphicsDpi.UnitToDpi(DXGraphicsUnit.Pixel));
            float height = (float)GraphicsUnitConverter.Convert(pageRect.Height - pageMargins.Top - pageMargins.Bottom - 1f, 100F, DXGraphicsDpi.UnitToDpi(DXGraphicsUnit.Pixel));
            return new SizeF(width, height);
        }
        protected virtual ComponentExporter CreateComponentPrinter()
        {
            // The container's exporter is preferred; when it returns null, a new exporter printing
            // this object is used.
            return treeMap.Container.CreateComponentExporter() ?? new ComponentExporter(this, null);
        }
        protected virtual void ExecuteAction(Action action)
        {
            // The document is cleared first, so each export rebuilds it from the control's current
            // state.
            ComponentPrinter.ClearDocument();
            action();
        }
        public void Export(ExportTarget exportTarget, String fileName, ExportOptionsBase options = null)
        {
            // Null options select the overload that takes no options.
            if (options == null)
                ExecuteAction(() => ComponentPrinter.Export(exportTarget, fileName));
            else
                ExecuteAction(() => ComponentPrinter.Export(exportTarget, fileName, options));
        }
        public void Export(ExportTarget exportTarget, Stream stream, ExportOptionsBase options = null)
        {
            if (options == null)
                ExecuteAction(() => ComponentPrinter.Export(exportTarget, stream));
            else
                ExecuteAction(() => ComponentPrinter.Export(exportTarget, stream, options));
        }
        internal virtual void ExportToMetafile(Stream stream, Size clientSize)
        {
            using (DXMetafile metafile = CreateMetafile(stream, clientSize))
                DrawMetafile(metafile, clientSize);
        }
        /// <summary>
        /// JPEG is saved at quality 100; every other format uses the plain Save overload.
        /// </summary>
        protected virtual void ExportToBitmap(Stream stream, DXImageFormat format, Size clientSize)
        {
            using (DXImage image = CreateBitmapInstance(clientSize))
                if (format == DXImageFormat.Jpeg)
                {
                    DXJpegImageFormatOptions options = new DXJpegImageFormatOptions() { Quality = 100 };
                    RenderToImageInternal(image, clientSize);
                    image.Save(stream, options);
                }
                else
                {
                    RenderToImageInternal(image, clientSize);
                    image.Save(stream, format);
                }
        }
        /// <summary>
        /// In Zoom mode, a display of 400x200 (aspect 2) on a 600x500 page (ratio 1.2) has the
        /// wider aspect, so the height becomes 600/2 = 300 and the result is 600x300. With no
        /// printing system, Zoom and Stretch return an empty size, and the area is skipped.
        /// </summary>
        protected internal Size CalculatePrintBounds(Size displaySize, PrintSizeMode sizeMode)
        {
            switch (sizeMode)
            {
                case PrintSizeMode.Zoom:
                    {
                        float aspectRatio = (float)displaySize.Width / displaySize.Height;
                        SizeF bounds = GetPSSize();
                        if (bounds.IsEmpty)
                            return Size.Empty;
                        Boolean sm = aspectRatio > (bounds.Width / bounds.Height);
                        if (sm)
                            bounds.Height = bounds.Width / aspectRatio;
                        else
                            bounds.Width = bounds.Height * aspectRatio;
                        return Size.Truncate(bounds);
                    }
                case PrintSizeMode.Stretch:
                    // Stretch fills the printable area and ignores the control's aspect ratio.
                    return Size.Truncate(GetPSSize());
                default:
                    // Any other mode prints at the control's on-screen size, even without a
                    // printing system.
                    return displaySize;
            }
        }

        #region IBasePrintable implementation
        /// <summary>
        /// The link is stored even when ps is null, but commands are shown only for a non-null
        /// system.
        /// </summary>
        public void Initialize(PrintingSystemBase ps, LinkBase link)
        {
            SetPrintingSystem(ps);
            this.link = link;
            if (printingSystem != null)
                SetCommandVisibility(ps, GetSupportedCommands());
        }
        /// <summary>
        /// Detaches the change handler from the current printing system.
        /// </summary>
        public void Finalize(PrintingSystemBase ps, LinkBase link)
        {
            SetPrintingSystem(null);
            link = null;
        }
        /// <summary>
        /// Only the "Detail" area produces content; every other area name is left empty.
        /// </summary>
        public void CreateArea(String areaName, BrickGraphics graphics)
        {
            if (areaName == "Detail")
                PrintDetailArea(graphics);
        }
        /// <summary>
        /// EMF and WMF take the metafile path; every other format is rasterized. Both use the
        /// control's client size, not the print bounds.
        /// </summary>
        public void ExportToImage(Stream stream, DXImageFormat format)
        {
            if (format == DXImageFormat.Emf || format == DXImageFormat.Wmf)
                ExportToMetafile(stream, TreeMap.ClientSize);
            else
                ExportToBitmap(stream, format, TreeMap.ClientSize);
        }
        public void ExportToImage(string filePath, DXImageFormat format)
        {
            // FileMode.Create overwrites any existing file at the path.
            using (FileStream fs = new FileStream(filePath, FileMode.Create, FileAccess.ReadWrite))
            {
                ExportToImage(fs, format);
                fs.Close();
            }
        }
        #endregion
    }
}
