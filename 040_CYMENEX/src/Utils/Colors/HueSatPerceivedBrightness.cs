/*
 * Models a color as hue, saturation and perceived brightness, all on a 0 to 1 scale, and converts
 * to and from System.Drawing.Color. The color constructor takes hue as a fraction of the color
 * circle from the largest channel. Saturation is one minus the ratio of smallest to largest
 * channel, and brightness is a weighted root of the squared channels. ToColor inverts this through
 * ToRGB, which splits the hue circle into six sectors and solves for channel values that give the
 * stored brightness. Property setters clamp to [0, 1], the constructors store values unclamped,
 * and alpha is never kept.
 */
using System;

namespace CYMENEX.Utils.Colors
{
    public class HueSatPerceivedBrightness
    {
        private const double Pb = 0.114;
        private const double Pg = 0.587;
        private const double Pr = 0.299;
        private double hueCore;
        private double perceivedBrightness;
        private double saturationCore;

        public HueSatPerceivedBrightness()
        {
        }

        public HueSatPerceivedBrightness(System.Drawing.Color color)
        {
            // Example: (255, 128, 0) gives brightness sqrt(0.299·65025 + 0.587·16384)/255 ≈
            // 0.6685, hue (1/6)·0.502 ≈ 0.0837, and saturation 1 - 0/1 = 1.
            this.perceivedBrightness = GetPerceivedBrightness(color);
            // Grays, black included, get hue and saturation 0. Outside this case the largest
            // channel exceeds the smallest, so every denominator below is nonzero.
            if ((color.R == color.G) && (color.R == color.B))
            {
                this.hueCore = this.saturationCore = 0.0;
            }
            else
            {
                double num = color.R / 255.0;
                double num2 = color.G / 255.0;
                double num3 = color.B / 255.0;
                // Ties for the largest channel go to red, then green. Each case starts the hue at
                // the largest channel's boundary (0 or 1 for red, 1/3 for green, 2/3 for blue). It
                // then moves up to 1/6 toward the middle channel, scaled by (mid - min)/(max -
                // min).
                if ((num >= num2) && (num >= num3))
                {
                    if (num3 >= num2)
                    {
                        this.hueCore = 1.0 - ((0.16666666666666666 * (num3 - num2)) / (num - num2));
                        this.saturationCore = 1.0 - (num2 / num);
                    }
                    else
                    {
                        this.hueCore = 0.0 + ((0.16666666666666666 * (num2 - num3)) / (num - num3));
                        this.saturationCore = 1.0 - (num3 / num);
                    }
                }
                else if ((num2 >= num) && (num2 >= num3))
                {
                    if (num >= num3)
                    {
                        this.hueCore = 0.3333333333333333 - ((0.16666666666666666 * (num - num3)) / (num2 - num3));
                        this.saturationCore = 1.0 - (num3 / num2);
                    }
                    else
                    {
                        this.hueCore = 0.3333333333333333 + ((0.16666666666666666 * (num3 - num)) / (num2 - num));
                        this.saturationCore = 1.0 - (num / num2);
                    }
                }
                else if (num2 >= num)
                {
                    this.hueCore = 0.6666666666666666 - ((0.16666666666666666 * (num2 - num)) / (num3 - num));
                    this.saturationCore = 1.0 - (num / num3);
                }
                else
                {
                    this.hueCore = 0.6666666666666666 + ((0.16666666666666666 * (num - num2)) / (num3 - num2));
                    this.saturationCore = 1.0 - (num2 / num3);
                }
            }
        }

        /// <summary>
        /// Values are stored as given, without the clamping the setters apply; the third argument
        /// becomes the perceived brightness.
        /// </summary>
        public HueSatPerceivedBrightness(double hueCore, double saturationCore, double adaptiveLightness)
        {
            this.hueCore = hueCore;
            this.saturationCore = saturationCore;
            this.perceivedBrightness = adaptiveLightness;
        }

