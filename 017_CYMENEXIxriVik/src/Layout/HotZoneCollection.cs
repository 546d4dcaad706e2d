/*
 * List of hot zones with no members added to List<HotZone>.
 */
using System.Collections.Generic;

namespace CYMENEX.IxriVik.Layout
{
    public class HotZoneCollection : List<HotZone>
    {
        public HotZoneCollection()
        {
        }
    }
}
