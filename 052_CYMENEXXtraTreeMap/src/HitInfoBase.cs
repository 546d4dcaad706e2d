/*
 * Wraps an array of hit-testable elements and lets the treemap and sunburst hit-info types pull
 * out the element object of the type they ask for. Each property repeats the search on every read,
 * and each Is/In flag is just a null check on that search.
 */
namespace CYMENEX.XtraTreeMap
{
    public abstract class HitInfoBase
    {
        readonly CYMENEX.XtraTreeMap.Native.IHitTestableElement[] hitElements;
        internal HitInfoBase(CYMENEX.XtraTreeMap.Native.IHitTestableElement[] hitElements)
        {
            this.hitElements = hitElements;
        }
        protected T GetHitObject<T>() where T : class
        {
            // Scans from the end, so when several elements carry an object of type T, the one
            // latest in the array is returned; null if none matches.
            for (int i = hitElements.Length - 1; i >= 0; i--)
            {
                T hitObject = hitElements[i].Object as T;
                if (hitObject != null)
                    return hitObject;
            }
            return null;
        }
    }
    public class TreeMapHitInfo : HitInfoBase
    {
        public TreeMapItem TreeMapItem { get { return GetHitObject<TreeMapItem>(); } }
        public bool InTreeMapItem { get { return TreeMapItem != null; } }
        internal TreeMapHitInfo(CYMENEX.XtraTreeMap.Native.IHitTestableElement[] hitElements)
            : base(hitElements)
        {
        }
    }
    public class SunburstHitInfo : HitInfoBase
    {
        public SunburstItem SunburstItem { get { return GetHitObject<SunburstItem>(); } }
        public bool InSunburstItem { get { return SunburstItem != null; } }
        public SunburstCenterLabel CenterLabel { get { return GetHitObject<SunburstCenterLabel>(); } }
        public bool InCenterLabel { get { return CenterLabel != null; } }
        internal SunburstHitInfo(CYMENEX.XtraTreeMap.Native.IHitTestableElement[] hitElements)
            : base(hitElements)
        {
        }
    }
}
