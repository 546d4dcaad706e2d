/*
 * Reports font metrics by scaling the face's em-unit values to the font size, and owns the face,
 * which Dispose releases. Ascent, Descent and LineSpacing stay in the font's own unit. Height
 * converts line spacing by the unit's DPI relative to 96.
 */
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Internal.Fonts;

namespace CYMENEX.Drawing.Skia.Internal {
    class SkiaPlatformFont : IDXPlatformFont {

        readonly DXGraphicsUnit unit;
        readonly DXFontFace face;
        readonly float size;

        static float GetMetric(float metric, float emSize, float size) {
            // For example, a metric of 1500 with 2000 units per em at size 12 gives 1500 / 2000 ×
            // 12 = 9.
            return metric / emSize * size;
        }

        public string Name => face.GetWin32FamilyName();
        public float Height => GetHeight();
        public float Ascent {
            get
            {
                var metrics = face.Metrics;
                return GetMetric(metrics.EmAscent, metrics.UnitsPerEm, size);
            }
        }
        public float Descent {
            get
            {
                var metrics = face.Metrics;
                return GetMetric(metrics.EmDescent, metrics.UnitsPerEm, size);
            }
        }
        public float LineSpacing {
            get
            {
                var metrics = face.Metrics;
                return GetMetric(metrics.EmLineSpacing, metrics.UnitsPerEm, size);
            }
        }

        public SkiaPlatformFont(DXFontFace face, float size, DXGraphicsUnit unit) {
            this.face = face;
            this.size = size;
            this.unit = unit;
        }

        public void Dispose() {
            face.Dispose();
        }

        public float GetHeight() {
            var metrics = face.Metrics;
            // The float cast forces floating-point division. Dividing by the unit's DPI and
            // multiplying by 96 leaves the value unchanged for a 96-DPI unit and halves it for a
            // 192-DPI unit.
            var lineSpacing = metrics.EmLineSpacing / (float)metrics.UnitsPerEm * size;

            //system font has 96DPI. and we need to take it into account:
            return lineSpacing / DXGraphicsDpi.UnitToDpi(unit) * 96;
        }
    }
}
