/*
 * Hit-tests a point against hot zones, returning the first zone whose HitTest accepts it at the
 * converter's DPI and the given zoom, or null if none does.
 */
using CYMENEX.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.SyvoRia.Layout.Export;
using System.Drawing;

namespace CYMENEX.SyvoRia.Layout {
    public static class HotZoneCalculator {
        public static HotZone CalculateHotZone(HotZoneCollection hotZones, Point point, float zoomFactor, DocumentLayoutUnitConverter unitConverter) {
            int count = hotZones.Count;
            // Zones are tried in index order, so where zones overlap the lowest index wins.
            for (int i = 0; i < count; i++) {
                HotZone hitTestResult = CalculateHotZone(hotZones[i], point, zoomFactor, unitConverter);
                if (hitTestResult != null)
                    return hitTestResult;
            }
            return null;
        }
        public static HotZone CalculateHotZone(HotZone hotZone, Point point, float zoomFactor, DocumentLayoutUnitConverter unitConverter) {
            return hotZone.HitTest(point, unitConverter, unitConverter.Dpi, zoomFactor) ? hotZone : null;
        }
    }
}
