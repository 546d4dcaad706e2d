/*
 * Widens whitespace clusters so that a line of clusters fills a target width, replacing each one
 * with a new cluster whose single glyph has a larger advance.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace CYMENEX.Drawing.Internal.Fonts
{
    public static class DXJustifyHelper
    {
		public static void Justify(IList<DXCluster> clusters, float lineMaxWidth)
		{
			float itemWidth = clusters.Sum(x => x.Width);

			if (clusters.Count == 0 || itemWidth == lineMaxWidth)
				return;

			int spacesCount = clusters.Where(x => x.Breakpoint.IsWhitespace).Count();
			// For example, widths summing to 90 with a target of 100 and two whitespace clusters
			// give each space 5 extra advance.
			float needToExpand = (lineMaxWidth - itemWidth) / spacesCount;

			for (int i = 0; i < clusters.Count; i++)
			{
				if (clusters[i].Breakpoint.IsWhitespace)
				{
					var cluster = clusters[i];
					Debug.Assert(cluster.Glyphs.Length == 1, "glyph count");
					var glyph = cluster.Glyphs[0];
					var newGlyph = new DXGlyph(glyph.Index, glyph.Advance + needToExpand, glyph.Offset);
					clusters[i] = new DXCluster(newGlyph, cluster.Text, cluster.Breakpoint, cluster.BidiLevel, cluster.IsTabCluster);
				}
			}
		}
    }
}
