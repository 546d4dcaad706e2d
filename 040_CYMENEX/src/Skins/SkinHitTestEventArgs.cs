/*
 * Event data carrying the list of skin elements found by hit testing.
 */
using System;
using System.Collections.Generic;

namespace CYMENEX.Skins
{
    [Serializable]
    public class SkinHitTestEventArgs : EventArgs
    {
        public List<SkinHitTestInfo> HitElements { get; set; }
    }
}
