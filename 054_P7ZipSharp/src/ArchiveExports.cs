/*
 * Keeps a fixed table of up to 64 archive format descriptions in registration order; registrations
 * past 64 are ignored, and the last one named "7z" sets the default index.
 */
namespace P7ZipSharp
{
    public static class ArchiveExports
    {
        public const uint kNumArcsMax = 64;
        public static uint g_NumArcs = 0;
        public static uint g_DefaultArcIndex = 0;
        public static readonly CArcInfo[] g_Arcs = new CArcInfo[kNumArcsMax];

        public static void RegisterArc(CArcInfo arcInfo)
        {
            if (g_NumArcs < kNumArcsMax)
            {
                if (arcInfo.Name.Equals("7z"))
                {
                    g_DefaultArcIndex = g_NumArcs;
                }
                g_Arcs[g_NumArcs++] = arcInfo;
            }
        }

    }
}