        public double Hue
        {
            get
            {
                return this.hueCore;
            }
            set
            {
                // Out-of-range values are pinned to the nearest end of [0, 1], so 1.2 becomes 1.0
                // and -0.1 becomes 0.0; Saturation and PerceivedBrightness do the same.
                if (value > 1.0)
                {
                    this.hueCore = 1.0;
                }
                else if (value < 0.0)
                {
                    this.hueCore = 0.0;
                }
                else
                {
                    this.hueCore = value;
                }
            }
        }

        public double PerceivedBrightness
        {
            get
            {
                return this.perceivedBrightness;
            }
            set
            {
                if (value > 1.0)
                {
                    this.perceivedBrightness = 1.0;
                }
                else if (value < 0.0)
                {
                    this.perceivedBrightness = 0.0;
                }
                else
                {
                    this.perceivedBrightness = value;
                }
            }
        }

        public double Saturation
        {
            get
            {
                return this.saturationCore;
            }
            set
            {
                if (value > 1.0)
                {
                    this.saturationCore = 1.0;
                }
                else if (value < 0.0)
                {
                    this.saturationCore = 0.0;
                }
                else
                {
                    this.saturationCore = value;
                }
            }
        }

        /// <summary>
        /// Divides the square root of the channels' squares, weighted 0.299, 0.587 and 0.114, by
        /// 255. The weights sum to 1, so white gives 1 and black gives 0.
        /// </summary>
        public static double GetPerceivedBrightness(System.Drawing.Color color)
        {
            return (Math.Sqrt(((0.299 * color.R) * color.R) + ((0.587 * color.G) * color.G) + ((0.114 * color.B) * color.B)) / 255.0);
        }

