/*
 * Static helpers that convert pixel sizes, rectangles and paddings between logical units and the
 * current screen scale, with optional touch UI enlargement. The Scale and DeScale families
 * multiply or divide by a factor the caller supplies, finish in Round, and return their input
 * unchanged when WindowsFormsSettings disallows auto scale. Methods without a factor argument take
 * it from GetScaleFactor, which divides the DPI reported by the replaceable DPISettingsProvider by
 * 96. Touch-aware methods ask the replaceable LookAndFeelProvider's active look and feel whether
 * to enlarge further, and by how much.
 */
using CYMENEX.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils.DPI;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.Utils.Text;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CYMENEX.Utils {
    public static class ScaleUtils
    {
        /// <summary>
        /// Cache behind the ScaleFactor property; a zero width means it has not been computed yet.
        /// </summary>
        private static SizeF scaleFactor = SizeF.Empty;

        /// <summary>
        /// Subtracted before truncation in Round, so values exactly halfway round toward zero:
        /// Round(2.5f) is (int)2.99 = 2, while Round(2.6f) is (int)3.09 = 3.
        /// </summary>
        internal static float RoundingConstant = 0.01f;
        /// <summary>
        /// Default for the touchUIFactor parameters, so touch mode doubles a value before DPI
        /// scaling.
        /// </summary>
        private const int DefaultTouchUIFactor = 2;

        [DXBrowsableAttribute(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static bool AllowScale
        {
            get
            {
                // Read from WindowsFormsSettings on every access, so each Scale or DeScale call
                // sees the current setting.
                return XtraEditors.WindowsFormsSettings.GetAllowAutoScale();
            }
        }

        #region ScaleSize\Vertical\Horizontal

        /// <summary>
        /// Scale the size by the given factor
        /// </summary>
        /// <param name="size">The size</param>
        /// <param name="scaleFactor">The scale factor</param>
        /// <returns>The scaled size</returns>
        public static Size ScaleSize(Size size, float scaleFactor)
        {
            return ScaleSize(size, new SizeF(scaleFactor, scaleFactor));
        }

        /// <summary>
        /// Scale the size by the given factor
        /// </summary>
        /// <param name="size">The size</param>
        /// <param name="scaleFactor">The scale factor</param>
        /// <returns>The scaled size</returns>
        public static Size ScaleSize(Size size, SizeF scaleFactor)
        {
            if (!AllowScale) return size;
            // Width uses the horizontal factor and height the vertical one; for example (100, 50)
            // with factor (1.25, 1.5) gives (125, 75).
            return new Size(ScaleHorizontal(size.Width, scaleFactor.Width), ScaleVertical(size.Height, scaleFactor.Height));
        }

        public static Rectangle ScaleRectangle(Rectangle bounds, SizeF scaleFactor)
        {
            if (!AllowScale) return bounds;
            // Only the size is scaled; Location is kept as is.
            return new Rectangle(bounds.Location, ScaleSize(bounds.Size, scaleFactor));
        }

        /// <summary>
        /// Scales a vertical dimension by the given factor
        /// </summary>
        /// <param name="height">The value</param>
        /// <param name="scaleFactor">The scale factor</param>
        /// <returns>The scaled value</returns>
        public static int ScaleVertical(int height, float scaleFactor)
        {
            // Zero and int.MaxValue pass through unchanged before AllowScale is even checked. Any
            // other value, negative ones included, is multiplied and rounded: 15 at 1.5 gives
            // Round(22.5) = 22.
            if (height == 0 || height == int.MaxValue) return height;
            if (!AllowScale) return height;
            return Round(scaleFactor * height);
        }

        /// <summary>
        /// Scales a horizontal dimension by the given factor
        /// </summary>
        /// <param name="width">The dimension</param>
        /// <param name="scaleFactor">The scale factor</param>
        /// <returns>The scaled dimension</returns>
        public static int ScaleHorizontal(int width, float scaleFactor)
        {
            // Same rules as ScaleVertical; callers pass the horizontal axis factor here.
            if (width == 0 || width == int.MaxValue) return width;
            if (!AllowScale) return width;
            return Round(scaleFactor * width);
        }

        #endregion

        #region DeScaleSizeVertical\Horizontal

        /// <summary>
        /// Opposite to ScaleSize methods
        /// </summary>
        /// <param name="size">The size</param>
        /// <param name="scaleFactor">The scale factor</param>
        /// <returns>The unscaled size</returns>
        public static Size DeScaleSize(Size size, SizeF scaleFactor)
        {
            if (!AllowScale) return size;
            return new Size(DeScaleHorizontal(size.Width, scaleFactor.Width), DeScaleVertical(size.Height, scaleFactor.Height));
        }

        public static Rectangle DeScaleRectangle(Rectangle bounds, SizeF scaleFactor)
        {
            if (!AllowScale) return bounds;
            return new Rectangle(bounds.Location, DeScaleSize(bounds.Size, scaleFactor));
        }

        /// <summary>
        /// Opposite to ScaleVertical method
        /// </summary>
        /// <param name="height">The dimension</param>
        /// <param name="scaleFactor">The scale factor</param>
        /// <returns>The unscaled dimension</returns>
        public static int DeScaleVertical(int height, float scaleFactor)
        {
            // A zero factor returns the value unchanged instead of dividing by zero. Otherwise the
            // value is divided and rounded: 30 at 1.5 gives 20.
            if (height == 0 || height == int.MaxValue || scaleFactor == 0) return height;
            if (!AllowScale) return height;
            return Round(height / scaleFactor);
        }

        /// <summary>
        /// Opposite to ScaleHorizontal method
        /// </summary>
        /// <param name="width">The dimension</param>
        /// <param name="scaleFactor">The scale factor</param>
        /// <returns>The unscaled dimension</returns>
        public static int DeScaleHorizontal(int width, float scaleFactor)
        {
            if (width == 0 || width == int.MaxValue || scaleFactor == 0) return width;
            if (!AllowScale) return width;
            return Round(width / scaleFactor);
        }

        #endregion

        public static int ScaleValue(int value, bool isTouchUI, float dpiScaleFactor, double touchUIFactor = DefaultTouchUIFactor)
        {
            // Touch enlargement comes first and DPI scaling second, each rounded on its own: 10
            // with touch and DPI factor 1.25 becomes 20, then Round(25) = 25. When AllowScale is
            // false both steps return the value unchanged.
            var touchValue = isTouchUI ? ScaleHorizontal(value, (float)touchUIFactor) : value;
            return ScaleHorizontal(touchValue, dpiScaleFactor);
        }

        public static Size ScaleSize(Size size, bool isTouchUI, float dpiScaleFactor, double touchUIFactor = DefaultTouchUIFactor)
        {
            // Both axes use the same touch and DPI factors.
            return new Size(ScaleValue(size.Width, isTouchUI, dpiScaleFactor, touchUIFactor),
                ScaleValue(size.Height, isTouchUI, dpiScaleFactor, touchUIFactor));
        }

        public static Padding ScalePadding(Padding padding, float scaleFactor)
        {
            // Left and Right go through the horizontal path and Top and Bottom through the
            // vertical one, so zero sides stay zero.
            return new Padding(
                ScaleHorizontal(padding.Left, scaleFactor), ScaleVertical(padding.Top, scaleFactor),
                ScaleHorizontal(padding.Right, scaleFactor), ScaleVertical(padding.Bottom, scaleFactor));
        }

        public static Padding ScalePadding(Padding padding, SizeF scaleFactor)
        {
            return new Padding(
                ScaleHorizontal(padding.Left, scaleFactor.Width), ScaleVertical(padding.Top, scaleFactor.Height),
                ScaleHorizontal(padding.Right, scaleFactor.Width), ScaleVertical(padding.Bottom, scaleFactor.Height));
        }

        public static Padding DeScalePadding(Padding padding, float scaleFactor)
        {
            return new Padding(
                DeScaleHorizontal(padding.Left, scaleFactor), DeScaleVertical(padding.Top, scaleFactor),
                DeScaleHorizontal(padding.Right, scaleFactor), DeScaleVertical(padding.Bottom, scaleFactor));
        }

        public static Padding DeScalePadding(Padding padding, SizeF scaleFactor)
        {
            return new Padding(
                DeScaleHorizontal(padding.Left, scaleFactor.Width), DeScaleVertical(padding.Top, scaleFactor.Height),
                DeScaleHorizontal(padding.Right, scaleFactor.Width), DeScaleVertical(padding.Bottom, scaleFactor.Height));
        }

        /// <summary>
        /// Adds or subtracts one half minus RoundingConstant, then truncates, giving
        /// round-to-nearest with halves toward zero: Round(-2.5f) is (int)-2.99 = -2. Fractions up
        /// to RoundingConstant above one half also go toward zero: 2.505f gives (int)2.995 = 2.
        /// </summary>
        public static int Round(float val)
        {
            if (val >= 0)
                return (int)(val + 0.5f - RoundingConstant);

            return (int)(val - 0.5f + RoundingConstant);
        }

        /// <summary>
        /// Same rule as the float overload; the float constant is widened to double before the
        /// arithmetic.
        /// </summary>
        public static int Round(double val)
        {
            if (val >= 0)
                return (int)(val + 0.5 - RoundingConstant);

            return (int)(val - 0.5 + RoundingConstant);
        }

        /// <summary>
        /// Computed from GetScaleFactor on first read and kept afterwards. A value assigned through
        /// the setter is returned as is, unless its Width is zero, in which case the next read
        /// recomputes it.
        /// </summary>
        public static SizeF ScaleFactor
        {
            get
            {
                if (scaleFactor.Width == 0)
                    scaleFactor = GetScaleFactor();

                return scaleFactor;
            }
            set
            {
                scaleFactor = value;
            }
        }
        /// <summary>
        /// Unrounded and independent of AllowScale: 10 at 144 DPI gives 15.0.
        /// </summary>
        public static float ScaleValue(float value)
        {
            return value * GetScaleFactor().Width;
        }
        /// <summary>
        /// Scales by the system DPI factor through ScaleValueCore, which skips the AllowScale
        /// check, then optionally applies touch scaling. Example: 10 at 120 DPI gives Round(12.5) =
        /// 12; with scaleByTouch, under a touch look and feel whose touch factor is 2, that becomes
        /// 24.
        /// </summary>
        public static int ScaleValue(int value, bool scaleByTouch = false)
        {
            int result = ScaleValueCore(value, GetScaleFactor().Width);
            return scaleByTouch ? ScaleValueByTouch(result) : result;
        }
        /// <summary>
        /// A null helper returns the value unscaled, with no touch scaling either; otherwise the
        /// helper scales the axis first and touch scaling follows.
        /// </summary>
        public static int ScaleHorizontalWithTouchScale(int value, ScaleHelper scaleHelper)
        {
            return scaleHelper == null ? value : ScaleValueByTouch(scaleHelper.ScaleHorizontal(value));
        }
        public static int ScaleVerticalWithTouchScale(int value, ScaleHelper scaleHelper)
        {
            return scaleHelper == null ? value : ScaleValueByTouch(scaleHelper.ScaleVertical(value));
        }
        /// <summary>
        /// Returns the value unchanged unless the active look and feel reports touch UI.
        /// </summary>
        static int ScaleValueByTouch(int result)
        {
            if (!ActiveLookAndFeel.GetTouchUI())
                return result;
            return ScaleValueCore(result, ActiveLookAndFeel.GetTouchScaleFactor());
        }
        public static Size ScaleValue(Size sz, bool scaleByTouch = false)
        {
            return new Size(ScaleValue(sz.Width, scaleByTouch), ScaleValue(sz.Height, scaleByTouch));
        }
        /// <summary>
        /// Divides by the system DPI factor without rounding; it undoes ScaleValue(float).
        /// </summary>
        public static float DeScaleValue(float value)
        {
            return value / GetScaleFactor().Width;
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static Size ScaleContentWithTouchScale(Size size)
        {
            return new Size(ScaleContentWithTouchScale(size.Width), ScaleContentWithTouchScale(size.Height));
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static Size ScaleContentWithTouchScale(Size size, SizeF scaleFactor)
        {
            return new Size(ScaleContentWithTouchScale(size.Width, scaleFactor.Width), ScaleContentWithTouchScale(size.Height, scaleFactor.Height));
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static Size ScaleContentWithTouchScale(Size size, ScaleHelper scaleHelper)
        {
            // A null helper leaves the size unscaled.
            if (scaleHelper == null)
                return size;
            return ScaleContentWithTouchScale(size, scaleHelper.ScaleFactor);
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static int ScaleContentWithTouchScale(int value)
        {
            return ScaleContentWithTouchScale(value, GetScaleFactor().Width);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static int ScaleContentWithTouchScale(int value, ScaleHelper scaleHelper)
        {
            if (scaleHelper == null)
                return value;
            return ScaleContentWithTouchScale(value, scaleHelper.ScaleFactor.Width);
        }
        [EditorBrowsable(EditorBrowsableState.Never)]
        public static int ScaleContentWithTouchScale(int value, float scaleFactor)
        {
            // Without touch UI this is plain DPI scaling. With touch UI, 40 percent of the value
            // (rounded) is enlarged by the default touch factor and the rest only by DPI: 20 at
            // factor 1 splits into 12 and 8, giving 12 + 16 = 28. When AllowScale is false both
            // parts pass through and the result equals the input.
            if (!ActiveLookAndFeel.GetTouchUI())
                return ScaleValue(value, false, scaleFactor);
            const double someMetrixToCalcIncreaseValue = 0.4;
            int increaseValue = Round(value * someMetrixToCalcIncreaseValue);
            return ScaleValue(value - increaseValue, false, scaleFactor) +
                ScaleValue(increaseValue, true, scaleFactor);
        }
        /// <summary>
        /// Each side is scaled by the system DPI factor, without touch scaling.
        /// </summary>
        public static Padding ScalePadding(Padding padding)
        {
            return new Padding(
                ScaleValue(padding.Left), ScaleValue(padding.Top),
                ScaleValue(padding.Right), ScaleValue(padding.Bottom));
        }

        /// <summary>
        /// Shared multiply-and-round step with no AllowScale or zero checks.
        /// </summary>
        static int ScaleValueCore(int value, float scaleFactor)
        {
            return Round(value * scaleFactor);
        }

        static Utils.ScaleUtils.ILookAndFeelProvider lookAndFeelProvider;
        /// <summary>
        /// Raw slot. Setting it, for example to a TestLookAndFeelProvider, changes the provider
        /// behind every touch-aware method; setting null makes the next LookAndFeelProvider read
        /// create a default again.
        /// </summary>
        public static Utils.ScaleUtils.ILookAndFeelProvider LookAndFeelProviderCore
        {
            get { return lookAndFeelProvider; }
            set { lookAndFeelProvider = value; }
        }
        /// <summary>
        /// Lazily creates and stores a DefaultLookAndFeelProvider when none has been set.
        /// </summary>
        public static Utils.ScaleUtils.ILookAndFeelProvider LookAndFeelProvider
        {
            get
            {
                var result = LookAndFeelProviderCore;
                if (result == null)
                {
                    result = new Utils.ScaleUtils.DefaultLookAndFeelProvider();
                    LookAndFeelProviderCore = result;
                }
                return result;
            }
        }

        static Utils.ScaleUtils.IDPISettingsProvider dpiSettingsProvider;
        /// <summary>
        /// Assigning a TestDPISettingsProvider fixes the DPI that GetScaleFactor sees; the
        /// ScaleFactor cache is separate and keeps any value it already holds.
        /// </summary>
        public static Utils.ScaleUtils.IDPISettingsProvider DPISettingsProviderCore
        {
            get { return dpiSettingsProvider; }
            set { dpiSettingsProvider = value; }
        }
        /// <summary>
        /// Lazily creates a DefaultDPISettingsProvider, which caches the queried DPI inside that
        /// instance.
        /// </summary>
        public static Utils.ScaleUtils.IDPISettingsProvider DPISettingsProvider
        {
            get
            {
                var result = DPISettingsProviderCore;
                if (result == null)
                {
                    result = new Utils.ScaleUtils.DefaultDPISettingsProvider();
                    DPISettingsProviderCore = result;
                }
                return result;
            }
        }


        static UserLookAndFeel ActiveLookAndFeel
        {
            get { return Utils.ScaleUtils.LookAndFeelProvider.LookAndFeel; }
        }

        /// <summary>
        /// inflate given rectangle based on scalefactor
        /// </summary>
        /// <param name="rect"></param>
        /// <returns></returns>
        public static Rectangle Inflate(Rectangle rect)
        {
            // Grows the rectangle by half of the scaled growth on each side, keeping it centred:
            // width 100 at factor 1.5 gives w = 25, a new width of 150 and X moved left by 25. Odd
            // growth is truncated: 100 at 1.25 gives w = 12 and width 124.
            int w = (ScaleValue(rect.Width) - rect.Width) / 2;
            int h = (ScaleValue(rect.Height) - rect.Height) / 2;
            return Rectangle.Inflate(rect, w, h);
        }

        public static SizeF GetScaleFactor()
        {
            return GetScaleFactor(GetSystemDPI());
        }

        public static SizeF GetScaleFactor(Size sz)
        {
            // 96 DPI is the unit factor: 96 gives 1.0, 120 gives 1.25 and 144 gives 1.5.
            return new SizeF(sz.Width / 96.0f, sz.Height / 96.0f);
        }

        public static Size GetSystemDPI()
        {
            return Utils.ScaleUtils.DPISettingsProvider.GetSystemDPI();
        }

        /// <summary>
        /// Scales a size by the logical pixels per inch of a desktop device context rather than
        /// through DPISettingsProvider, so a replaced provider does not affect it.
        /// </summary>
        public static Size GetScaleSize(Size size)
        {
            Size res = Size.Empty;

            // no graphics here - use desktop dc
            CYMENEX.Utils.Drawing.GraphicsInfo.Default.AddGraphics(null);
            // The HDC must be released before ReleaseGraphics; the finally block does this in that
            // order even if the query throws.
            IntPtr hDC = CYMENEX.Utils.Drawing.GraphicsInfo.Default.Graphics.GetHdc();
            try
            {
                // Convert.ToInt32 rounds halves to even, unlike Round: 10 at 120 DPI is 12.5 and
                // becomes 12.
                res = new Size(Convert.ToInt32(size.Width * HdcPixelUtils.GetLogicPixelPerInchX(hDC) / 96.0),
                    Convert.ToInt32(size.Height * HdcPixelUtils.GetLogicPixelPerInchY(hDC) / 96.0)
                    );
            }
            finally
            {
                CYMENEX.Utils.Drawing.GraphicsInfo.Default.Graphics.ReleaseHdc(hDC);
                CYMENEX.Utils.Drawing.GraphicsInfo.Default.ReleaseGraphics();
            }
            return res;
        }

        public static bool IsLargeFonts
        {
            get
            {
                // Compares 10 logical units mapped to device pixels against 12: at 96 DPI they map
                // to 10 and this is true, while at 120 DPI 12.5 becomes 12 and this is false.
                return GetScaleSize(new Size(10, 10)).Width < 12;
            }
        }

        public interface ILookAndFeelProvider
        {
            UserLookAndFeel LookAndFeel { get; }
        }
        /// <summary>
        /// The public LookAndFeel returns whatever the subclass supplies through ActiveLookAndFeel.
        /// </summary>
        public abstract class LookAndFeelProviderBase : Utils.ScaleUtils.ILookAndFeelProvider
        {
            public UserLookAndFeel LookAndFeel { get { return ActiveLookAndFeel; } }
            protected abstract UserLookAndFeel ActiveLookAndFeel { get; }
        }
        public class DefaultLookAndFeelProvider : Utils.ScaleUtils.LookAndFeelProviderBase
        {
            protected override UserLookAndFeel ActiveLookAndFeel { get { return UserLookAndFeel.Default; } }
        }
        /// <summary>
        /// Returns the look and feel passed to its constructor, so assigning it through
        /// LookAndFeelProviderCore pins ScaleUtils to that instance.
        /// </summary>
        public class TestLookAndFeelProvider : Utils.ScaleUtils.LookAndFeelProviderBase
        {
            readonly UserLookAndFeel lookAndFeel;
            public TestLookAndFeelProvider(UserLookAndFeel lookAndFeel) { this.lookAndFeel = lookAndFeel; }
            protected override UserLookAndFeel ActiveLookAndFeel { get { return lookAndFeel; } }
        }


        public interface IDPISettingsProvider
        {
            Size GetSystemDPI();
        }
        public abstract class DPISettingsProviderBase : Utils.ScaleUtils.IDPISettingsProvider
        {
            #region IDPISettingsProvider Members
            public Size GetSystemDPI()
            {
                return GetSystemDPICore();
            }
            protected abstract Size GetSystemDPICore();
            #endregion
        }
        public class DefaultDPISettingsProvider : Utils.ScaleUtils.DPISettingsProviderBase
        {
            /// <summary>
            /// Index constants passed to the native GetDeviceCaps call for the horizontal and
            /// vertical values.
            /// </summary>
            const int LogPixelsX = 88;
            const int LogPixelsY = 90;
            Size cachedSize = Size.Empty;
            /// <summary>
            /// Queries the screen DC once and caches the result in this instance; it queries again
            /// only while the cached size is empty, that is, both values zero. The DC from GetDC is
            /// released in finally even if a query fails.
            /// </summary>
            protected override Size GetSystemDPICore()
            {
                if (cachedSize.IsEmpty)
                {
                    IntPtr screen = (IntPtr)CYMENEX.Utils.Drawing.Helpers.NativeMethods.GetDC((CYMENEX.Utils.Drawing.Helpers.NativeMethods.HWND)IntPtr.Zero);
                    try
                    {
                        int x = CYMENEX.Utils.Drawing.Helpers.NativeMethods.GetDeviceCaps((CYMENEX.Utils.Drawing.Helpers.NativeMethods.HDC)screen, LogPixelsX);
                        int y = CYMENEX.Utils.Drawing.Helpers.NativeMethods.GetDeviceCaps((CYMENEX.Utils.Drawing.Helpers.NativeMethods.HDC)screen, LogPixelsY);
                        cachedSize = new Size(x, y);
                    }
                    finally
                    {
                        CYMENEX.Utils.Drawing.Helpers.NativeMethods.ReleaseDC(IntPtr.Zero, screen);
                    }
                }
                return cachedSize;
            }
        }
        /// <summary>
        /// Returns a fixed DPI; the int constructor uses one value for both axes, so 144 gives
        /// factor 1.5 through GetScaleFactor.
        /// </summary>
        public class TestDPISettingsProvider : Utils.ScaleUtils.DPISettingsProviderBase
        {
            readonly Size size;
            public TestDPISettingsProvider(int sz) : this(new Size(sz, sz)) { }
            public TestDPISettingsProvider(Size size) { this.size = size; }
            protected override Size GetSystemDPICore()
            {
                return size;
            }
        }

    }

}
