/*
 * Recolours skin images and single colours toward a mask colour. GetColoredImage copies a bitmap,
 * converting formats other than 24bpp RGB and 32bpp ARGB to 32bpp ARGB, then rewrites each pixel
 * through ConvertColor, which picks a hue, colour or smart-blending path. The static entry points
 * call the Core methods on the replaceable Default instance, so a subclass assigned there changes
 * every path. The hue and colour paths use ColorF with luminosity and saturation helpers to take
 * the mask's hue while keeping the pixel's luminosity. GetSmartColorizedImage measures one average
 * lightness for the whole image and then either multiplies or recolours each pixel. The class also
 * holds static colour-scheme names and a dark-image check.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Security;
using CYMENEX.Utils.Colors;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Skins.Info;
using System.Runtime.InteropServices;



namespace CYMENEX.Skins
{
    public class SkinImageColorizer
    {



        #region HUE BRIGHTNESS SATURATION
        /// <summary>
        /// Holds a colour as three doubles in 0..1 once filled by AssignColor(Color). During SetLum
        /// the values may leave that range until ClipColor brings them back.
        /// </summary>
        internal class ColorF
        {
            public static ColorF FromColor(Color c)
            {
                ColorF ret = new ColorF();
                ret.AssignColor(c);
                return ret;
            }


            double[] channels = new double[3]; //R G B
            public double R { get { return channels[0]; } set { channels[0] = value; } }
            public double G { get { return channels[1]; } set { channels[1] = value; } }
            public double B { get { return channels[2]; } set { channels[2] = value; } }
            /// <summary>
            /// Returns the live array rather than a copy, so SetSat writes through it by channel
            /// index.
            /// </summary>
            public double[] Channels { get { return channels; } }
            public double MinChannelValue { get { return Channels[MinChannel]; } }
            public double MaxChannelValue { get { return Channels[MaxChannel]; } }
            public double MidChannelValue { get { return Channels[MidChannel]; } }
            /// <summary>
            /// On ties the later index wins. R=G=0.5 with B=0.2 gives 1, and three equal channels
            /// give 2.
            /// </summary>
            public int MaxChannel
            {
                get
                {
                    if (Channels[0] > Channels[1])
                        if (Channels[0] > Channels[2])
                            return 0;
                        else
                            return 2;
                    else
                        if (Channels[1] > Channels[2])
                        return 1;
                    else
                        return 2;
                }
            }
            /// <summary>
            /// On ties the earlier index wins, the reverse of MaxChannel. For three equal channels
            /// Min is 0, Max is 2 and Mid is 1, so the three indices still differ.
            /// </summary>
            public int MinChannel
            {
                get
                {
                    if (Channels[0] <= Channels[1])
                        if (Channels[0] <= Channels[2])
                            return 0;
                        else
                            return 2;
                    else
                        if (Channels[1] <= Channels[2])
                        return 1;
                    else
                        return 2;
                }
            }
            public int MidChannel
            {
                // The indices add up to 0+1+2=3, so the remaining index is 3 minus the other two.
                // Min 0 and Max 2 give Mid 1.
                get { return Math.Max(3 - MinChannel - MaxChannel, 0); }
            }

            public void AssignColor(Color c)
            {
                R = c.R / 255.0;
                G = c.G / 255.0;
                B = c.B / 255.0;
            }
            public void AssignColor(ColorF c)
            {
                R = c.R;
                G = c.G;
                B = c.B;
            }
            /// <summary>
            /// Truncates rather than rounds, so 0.999 becomes 254. Channels must lie within 0..1,
            /// because Color.FromArgb throws outside 0..255.
            /// </summary>
            public Color ToColor()
            {
                return Color.FromArgb(255, (int)(R * 255), (int)(G * 255), (int)(B * 255));
            }
        }

        /// <summary>
        /// Quadratic curve through (0,0), (baseVal,newVal) and (1,1), scaled to 0..255. For
        /// newVal=0.5, baseVal=0.5 and val=0.25 it gives 0.5-(0.5/0.25)*0.0625=0.375, which becomes
        /// 95.
        /// </summary>
        public static int CalcChannelValue(float newVal, float baseVal, float val)
        {
            if (val < baseVal)
                return (int)((newVal - (newVal / (baseVal * baseVal)) * (val - baseVal) * (val - baseVal)) * 255.0f);
            return (int)((newVal + ((1 - newVal) / ((1 - baseVal) * (1 - baseVal))) * (val - baseVal) * (val - baseVal)) * 255.0f);
        }
        /// <summary>
        /// Weighted luminosity, so pure red has 0.3 and white has 1.0.
        /// </summary>
        static double Lum(ColorF c) { return 0.3 * c.R + 0.59 * c.G + 0.11 * c.B; }
        /// <summary>
        /// Shifts every channel by the same delta, then clips. For (1,0,0) and l=0.5, delta is 0.2,
        /// giving (1.2,0.2,0.2), which ClipColor turns into about (1.0,0.286,0.286) at the same
        /// luminosity.
        /// </summary>
        static ColorF SetLum(ColorF c, double l)
        {
            double delta = l - Lum(c);
            ColorF ret = new ColorF();
            ret.AssignColor(c);
            ret.R += delta;
            ret.G += delta;
            ret.B += delta;
            return ClipColor(ret);
        }
        /// <summary>
        /// Pulls the channels toward l just far enough to bring the lowest up to 0 or the highest
        /// down to 1. This keeps luminosity and channel order, and with them the hue.
        /// </summary>
        static ColorF ClipColor(ColorF c)
        {
            double l = Lum(c);
            double min = c.MinChannelValue;
            double max = c.MaxChannelValue;
            ColorF ret = new ColorF();
            ret.AssignColor(c);
            if (min < 0)
            {
                ret.R = l + (((c.R - l) * l) / (l - min));
                ret.G = l + (((c.G - l) * l) / (l - min));
                ret.B = l + (((c.B - l) * l) / (l - min));
            }
            if (max > 1)
            {
                ret.R = l + (((c.R - l) * (1 - l)) / (max - l));
                ret.G = l + (((c.G - l) * (1 - l)) / (max - l));
                ret.B = l + (((c.B - l) * (1 - l)) / (max - l));
            }
            return ret;
        }
        /// <summary>
        /// Saturation here is the channel range, so (0.8,0.5,0.2) gives 0.6.
        /// </summary>
        static double Sat(ColorF c)
        {
            return c.MaxChannelValue - c.MinChannelValue;
        }
        /// <summary>
        /// Rescales so the minimum becomes 0, the maximum becomes s and the middle keeps its
        /// relative place. For (0.8,0.5,0.2) and s=0.3 the result is (0.3,0.15,0). A grey input
        /// becomes black. Indices are read from c before writing into the separate copy.
        /// </summary>
        static ColorF SetSat(ColorF c, double s)
        {
            double min = c.MinChannelValue;
            double max = c.MaxChannelValue;
            double mid = c.MidChannelValue;
            int minChannel = c.MinChannel;
            int maxChannel = c.MaxChannel;
            int midChannel = c.MidChannel;
            ColorF ret = new ColorF();
            ret.AssignColor(c);
            if (max > min)
            {
                ret.Channels[midChannel] = ((mid - min) * s) / (max - min);
                ret.Channels[maxChannel] = s;
            }
            else
                ret.Channels[midChannel] = ret.Channels[maxChannel] = 0;
            // Written last, so it also zeroes the minimum in the grey branch.
            ret.Channels[minChannel] = 0;
            return ret;
        }
        #endregion

        /// <summary>
        /// Combines the mask's hue with the pixel's saturation and luminosity. Brightness and
        /// saturation are then scaled by the mask's own values as HueSatBright reports them, and
        /// the pixel's alpha is kept.
        /// </summary>
        protected virtual Color ConvertColorByHueCore(Color color, Color maskColor)
        {
            ColorF baseColor = ColorF.FromColor(color);
            Color colorStep1 = SetLum(SetSat(ColorF.FromColor(maskColor), Sat(baseColor)), Lum(baseColor)).ToColor();

            HueSatBright hsb = new HueSatBright(colorStep1);
            HueSatBright MaskHsb = new HueSatBright(maskColor);

            double br = hsb.Brightness * MaskHsb.Brightness;
            double sat = hsb.Saturation * MaskHsb.Saturation;
            HueSatBright hsb2 = new HueSatBright(hsb.Hue, sat, br);
            Color recolorColor = Color.FromArgb(color.A, hsb2.AsRGB);

            return recolorColor;
        }

        /// <summary>
        /// Calls through Default so an overriding subclass takes effect.
        /// </summary>
        public static Color ConvertColorByHue(Color color, Color maskColor)
        {
            return Default.ConvertColorByHueCore(color, maskColor);
        }
        /// <summary>
        /// Default and Hue go through the hue path; Color and any other mode not listed recolour
        /// by colour.
        /// </summary>
        protected virtual Color ConvertColorCore(Color color, Color maskColor, SkinColorizationMode colorizationMode)
        {
            switch (colorizationMode)
            {
                case SkinColorizationMode.Default:
                case SkinColorizationMode.Hue:
                    return ConvertColorByHue(color, maskColor);
                case SkinColorizationMode.SmartBlending:
                    return ColorsSmartBlending(color, maskColor);
                case SkinColorizationMode.Color:
                default:
                    return ConvertColorByColor(color, maskColor);
            }
        }
        public static Color ConvertColor(Color color, Color maskColor, SkinColorizationMode colorizationMode)
        {
            return Default.ConvertColorCore(color, maskColor, colorizationMode);
        }

        /// <summary>
        /// Multiplies each RGB channel and divides by 255, keeping the alpha of color. The mask's
        /// alpha is ignored.
        /// </summary>
        public static Color MultiplyColors(Color color, Color maskColor)
        {
            return Color.FromArgb(MultiplyArgbColors(color.ToArgb(), maskColor.ToArgb()));
        }

        private static int MultiplyArgbColors(int color, int maskColor)
        {
            byte alpha = (byte)((color >> 24) & 0xFF);
            double r = ((int)(color >> 16) & 0xFF);
            double g = ((int)(color >> 8) & 0xFF);
            double b = ((int)(color >> 0) & 0xFF);
            double maskR = ((int)(maskColor >> 16) & 0xFF);
            double maskG = ((int)(maskColor >> 8) & 0xFF);
            double maskB = ((int)(maskColor >> 0) & 0xFF);
            // For 200 and 128: (int)(25600.0) / 255 = 100. The result always fits in a byte.
            byte rResult = (byte)(ConvertChannel(maskR, r));
            byte gResult = (byte)(ConvertChannel(maskG, g));
            byte bResult = (byte)(ConvertChannel(maskB, b));
            // Packs the parts back as 0xAARRGGBB. Alpha of 128 or more yields a negative int, as
            // Color.ToArgb does.
            return (int)((rResult << 16) | (gResult << 8) | (bResult | (alpha << 24)) & (0xffffffffL));
        }
        /// <summary>
        /// Keeps the alpha of color and takes all RGB from the mask.
        /// </summary>
        private static int ReplaceArgbColors(int color, int maskColor)
        {
            byte alpha = (byte)((color >> 24) & 0xFF);
            byte rResult = (byte)((maskColor >> 16) & 0xFF);
            byte gResult = (byte)((maskColor >> 8) & 0xFF);
            byte bResult = (byte)((maskColor >> 0) & 0xFF);
            return (int)((rResult << 16) | (gResult << 8) | (bResult | (alpha << 24)) & (0xffffffffL));
        }

        private static int ConvertChannel(double color, double value)
        {
            return (int)(color * value) / 255;
        }

        /// <summary>
        /// Guesses whether an image is dark by sampling lines around its central half. The argument
        /// must be a Bitmap. resWhite counts samples that CheckDarkColor reports as dark and
        /// resBlack counts the rest. The result is true when dark samples outnumber the others.
        /// </summary>
        public static bool CheckDarkSkinImage(System.Drawing.Image img)
        {
            Bitmap srcBitmap = img as Bitmap;
            ulong resWhite = 0, resBlack = 0;
            int k = 1;
            int xstart = srcBitmap.Width / 4;
            int ystart = srcBitmap.Height / 4;
            int i = ystart;
            int j = ystart + k;
            int xend = srcBitmap.Width - xstart;
            bool change = false;
            int counter = 0;
            for (int x = xstart; x < xend; x++)
            {
                for (int y = i; y < j; y++)
                {
                    int xs = Math.Abs((int)x);
                    int ys = Math.Abs((int)y);
                    // When change is set, the two coordinates are swapped. Math.Abs turns the
                    // negative loop ranges used in later passes back into pixel coordinates.
                    if (CheckDarkColor(change ? srcBitmap.GetPixel(ys, xs) : srcBitmap.GetPixel(xs, ys)))
                        resWhite++;
                    else
                        resBlack++;
                }
                // At the end of each pass, i, j, xend and x are reset and change flips, so the
                // next pass covers a different line of the image.
                if (x == xend - 1)
                {
                    i = x;
                    if (counter == 0)
                    {
                        xend = srcBitmap.Height - ystart;
                        j = srcBitmap.Width - xstart;
                        x = -ystart;
                    }
                    if (counter == 1)
                    {
                        xend = -xstart;
                        j = srcBitmap.Height - ystart;
                        x = -(srcBitmap.Width - xstart);
                    }
                    if (counter == 2)
                    {
                        xend = -ystart;
                        j = -xstart;
                        x = -(srcBitmap.Height - ystart);
                    }
                    // The fourth time a pass ends, the loop stops.
                    if (counter > 2) break;
                    change = !change;
                    counter++;
                }
            }
            return resWhite > resBlack;
        }
        /// <summary>
        /// True when the lightness that ColorConverter reports, rounded to one decimal, exceeds
        /// 0.7. A value of 0.76 rounds to 0.8 and passes, while 0.74 rounds to 0.7 and fails.
        /// </summary>
        public static bool CheckColor(Color color)
        {
            return Math.Round(CYMENEX.Utils.Colors.ColorConverter.FromColor(color).Lightness, 1) > 0.7;
        }
        /// <summary>
        /// Dark means every RGB channel is below 120. Alpha is ignored.
        /// </summary>
        public static bool CheckDarkColor(Color color)
        {
            int val = color.ToArgb();
            double r = (val >> 16) & 0xFF;
            double g = (val >> 8) & 0xFF;
            double b = (val >> 0) & 0xFF;
            return r < 120 & g < 120 & b < 120;
        }

        /// <summary>
        /// Gives the mask's hue and saturation the pixel's luminosity. The result passes through
        /// HueSatBright before being rebuilt with the pixel's alpha.
        /// </summary>
        protected virtual Color ConvertColorByColorCore(Color color, Color maskColor)
        {
            ColorF c1 = ColorF.FromColor(color);
            ColorF c2 = ColorF.FromColor(maskColor);
            ColorF baseColor = SetLum(c2, Lum(c1));
            HueSatBright hsb = new HueSatBright(baseColor.ToColor());
            Color colorStep2 = Color.FromArgb(color.A, hsb.AsRGB);
            return colorStep2;
        }


        public static Color ConvertColorByColor(Color color, Color maskColor)
        {
            return Default.ConvertColorByColorCore(color, maskColor);
        }
        private static int ConvertColorByColor(int color, int maskColor)
        {
            Color mask = Color.FromArgb(maskColor);
            // A near-white mask, with every channel above 250, replaces the RGB outright instead
            // of recolouring. The pixel's alpha is kept.
            if (mask.R > 250 && mask.G > 250 && mask.B > 250)
                return ReplaceArgbColors(color, maskColor);
            return ConvertColorByColor(Color.FromArgb(color), mask).ToArgb();
        }
        /// <summary>
        /// Returns a new 32bpp ARGB copy and leaves the source unchanged. Null input returns null.
        /// </summary>
        public static Image GetSmartColorizedImage(Image image, Color color)
        {
            if (image == null)
                return null;
            Image tmpImage = image;
            int w = tmpImage.Width;
            int h = tmpImage.Height;
            Bitmap res = new Bitmap(w, h, PixelFormat.Format32bppArgb);
            // SkinCounters only tallies bitmaps created and drawn, estimating 4 bytes per pixel.
            SkinCounters.CreateBitmap++;
            SkinCounters.CreateBitmapMemSize += res.Width * res.Height * 4;
            res.SetResolution(tmpImage.HorizontalResolution, tmpImage.VerticalResolution);
            using (System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(res))
            {
                gr.DrawImageUnscaled(tmpImage, 0, 0);
                SkinCounters.DrawBitmapUnscaledCounter++;
            }
            // Computed once from the source, so every pixel takes the same branch below.
            double lightness = CalcLightness(tmpImage);
            BitmapData bd = res.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadWrite, res.PixelFormat);
            int maskColor = color.ToArgb();
            try
            {
                // In 32bpp ARGB each row is exactly w*4 bytes, so the pixels can be walked as one
                // run with a step of 4.
                int count = w * h;
                int index = 0;
                for (int i = 0; i < count; i++)
                {
                    int pixelColor = NativeMethods.ReadInt32(bd.Scan0, index);
                    // An image with average lightness of 0.7 or more is multiplied by the mask.
                    // Darker images are recoloured by colour.
                    pixelColor = (lightness >= .7) ? MultiplyArgbColors(pixelColor, maskColor) : ConvertColorByColor(pixelColor, maskColor);
                    NativeMethods.WriteInt32(bd.Scan0, index, pixelColor);
                    index += 4;
                }
            }
            finally
            {
                res.UnlockBits(bd);
            }
            return res;
        }
        /// <summary>
        /// Averages HSL lightness, (max+min)/2, over a copy halved in each dimension. The RGB of
        /// transparent pixels is counted too.
        /// </summary>
        private static double CalcLightness(System.Drawing.Image sourceImage)
        {
            int exaction = 2;
            int w = sourceImage.Width;
            int h = sourceImage.Height;
            // Images 2 pixels or smaller in either dimension are sampled at full size.
            if (w <= exaction || h <= exaction)
                exaction = 1;
            int new_w = w / exaction;
            int new_h = h / exaction;
            Rectangle rect = new Rectangle(0, 0, new_w, new_h);
            Bitmap res = new Bitmap(new_w, new_h, PixelFormat.Format32bppArgb);
            SkinCounters.CreateBitmap++;
            SkinCounters.CreateBitmapMemSize += new_w * new_h * 4;
            using (System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(res))
            {
                gr.DrawImage(sourceImage, rect, new Rectangle(0, 0, w, h), GraphicsUnit.Pixel);
                SkinCounters.DrawBitmapCounter++;
            }
            BitmapData bd = res.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            double lightness = 0;
            try
            {
                int index = 0;
                int length = new_w * new_h;
                for (int i = 0; i < length; i++)
                {
                    Color pc = Color.FromArgb(NativeMethods.ReadInt32(bd.Scan0, index));
                    double r = pc.R / 255.0;
                    double g = pc.G / 255.0;
                    double b = pc.B / 255.0;
                    double v = Math.Max(r, g);
                    double m = Math.Min(r, g);
                    v = Math.Max(v, b);
                    m = Math.Min(m, b);
                    lightness += (m + v) / 2.0;
                    index += 4;
                }
                // An image half white and half black averages 0.5.
                lightness /= length;
            }
            finally
            {
                res.UnlockBits(bd);
                res.Dispose();
            }

            // Rounded to one decimal so the caller's 0.7 threshold compares against a coarse
            // value.
            return Math.Round(lightness, 1);
        }
        /// <summary>
        /// Light pixels, as judged by CheckColor, are multiplied by the mask, so white becomes the
        /// mask colour. Other pixels are recoloured by colour.
        /// </summary>
        public static int ColorsSmartBlending(int argb, int maskArgb)
        {
            if (!CheckColor(Color.FromArgb(argb)))
                return ConvertColorByColor(argb, maskArgb);
            return MultiplyArgbColors(argb, maskArgb);
        }
        public static Color ColorsSmartBlending(Color color, Color maskColor)
        {
            return Color.FromArgb(ColorsSmartBlending(color.ToArgb(), maskColor.ToArgb()));
        }

        /// <summary>
        /// Returns the same image when color is Empty or Transparent, when the image is not a
        /// Bitmap, or when it is a GIF. Otherwise it returns a new recoloured bitmap, which the
        /// caller then owns.
        /// </summary>
        public static Image GetColoredImage(Image image, Color color, SkinColorizationMode colorizationMode)
        {
            if (color == Color.Empty || color == Color.Transparent)
                return image;
            Bitmap src = image as Bitmap;
            if (src == null || src.RawFormat.Equals(ImageFormat.Gif))
                return image;
            // Must come first: ColorizeImageCore handles only 3- or 4-byte pixels, and colorizing
            // a copy leaves the caller's bitmap unchanged.
            src = GetColoredImageCore(src);
            ColorizeImageCore(color, colorizationMode, src);
            return src;
        }

        /// <summary>
        /// Rewrites the pixels in place, row by row using Stride, because 24bpp rows can carry
        /// padding.
        /// </summary>
        [SecuritySafeCritical]
        static void ColorizeImageCore(Color color, SkinColorizationMode colorizationMode, Bitmap img)
        {
            BitmapData data = img.LockBits(new Rectangle(Point.Empty, img.Size), ImageLockMode.ReadWrite, img.PixelFormat);
            IntPtr ptr = data.Scan0;
            int bytes = SolidColorHelper.CalcBytesPerPixel(img.PixelFormat);
            for (int y = 0; y < data.Height; y++)
            {
                int offset = y * data.Stride;
                for (int x = 0; x < data.Width; x++)
                {
                    // 24bpp pixels are stored in B, G, R order and have no alpha, so they are
                    // converted as opaque and the result's alpha is dropped.
                    if (bytes == 3)
                    {
                        byte b = Marshal.ReadByte(ptr, offset + 0);
                        byte g = Marshal.ReadByte(ptr, offset + 1);
                        byte r = Marshal.ReadByte(ptr, offset + 2);
                        Color resultColor = ConvertColor(Color.FromArgb(0xff, r, g, b), color, colorizationMode);
                        Marshal.WriteByte(ptr, offset + 0, resultColor.B);
                        Marshal.WriteByte(ptr, offset + 1, resultColor.G);
                        Marshal.WriteByte(ptr, offset + 2, resultColor.R);
                    }
                    else
                    {
                        Color resultColor = ConvertColor(Color.FromArgb(Marshal.ReadInt32(ptr, offset)), color, colorizationMode);
                        Marshal.WriteInt32(ptr, offset, resultColor.ToArgb());
                    }
                    offset += bytes;
                }
            }
            img.UnlockBits(data);
        }

        /// <summary>
        /// Bitmaps in formats other than 32bpp ARGB and 24bpp RGB are redrawn onto a transparent
        /// 32bpp ARGB canvas. Those two formats are cloned as they are. Either way the caller gets
        /// a new bitmap.
        /// </summary>
        public static Bitmap GetColoredImageCore(Bitmap img)
        {
            if (img.PixelFormat != PixelFormat.Format32bppArgb && img.PixelFormat != PixelFormat.Format24bppRgb)
            {
                Bitmap res = new Bitmap(img.Width, img.Height, PixelFormat.Format32bppArgb);
                SkinCounters.CreateBitmap++;
                SkinCounters.CreateBitmapMemSize += res.Width * res.Height * 4;
                res.SetResolution(img.HorizontalResolution, img.VerticalResolution);
                using (System.Drawing.Graphics gr = System.Drawing.Graphics.FromImage(res))
                {
                    gr.Clear(Color.Transparent);
                    gr.DrawImage(img, Point.Empty);
                    SkinCounters.DrawBitmapCounter++;
                }
                return res;
            }
            SkinCounters.DisposeBitmapCounter++;
            return img = (Bitmap)img.Clone();
        }


        public SkinImageColorizer()
        {
        }
        /// <summary>
        /// Created on first use. Assigning a different instance redirects every static conversion
        /// method, and null assignments are ignored.
        /// </summary>
        static SkinImageColorizer defaultSkinImageColorizer;
        public static SkinImageColorizer Default
        {
            get
            {
                if (defaultSkinImageColorizer == null)
                {
                    defaultSkinImageColorizer =  new SkinImageColorizer();
                }
                return defaultSkinImageColorizer;
            }
            set
            {
                if (value == null || defaultSkinImageColorizer == value)
                    return;
                defaultSkinImageColorizer = value;
            }
        }

        /// <summary>
        /// baseSchemeName is changed through ActiveSchemeName. currentSchemeName is changed only by
        /// SetColorScheme, which does not raise a style change.
        /// </summary>
        static string baseSchemeName = string.Empty;
        static string currentSchemeName = string.Empty;
        public static void SetColorScheme(string name)
        {
            currentSchemeName = name;
        }
        public static string ActiveSchemeName
        {
            get
            {
                // A non-empty current name overrides the base name.
                if (currentSchemeName != string.Empty)
                    return currentSchemeName;
                return baseSchemeName;
            }
            set
            {
                if (baseSchemeName == value)
                    return;
                // Only a real change to the base name notifies the default look-and-feel through
                // OnStyleChanged.
                baseSchemeName = value;
                CYMENEX.LookAndFeel.UserLookAndFeel.Default.OnStyleChanged();
            }
        }


    }
}
