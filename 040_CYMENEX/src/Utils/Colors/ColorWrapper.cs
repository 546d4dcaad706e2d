/*
 * Wraps System.Drawing.Color as an immutable ARGB byte struct and links the two types through a
 * converter registry. PlatformEngine's static constructor creates a PropertyConverterRegistry and
 * registers ColorWrapperConverter for System.Drawing.Color. Its static Convert and ConvertBack
 * forward to that registry. ColorWrapper.ConvertTo<T> goes through PlatformEngine.ConvertBack, so
 * turning a wrapper back into a platform color depends on that registration. The struct also
 * derives HSL-style hue, saturation and lightness from its bytes, and compares equal by all four
 * channels.
 */
using System;

namespace CYMENEX.Utils.Colors
{
    internal class ColorWrapperConverter : IPropertyConverter
    {
        public object Convert(object src)
        {
            // This is an unboxing cast, so src must be a boxed System.Drawing.Color or the cast
            // throws. All four channels, alpha included, are copied.
            System.Drawing.Color color = (System.Drawing.Color)src;
            return new ColorWrapper(color.A, color.R, color.G, color.B);
        }

        public object ConvertBack(object dst)
        {
            ColorWrapper wrapper = (ColorWrapper)dst;
            // Color.FromArgb builds an unnamed color, so a named color keeps its ARGB value but
            // loses its name after Convert and then ConvertBack.
            return System.Drawing.Color.FromArgb(wrapper.A, wrapper.R, wrapper.G, wrapper.B);
        }
    }

    internal class PlatformEngine
    {
        /// <summary>
        /// Runs once before PlatformEngine is first used, so the Color converter is registered
        /// before any Convert or ConvertBack call reaches Converters.
        /// </summary>
        static PlatformEngine()
        {
            PropertyConverterRegistry registry = new PropertyConverterRegistry();
            PlatformEngine.Converters = registry;

            Converters.Register<System.Drawing.Color>(new ColorWrapperConverter(), true);
        }

        public static PropertyConverterRegistry Converters { get; private set; }

        public static object Convert(object src)
        {
            return Converters.Convert(src);
        }

        public static TSource ConvertBack<TSource>(object dst)
        {
            return Converters.ConvertBack<TSource>(dst);
        }
    }

    public struct ColorWrapper : IEquatable<ColorWrapper>
    {
        private readonly byte _A;
        private readonly byte _R;
        private readonly byte _G;
        private readonly byte _B;

        public byte A
        {
            get { return _A; }
        }

        public byte R
        {
            get { return _R; }
        }

        public byte G
        {
            get { return _G; }
        }

        public byte B
        {
            get { return _B; }
        }

        /// <summary>
        /// Alpha defaults to 255, an opaque color.
        /// </summary>
        public ColorWrapper(byte r, byte g, byte b)
            : this(255, r, g, b)
        {
        }

        public ColorWrapper(byte a, byte r, byte g, byte b)
        {
            _A = a;
            _R = r;
            _G = g;
            _B = b;
        }

        /// <summary>
        /// Resolves T through the registry. With the registration in PlatformEngine, T =
        /// System.Drawing.Color yields Color.FromArgb of the four bytes.
        /// </summary>
        public static T ConvertTo<T>(ColorWrapper color)
        {
            return PlatformEngine.ConvertBack<T>(color);
        }

        public static ColorWrapper FromArgb(byte r, byte g, byte b)
        {
            return FromArgb(255, r, g, b);
        }

        public static ColorWrapper FromArgb(byte a, byte r, byte g, byte b)
        {
            return new ColorWrapper(a, r, g, b);
        }

        /// <summary>
        /// Returns hue in degrees in [0, 360), based on the largest channel. Example: R=255, G=0,
        /// B=128 gives r=1, b≈0.502, delta=1, h=(0-0.502)·60≈-30.1, which wraps to about 329.9.
        /// Grays return 0 early, which also keeps delta from being zero in the divisions below.
        /// </summary>
        public double GetHue()
        {
            if (R == G && G == B)
            {
                return 0; // 0 makes as good an UNDEFINED value as any
            }

            float r = R / 255.0f;
            float g = G / 255.0f;
            float b = B / 255.0f;
            float h = 0;

            float max = r;
            max = Math.Max(g, max);
            max = Math.Max(b, max);

            float min = r;
            min = Math.Min(g, min);
            min = Math.Min(b, min);

            float delta = max - min;
            // Ties for the maximum go to red first, then green. So yellow (R=G=255, B=0) takes the
            // red branch: (1-0)/1·60 = 60.
            if (r == max)
            {
                h = (g - b) / delta;
            }
            else if (g == max)
            {
                h = 2 + (b - r) / delta;
            }
            else if (b == max)
            {
                h = 4 + (r - g) / delta;
            }
            h *= 60;
            if (h < 0)
            {
                h += 360;
            }

            return h;
        }

        /// <summary>
        /// Returns HSL saturation in [0, 1]; the formula switches at lightness 0.5. Example: R=200,
        /// G=100, B=100 gives max≈0.784, min≈0.392, l≈0.588, so s≈0.392/0.824≈0.476.
        /// </summary>
        public float GetSaturation()
        {
            float r = R / 255.0f;
            float g = G / 255.0f;
            float b = B / 255.0f;
            float s = 0;

            float max = r;
            max = Math.Max(g, max);
            max = Math.Max(b, max);

            float min = r;
            min = Math.Min(g, min);
            min = Math.Min(b, min);

            // if max == min, then there is no color and
            // the saturation is zero.
            //
            if (max == min)
            {
                return s;
            }

            float l = (max + min) / 2;
            if (l <= 0.5)
            {
                s = (max - min) / (max + min);
            }
            else
            {
                s = (max - min) / (2 - max - min);
            }
            return s;
        }

        /// <summary>
        /// Returns the unweighted mean of the largest and smallest channel, so pure blue and pure
        /// yellow both give 0.5.
        /// </summary>
        public float GetBrightness()
        {
            float r = R / 255.0f;
            float g = G / 255.0f;
            float b = B / 255.0f;

            float max = r;
            max = Math.Max(g, max);
            max = Math.Max(b, max);

            float min = r;
            min = Math.Min(g, min);
            min = Math.Min(b, min);

            return (float)(max + min) / 2;
        }

        public bool Equals(ColorWrapper another)
        {
            return _R == another._R &&
                _G == another._G &&
                _B == another._B &&
                _A == another._A;
        }

        public override bool Equals(object obj)
        {
            return obj is ColorWrapper && Equals((ColorWrapper)obj);
        }

        /// <summary>
        /// Packs A, R, G and B into the four bytes of the int, so two unequal colors never share a
        /// hash. An alpha of 128 or more makes the hash negative.
        /// </summary>
        public override int GetHashCode()
        {
            return _A << 24 | _R << 16 | _G << 8 | _B;
        }

        public static bool operator ==(ColorWrapper left, ColorWrapper right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(ColorWrapper left, ColorWrapper right)
        {
            return !left.Equals(right);
        }

        /// <summary>
        /// Alpha is left out, so colors that differ only in alpha print the same even though they
        /// are not equal.
        /// </summary>
        public override string ToString()
        {
            return string.Format("R={0}, G={1}, B={2}", R, G, B);
        }
    }
}
