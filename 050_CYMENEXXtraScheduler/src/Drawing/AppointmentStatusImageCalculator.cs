/*
 * Cuts the shape of a skinned mask into appointment status bitmaps by lowering per-pixel alpha.
 * The mask skin element is resolved lazily from the look-and-feel and cached, and up to four
 * rendered mask images are cached by image index. MaskStatusBitmap takes one of two paths. The new
 * engine redraws the mask at the status size and keeps the lower alpha of each pixel pair. The
 * other path splits the mask and target into near and far regions, whose geometry subclasses
 * compute. It clears status alpha under transparent mask pixels, then lets subclasses clear
 * borders. For selected appointments, a skin-defined offset widens every cleared pixel.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Security;
using CYMENEX.XtraScheduler.Native;
using CYMENEX.Skins;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraPrinting.Native;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
namespace CYMENEX.XtraScheduler.Drawing
{
    public abstract class AppointmentStatusImageCalculator
    {
        readonly bool isRightToLeft;
        UserLookAndFeel lookAndFeel;
        string maskSkinElementName;
        SkinElementInfo maskSkinElementInfo;
        /// <summary>
        /// Rendered masks cached by skin image index. Only indices 0 to 3 fit; any other index
        /// throws IndexOutOfRangeException in GetMaskBitmap.
        /// </summary>
        Bitmap[] maskBitmaps = new Bitmap[4] { null, null, null, null };
        /// <summary>
        /// Near and far source rectangles inside the mask image. They are set when the mask element
        /// info is first created and stay empty if the element has no image.
        /// </summary>
        Rectangle maskNearSourceBounds;
        Rectangle maskFarSourceBounds;
        /// <summary>
        /// Sizing margins of the mask image. MaskStatusBitmap reuses them to split the status
        /// bitmap the same way the mask was split.
        /// </summary>
        SkinPaddingEdges margins;
        protected AppointmentStatusImageCalculator(UserLookAndFeel lookAndFeel, string maskSkinElementName, bool isRightToLeft)
        {
            this.lookAndFeel = lookAndFeel;
            this.maskSkinElementName = maskSkinElementName;
            this.isRightToLeft = isRightToLeft;
        }
        internal SkinElementInfo MaskSkinElementInfo
        {
            get
            {
                // Built once on first use. Building it also fills margins and the near and far
                // source bounds. MaskStatusBitmap reaches this through GetMaskBitmap before it
                // reads those fields.
                if (maskSkinElementInfo == null)
                    maskSkinElementInfo = CreateMaskSkinElementInfo();
                return maskSkinElementInfo;
            }
        }
        internal SkinElementInfo CreateMaskSkinElementInfo()
        {
            SkinElementInfo info = SkinPainterHelper.UpdateObjectInfoArgs(lookAndFeel, maskSkinElementName);
            info.RightToLeft = isRightToLeft;
            SkinElement maskSkinElement = info.Element;
            if (maskSkinElement != null && maskSkinElement.Image != null)
                info.Bounds = maskSkinElement.Image.GetImageBounds(0);
            CalculateMaskSourceBounds(info);
            return info;
        }
        protected internal bool IsRightToLeft { get { return isRightToLeft; } }
        internal Bitmap GetMaskBitmap(int index)
        {
            Bitmap maskBitmap = maskBitmaps[index];
            if (maskBitmap == null)
            {
                // A null result is stored as well, so the next call sees null again and retries
                // creation.
                maskBitmap = CreateMaskBitmap(index);
                maskBitmaps[index] = maskBitmap;
            }
            return maskBitmap;
        }
        internal Bitmap CreateMaskBitmap(int index)
        {
            SkinElementInfo info = MaskSkinElementInfo;
            info.RightToLeft = isRightToLeft;
            Rectangle bounds = info.Bounds;
            // Empty bounds give null, and MaskStatusBitmap then returns without touching the
            // status bitmap.
            if (bounds.IsEmpty) return null;
            Bitmap resultBitmap = new Bitmap(bounds.Width, bounds.Height);
            using (Graphics memoryGraphics = Graphics.FromImage(resultBitmap))
            {
                // ImageIndex picks the skin image frame to draw. It stays set on the shared cached
                // info after this call.
                info.ImageIndex = index;
                using (GraphicsCache maskGraphicsCache = new GraphicsCache(memoryGraphics))
                {
                    ObjectPainter.DrawObject(maskGraphicsCache, SkinElementPainter.Default, info);
                }
            }
            return resultBitmap;
        }
        protected internal virtual void CalculateMaskSourceBounds(SkinElementInfo info)
        {
            if (info.Element == null)
                return;
            SkinImage skinImage = info.Element.Image;
            if (skinImage == null)
                return;
            // Captured here so the legacy masking path can cut the status bitmap with the same
            // margins.
            this.margins = skinImage.SizingMargins;
            Size size = info.Bounds.Size;
            maskNearSourceBounds = CalculateNearBounds(size, margins);
            maskFarSourceBounds = CalculateFarBounds(size, margins);
        }
        protected internal abstract Rectangle CalculateNearBounds(Size size, SkinPaddingEdges margins);
        protected internal abstract Rectangle CalculateFarBounds(Size size, SkinPaddingEdges margins);
        protected internal abstract Rectangle CalculateActualNearMaskBounds(Rectangle maskBounds, Rectangle targetBounds);
        protected internal abstract Rectangle CalculateActualFarMaskBounds(Rectangle maskBounds, Rectangle targetBounds);
        protected internal abstract Rectangle CalculateActualNearTargetBounds(Rectangle maskBounds, Rectangle targetBounds);
        protected internal abstract Rectangle CalculateActualFarTargetBounds(Rectangle maskBounds, Rectangle targetBounds);
        /// <summary>
        /// Renders the mask element into a transparent scratch bitmap the size of the status
        /// bitmap. Then, for every pixel, it keeps the smaller of the mask and status alpha,
        /// clipping the status to the mask shape. Example: mask alpha 128 over status alpha 255
        /// leaves 128, while mask alpha 255 over status alpha 200 leaves 200.
        /// </summary>
        [SecuritySafeCritical]
        public void MaskStatusBitmapNewEngine(Bitmap statusBitmap, Bitmap maskBitmap, AppointmentViewInfoStatusItem statusItem)
        {
            SkinElementInfo info = MaskSkinElementInfo;
            using (Bitmap map = new Bitmap(statusBitmap.Width, statusBitmap.Height, statusBitmap.PixelFormat))
            {
            	using (Graphics g = Graphics.FromImage(map))
                {
                	using (GraphicsCache cache = new GraphicsCache(g))
                    {
	                    g.Clear(Color.Transparent);
	                    // Stretches the drawing over the whole scratch bitmap. This bounds change
	                    // remains on the cached info.
	                    info.Bounds = new Rectangle(0, 0, statusBitmap.Width, statusBitmap.Height);
	                    ObjectPainter.DrawObject(cache, SkinElementPainter.Default, info);
                    }
                }
                BitmapData statusBitmapData = statusBitmap.LockBits(new Rectangle(Point.Empty, statusBitmap.Size), System.Drawing.Imaging.ImageLockMode.ReadWrite, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                BitmapData maskBitmapData = map.LockBits(new Rectangle(Point.Empty, map.Size), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                {
                    int statusPosition = 0;
                    for (int y = 0; y < statusBitmapData.Height; y++)
                    {
                        // Rows start at multiples of Stride and pixels are 4 bytes apart. Byte 3
                        // is alpha in the in-memory B, G, R, A order of Format32bppArgb. One
                        // offset serves both bitmaps because they share width and pixel format.
                        int maskPosition = statusPosition;
                        for (int x = 0; x < statusBitmapData.Width; x++)
                        {
                            byte maskAlfa = Marshal.ReadByte(maskBitmapData.Scan0, maskPosition + 3);
                            if (maskAlfa < Marshal.ReadByte(statusBitmapData.Scan0, maskPosition + 3))
                                Marshal.WriteByte(statusBitmapData.Scan0, maskPosition + 3, maskAlfa);
                            maskPosition += 4;
                        }
                        statusPosition += statusBitmapData.Stride;
                    }
                    statusBitmap.UnlockBits(statusBitmapData);
                    map.UnlockBits(maskBitmapData);
                }
            }
        }
        /// <summary>
        /// Gets the cached mask for the item's MaskImageIndex and returns with no change when none
        /// can be made.
        /// </summary>
        [SecuritySafeCritical]
        public void MaskStatusBitmap(Bitmap statusBitmap, AppointmentViewInfoStatusItem statusItem, bool useNewMaskEngine)
        {
            Bitmap maskBitmap = GetMaskBitmap(statusItem.MaskImageIndex);
            if (maskBitmap == null)
                return;
            if (useNewMaskEngine)
            {
                MaskStatusBitmapNewEngine(statusBitmap, maskBitmap, statusItem);
                return;
            }
            Size statusSize = statusBitmap.Size;
            // Splits the status size with the mask's margins, giving near and far target regions
            // that correspond to the mask's source regions.
            Rectangle targetNearSourceBounds = CalculateNearBounds(statusSize, margins);
            Rectangle targetFarSourceBounds = CalculateFarBounds(statusSize, margins);
            // Subclasses first trim each mask region against its target, then derive the actual
            // target regions from the trimmed masks. This order is required because the target
            // calls take the actual mask bounds as input.
            Rectangle maskNearActualBounds = CalculateActualNearMaskBounds(maskNearSourceBounds, targetNearSourceBounds);
            Rectangle maskFarActualBounds = CalculateActualFarMaskBounds(maskFarSourceBounds, targetFarSourceBounds);
            Rectangle targetNearActualBounds = CalculateActualNearTargetBounds(maskNearActualBounds, targetNearSourceBounds);
            Rectangle targetFarActualBounds = CalculateActualFarTargetBounds(maskFarActualBounds, targetFarSourceBounds);
            int maskOffset = 0;
            // The offset stays 0 unless the appointment is selected and a look-and-feel exists.
            // Otherwise it comes from the scaled skin property SelectionMaskOffset, which defaults
            // to 0.
            if (statusItem.IsAppointmentSelected && lookAndFeel != null)
                maskOffset = SkinPainterHelper.GetSkinRoundScaledIntegerProperty(lookAndFeel, "SelectionMaskOffset", 0);
            BitmapData statusBitmapData = statusBitmap.LockBits(new Rectangle(Point.Empty, statusSize),
                ImageLockMode.ReadWrite, PixelFormat.Format32bppArgb);
            // The nested try/finally blocks unlock both bitmaps even if masking throws. The mask
            // is unlocked before the status bitmap.
            try
            {
                BitmapData maskBitmapData = maskBitmap.LockBits(new Rectangle(0, 0, maskBitmap.Width, maskBitmap.Height),
                    ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
                try
                {
                    MaskStatus(statusBitmapData, maskBitmapData, targetNearActualBounds, maskNearActualBounds,  maskOffset);
                    MaskStatus(statusBitmapData, maskBitmapData, targetFarActualBounds, maskFarActualBounds, maskOffset);
                    // Border clearing runs after both regions are masked and is left to
                    // subclasses, which can combine MaskTop, MaskBottom, MaskLeft and MaskRight.
                    MaskBorders(statusBitmapData, targetNearActualBounds, targetFarActualBounds, maskOffset);
                }
                finally
                {
                    maskBitmap.UnlockBits(maskBitmapData);
                }
            }
            finally
            {
                statusBitmap.UnlockBits(statusBitmapData);
            }
        }
        protected internal abstract void MaskBorders(BitmapData statusBitmap, Rectangle targetNearBounds, Rectangle targetFarBounds, int maskOffset);
        /// <summary>
        /// Zeroes all four bytes of each pixel in row 0, from targetBounds.Left to Right - 1, plus
        /// maskOffset rows below each pixel. Positions past the image size are skipped. Example:
        /// Left 2, Right 5 and offset 1 clear pixels 2 to 4 in rows 0 and 1.
        /// </summary>
        [SecuritySafeCritical]
        protected internal virtual void MaskTop(BitmapData statusBitmap, Rectangle targetBounds, int maskOffset)
        {
            IntPtr scan0 = statusBitmap.Scan0;
            int startPosition = targetBounds.Right - 1;
            startPosition = startPosition * 4;
            int stride = statusBitmap.Width * 4;
            int imageSize = stride * statusBitmap.Height;
            for (int horPosition = targetBounds.Left * 4; horPosition <= startPosition; horPosition = horPosition + 4)
            {
                Marshal.WriteInt32(scan0, horPosition, 0);
                for (int i = 0; i < maskOffset; i++)
                {
                    int position = horPosition + stride * (i + 1);
                    if (position < imageSize)
                        Marshal.WriteInt32(scan0, position, 0);
                }
            }
        }
        /// <summary>
        /// Zeroes row targetBounds.Bottom - 1 from Left to Right - 1, plus maskOffset rows above
        /// it. Positions that are not greater than 0 are skipped.
        /// </summary>
        [SecuritySafeCritical]
        protected internal virtual void MaskBottom(BitmapData statusBitmap, Rectangle targetBounds, int maskOffset)
        {
            IntPtr scan0 = statusBitmap.Scan0;
            int stride = statusBitmap.Stride;
            int firstIndex = stride * (targetBounds.Bottom - 1);
            int startPosition = firstIndex + (targetBounds.Right - 1) * 4;
            int offset = statusBitmap.Width * 4;
            for (int horPosition = firstIndex + targetBounds.Left * 4; horPosition <= startPosition; horPosition = horPosition + 4)
            {
                Marshal.WriteInt32(scan0, horPosition, 0);
                for (int i = 0; i < maskOffset; i++)
                {
                    int position = horPosition - offset * (i + 1);
                    if (position > 0)
                        Marshal.WriteInt32(scan0, position, 0);
                }
            }
        }
        /// <summary>
        /// Zeroes the first pixel of each row from targetBounds.Top to Bottom - 1, plus maskOffset
        /// pixels to its right. Because offsets are row starts, targetBounds.Left does not move the
        /// column.
        /// </summary>
        [SecuritySafeCritical]
        protected internal virtual void MaskLeft(BitmapData statusBitmap, Rectangle targetBounds, int maskOffset)
        {
            IntPtr scan0 = statusBitmap.Scan0;
            int stride = statusBitmap.Stride;
            int endPosition = (targetBounds.Bottom - 1) * stride;
            int imageSize = statusBitmap.Width * 4 * statusBitmap.Height;
            for (int verPosition = targetBounds.Top * stride; verPosition <= endPosition; verPosition = verPosition + stride)
            {
                Marshal.WriteInt32(scan0, verPosition, 0);
                for (int i = 0; i < maskOffset; i++)
                {
                    int position = verPosition + 4 * (i + 1);
                    if (position < imageSize)
                        Marshal.WriteInt32(scan0, position, 0);
                }
            }
        }
        /// <summary>
        /// Zeroes column Right - 1 in rows Top to Bottom - 1, plus maskOffset pixels to its left.
        /// Positions that are not greater than 0 are skipped.
        /// </summary>
        [SecuritySafeCritical]
        protected internal virtual void MaskRight(BitmapData statusBitmap, Rectangle targetBounds, int maskOffset)
        {
            IntPtr scan0 = statusBitmap.Scan0;
            int stride = statusBitmap.Stride;
            int offset = (targetBounds.Right - 1) * 4;
            int endPosition = offset + (targetBounds.Bottom - 1) * stride;
            for (int verPosition = offset + targetBounds.Top * stride; verPosition <= endPosition; verPosition = verPosition + stride)
            {
                Marshal.WriteInt32(scan0, verPosition, 0);
                for (int i = 0; i < maskOffset; i++)
                {
                    int position = verPosition - 4 * (i + 1);
                    if (position > 0)
                        Marshal.WriteInt32(scan0, position, 0);
                }
            }
        }
        /// <summary>
        /// Walks the mask region and the target region in step. Wherever a mask pixel reads 0, the
        /// matching status pixel's alpha is cleared. The clearing then spreads maskOffset pixels
        /// sideways (leftwards in right-to-left mode, rightwards otherwise) and maskOffset rows up
        /// and down.
        /// </summary>
        [SecuritySafeCritical]
        void MaskStatus(BitmapData status, BitmapData mask, Rectangle targetBounds, Rectangle maskBounds, int maskOffset)
        {
            int x, y;
            // The limits compare both rectangles in mask coordinates. Example: a mask spanning
            // columns 0 to 9 with a target ending at column 7 gives maskRight 7, so x runs 0 to 7.
            int maskRight = Math.Min(maskBounds.Right - 1, targetBounds.Right - 1);
            int maskBottom = Math.Min(maskBounds.Bottom - 1, targetBounds.Bottom - 1);
            // Right-to-left aligns the mask to the target's right edge without passing its left
            // edge. Example: target Left 0, Right 20 and mask width 6 start at column 14.
            int targetLeftRTL = IsRightToLeft ? Math.Max(targetBounds.Right - maskBounds.Width, targetBounds.Left) : targetBounds.Left;
            IntPtr maskScan0 = mask.Scan0;
            int maskStride = mask.Stride;
            IntPtr statusScan0 = status.Scan0;
            int statusStride = status.Stride;
            int maxPosition = status.Width * status.Height * 4;
            int offsetY = targetBounds.Y;
            for (y = maskBounds.Y; y <= maskBottom; y++, offsetY++)
            {
                int offsetX = targetLeftRTL;
                for (x = maskBounds.X; x <= maskRight; x++, offsetX++)
                {
                    int maskPosition = y * maskStride + x * 4;
                    // Tests byte 0 of the mask pixel, which is the blue component in memory order.
                    if (Marshal.ReadByte(maskScan0, maskPosition) == 0)
                    {
                        // The +3 addresses the alpha byte of the status pixel at the matching
                        // column and row.
                        int statusPosition = offsetY * statusStride + offsetX * 4 + 3;
                        Marshal.WriteByte(statusScan0, statusPosition, 0);
                        for (int i = 0; i < maskOffset; i++)
                        {
                            int position;
                            if (IsRightToLeft)
                            {
                            	position = statusPosition - 4 * (i + 1);
                                if (position > 0)
                                    Marshal.WriteByte(statusScan0, position, 0);
                            }
                            else
                            {
                            	position = statusPosition + 4 * (i + 1);
                                if (position < maxPosition)
                                    Marshal.WriteByte(statusScan0, position, 0);
                            }

                            // Vertical spread below the pixel, bounded by the image size. The
                            // statement after it spreads upward, bounded by 0.
                            position = statusPosition + statusStride * (i + 1);
                            if (position < maxPosition)
                                Marshal.WriteByte(statusScan0, position, 0);

                            position = statusPosition - statusStride * (i + 1);
                            if (position > 0)
                                Marshal.WriteByte(statusScan0, position, 0);
                        }
                    }
                }
            }
        }
    }
}