        /// <summary>
        /// invertSaturation is 1 - saturation, the ratio of smallest to largest channel. Each
        /// branch maps hue to t in [0, 1] within its sixth of the circle and picks the largest,
        /// middle and smallest channel. It then solves brightness² = weighted sum of their squares
        /// for the one unknown. The outputs are on a 0 to 1 scale but are not bounded here.
        /// </summary>
        private static void ToRGB(out double R, out double G, out double B, double perceivedBrightness, double hue, double invertSaturation)
        {
            // Fully saturated: the smallest channel is 0 and the middle is t times the largest.
            // Example: hue 0.0837 and brightness 0.6685 give t≈0.502 and R = sqrt(0.4469/(0.299 +
            // 0.587·0.252)) ≈ 1, G ≈ 0.502, which is (255, 128, 0) again.
            if (invertSaturation == 0.0)
            {
                if (hue < 0.16666666666666666)
                {
                    hue = 6.0 * (hue - 0.0);
                    R = Math.Sqrt((perceivedBrightness * perceivedBrightness) / (0.299 + ((0.587 * hue) * hue)));
                    G = R * hue;
                    B = 0.0;
                }
                else if (hue < 0.3333333333333333)
                {
                    // Falling sectors count t down from the next boundary, so t = 1 at hue 1/6 (R
                    // equals G) and t = 0 at hue 1/3 (pure green).
                    hue = 6.0 * (-hue + 0.3333333333333333);
                    G = Math.Sqrt((perceivedBrightness * perceivedBrightness) / (0.587 + ((0.299 * hue) * hue)));
                    R = G * hue;
                    B = 0.0;
                }
                else if (hue < 0.5)
                {
                    hue = 6.0 * (hue - 0.3333333333333333);
                    G = Math.Sqrt((perceivedBrightness * perceivedBrightness) / (0.587 + ((0.114 * hue) * hue)));
                    B = G * hue;
                    R = 0.0;
                }
                else if (hue < 0.6666666666666666)
                {
                    hue = 6.0 * (-hue + 0.6666666666666666);
                    B = Math.Sqrt((perceivedBrightness * perceivedBrightness) / (0.114 + ((0.587 * hue) * hue)));
                    G = B * hue;
                    R = 0.0;
                }
                else if (hue < 0.8333333333333334)
                {
                    hue = 6.0 * (hue - 0.6666666666666666);
                    B = Math.Sqrt((perceivedBrightness * perceivedBrightness) / (0.114 + ((0.299 * hue) * hue)));
                    R = B * hue;
                    G = 0.0;
                }
                else
                {
                    hue = 6.0 * (-hue + 1.0);
                    R = Math.Sqrt((perceivedBrightness * perceivedBrightness) / (0.299 + ((0.114 * hue) * hue)));
                    B = R * hue;
                    G = 0.0;
                }
            }
            else
            {
                // num is the middle channel over the smallest. Since smallest =
                // largest·invertSaturation and middle = smallest + t·(largest - smallest),
                // brightness² factors as smallest²·(w_largest/inv² + w_middle·num² + w_smallest).
                double num;
                if (hue < 0.16666666666666666)
                {
                    hue = 6.0 * (hue - 0.0);
                    num = 1.0 + (hue * ((1.0 / invertSaturation) - 1.0));
                    B = perceivedBrightness / Math.Sqrt(((0.299 / invertSaturation) / invertSaturation) + ((0.587 * num) * num) + 0.114);
                    R = B / invertSaturation;
                    G = B + (hue * (R - B));
                }
                else if (hue < 0.3333333333333333)
                {
                    hue = 6.0 * (-hue + 0.3333333333333333);
                    num = 1.0 + (hue * ((1.0 / invertSaturation) - 1.0));
                    B = perceivedBrightness / Math.Sqrt(((0.587 / invertSaturation) / invertSaturation) + ((0.299 * num) * num) + 0.114);
                    G = B / invertSaturation;
                    R = B + (hue * (G - B));
                }
                else if (hue < 0.5)
                {
                    hue = 6.0 * (hue - 0.3333333333333333);
                    num = 1.0 + (hue * ((1.0 / invertSaturation) - 1.0));
                    R = perceivedBrightness / Math.Sqrt(((0.587 / invertSaturation) / invertSaturation) + ((0.114 * num) * num) + 0.299);
                    G = R / invertSaturation;
                    B = R + (hue * (G - R));
                }
                else if (hue < 0.6666666666666666)
                {
                    hue = 6.0 * (-hue + 0.6666666666666666);
                    num = 1.0 + (hue * ((1.0 / invertSaturation) - 1.0));
                    R = perceivedBrightness / Math.Sqrt(((0.114 / invertSaturation) / invertSaturation) + ((0.587 * num) * num) + 0.299);
                    B = R / invertSaturation;
                    G = R + (hue * (B - R));
                }
                else if (hue < 0.8333333333333334)
                {
                    hue = 6.0 * (hue - 0.6666666666666666);
                    num = 1.0 + (hue * ((1.0 / invertSaturation) - 1.0));
                    G = perceivedBrightness / Math.Sqrt(((0.114 / invertSaturation) / invertSaturation) + ((0.299 * num) * num) + 0.587);
                    B = G / invertSaturation;
                    R = G + (hue * (B - G));
                }
                else
                {
                    hue = 6.0 * (-hue + 1.0);
                    num = 1.0 + (hue * ((1.0 / invertSaturation) - 1.0));
                    G = perceivedBrightness / Math.Sqrt(((0.299 / invertSaturation) / invertSaturation) + ((0.114 * num) * num) + 0.587);
                    R = G / invertSaturation;
                    B = G + (hue * (R - G));
                }
            }
        }

        public System.Drawing.Color ToColor()
        {
            double num;
            double num2;
            double num3;
            // Saturation is turned into invertSaturation here, so a saturation of exactly 1
            // selects the fully saturated branch.
            ToRGB(out num, out num2, out num3, this.PerceivedBrightness, this.Hue, 1.0 - this.Saturation);
            // If any channel is outside [0, 1], no RGB color has that hue, saturation and
            // brightness, and Color.Empty is returned. For example, hue 2/3, saturation 1 and
            // brightness 1 need B = sqrt(1/0.114) ≈ 2.96. Otherwise each channel is scaled to 0 to
            // 255 with Math.Round, and alpha is 255.
            return (((((num >= 0.0) && (num <= 1.0)) && ((num2 >= 0.0) && (num2 <= 1.0))) && ((num3 >= 0.0) && (num3 <= 1.0))) ? System.Drawing.Color.FromArgb((int) Math.Round((double) (num * 255.0)), (int) Math.Round((double) (num2 * 255.0)), (int) Math.Round((double) (num3 * 255.0))) : System.Drawing.Color.Empty);
        }
    }
}
