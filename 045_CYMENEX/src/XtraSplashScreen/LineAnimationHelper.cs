/*
 * Animates a row of dots by changing their opacity. Start reads the point count, size and indent
 * once, checks them, and starts a 150 ms base timer. Each tick only increments clockValue, and the
 * base then requests a repaint. Draw fills each dot with the fore color at an alpha computed from
 * clockValue and the dot's index.
 */
using CYMENEX.Utils;
using CYMENEX.Utils.Extensions;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace CYMENEX.XtraSplashScreen
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class LineAnimationHelper : OverlayAnimationHelperBase
    {
        /// <summary>Initializes a new instance of the <see cref="CYMENEX.XtraSplashScreen.LineAnimationHelper"/> class.</summary>
        public LineAnimationHelper(Action invalidate, Func<LineAnimationParams> getParams)
            : base(invalidate)
        {
            Guard.ArgumentNotNull(getParams, nameof(getParams));
            this.getParams = getParams;
            clockValue = 0;
        }

        /// <summary>Overrides the default behaviour of the line animation.</summary>
        public override void Draw(OverlayLayeredWindowObjectInfoArgs args)
        {
            // The caller's smoothing mode is saved so the finally block can restore it after
            // anti-aliased drawing.
            SmoothingMode smoothingMode = args.Cache.SmoothingMode;
            args.Cache.SmoothingMode = SmoothingMode.AntiAlias;
            // Before Start runs, @params is its default value, whose PointCount of 0 makes the
            // loop below draw nothing.
            Rectangle rect = new Rectangle(args.LineBounds.Location, @params.GetPointSize());
            try
            {
                for (int index = 0; index < @params.PointCount; ++index)
                {
                    args.Cache.FillEllipse(CalculatePointColor(args, index), rect);
                    // Each dot is shifted right by its own size plus the gap, which matches the
                    // width from LineAnimationParams.GetSize.
                    rect.Offset(@params.Indent + @params.PointSize, 0);
                }
            }
            finally
            {
                args.Cache.SmoothingMode = smoothingMode;
            }
        }

        /// <summary>Overrides the default behavior with points animation.</summary>
        public override void Start()
        {
            @params = getParams();
            Guard.ArgumentPositive(@params.PointCount, "pointCount");
            Guard.ArgumentPositive(@params.PointSize, "pointSize");
            Guard.ArgumentNonNegative(@params.Indent, "indent");
            StartTimer(150);
        }

        protected override void OnTick()
        {
            ++clockValue;
        }

        private Color CalculatePointColor(OverlayLayeredWindowObjectInfoArgs args, int point)
        {
            // Keeps the fore color's RGB and replaces only its alpha.
            return Color.FromArgb(CalculatePointAlpha(args.ForeColor, point), args.ForeColor);
        }

        private int CalculatePointAlpha(Color foreColor, int point)
        {
            // Multiplies before dividing to keep integer precision. For example, 200 × 128 / 255 =
            // 100 when the fore color's alpha is 128.
            return CalculatePointAlphaCore(point) * foreColor.A / byte.MaxValue;
        }

        private int CalculatePointAlphaCore(int point)
        {
            // clockValue is used modulo twice the count to pick the half cycle. With 5 dots at
            // clock 2, the first half gives 55: dots 0–2 get 55 and dots 3–4 get 200. At clock 7,
            // the second half gives 210: dots 0–2 get 210 and dots 3–4 get 45. So a boundary
            // sweeps left to right and the two shades swap each pass.
            int num = clockValue % (2 * @params.PointCount) < @params.PointCount ? 55 : 210;
            if (point > clockValue % @params.PointCount)
                return byte.MaxValue - num;
            return num;
        }

        private readonly Func<LineAnimationParams> getParams;
        private int clockValue;
        private LineAnimationParams @params;
    }
}
