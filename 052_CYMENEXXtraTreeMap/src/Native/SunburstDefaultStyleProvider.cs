/*
 * Supplies a default item style and a default center-label style for a sunburst, both created once
 * in the constructor as new SunburstItemStyle instances and returned unchanged afterwards.
 */
using CYMENEX.TreeMap;

namespace CYMENEX.XtraTreeMap.Native
{
    public class SunburstDefaultStyleProvider : ISunburstDefaultStyleProvider
    {
        readonly SunburstItemStyle defaultStyle;
        readonly HierarchicalItemStyle defaultCenterLabelStyle;

        public SunburstItemStyle DefaultStyle => defaultStyle;
        public HierarchicalItemStyle DefaultCenterLabelStyle => defaultCenterLabelStyle;

        public SunburstDefaultStyleProvider()
        {
            defaultStyle = new SunburstItemStyle();
            defaultCenterLabelStyle = new SunburstItemStyle();
        }
    }
}
