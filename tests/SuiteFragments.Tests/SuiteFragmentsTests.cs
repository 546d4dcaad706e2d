/*
 * Checks several unrelated library parts with small fixed inputs. A GIF is written with
 * GifBinaryWriter and GifLzwEncoder, parsed by hand, and its LZW data decoded by DecodeLzw back to
 * the pixels. WildcardComparer, the Cohen–Sutherland clipper and OLE package pack and parse are
 * each tested on fixed cases. A grid scroll dimension is checked at two starting positions.
 */
using System.Drawing;
using CYMENEX.Charts.Native;
using CYMENEX.Drawing.Internal.Images.Gif;
using CYMENEX.IxriVik.Model;
using CYMENEX.SyvoRia.TileLayout;
using CYMENEX.SyvoRia.TileLayout.View;
using CYMENEX.SyvoRia.Utils;
using Xunit;

namespace SuiteFragments.Tests;

public class SuiteFragmentsTests
{
    [Fact]
    public void GifEncoderOutputDecodesBackToItsPixels()
    {
        // Random pixels fill the LZW table, so code widths 9..12 and the table reset are all used.
        var pixels = new byte[256 * 64];
        // A fixed seed makes the pixels, and so any failure, repeatable.
        new Random(1).NextBytes(pixels);
        var stream = new MemoryStream();
        var writer = new GifBinaryWriter(stream);
        writer.WriteHeader();
        writer.WriteLogicalScreenDescriptor(256, 64);
        // 256 colour entries give a minimum code size of 8.
        writer.WriteColorTable(Enumerable.Range(0, 256).Select(i => Color.FromArgb(i, i, i)).ToList());
        writer.WriteImageDescriptor(0, 0, 256, 64);
        writer.WriteStartImageData(8);
        var encoder = new GifLzwEncoder(writer, 8);
        encoder.ClearCode();
        foreach (byte p in pixels)
            encoder.WriteIndex(p);
        encoder.End();
        writer.WriteBlockTerminator();
        writer.WriteTrailer();

        byte[] gif = stream.ToArray();
        Assert.Equal("GIF89a", System.Text.Encoding.ASCII.GetString(gif, 0, 6));
        // 13 is the 6-byte header plus the 7-byte screen descriptor; after the 768-byte table
        // comes the 10-byte image descriptor starting with 0x2C, so pos lands on the minimum code
        // size byte, assuming no extension blocks come between.
        int pos = 13 + 3 * 256 + 10;
        Assert.Equal(0x2C, gif[pos - 10]);
        int minCodeSize = gif[pos++];
        var data = new List<byte>();
        // Each sub-block is a length byte and that many bytes; a zero length ends the data, so pos
        // + 1 must hold the trailer 0x3B.
        for (; gif[pos] != 0; pos += gif[pos] + 1)
            data.AddRange(gif.Skip(pos + 1).Take(gif[pos]));
        Assert.Equal(0x3B, gif[pos + 1]);
        Assert.Equal(pixels, DecodeLzw(data, minCodeSize));
    }

    static byte[] DecodeLzw(List<byte> data, int minCodeSize)
    {
        // For code size 8, clear is 256, end of data is 257, and codes start 9 bits wide.
        int clear = 1 << minCodeSize, width = minCodeSize + 1, bit = 0;
        var table = new List<byte[]>();
        var output = new List<byte>();
        byte[] previous = null;
        while (true)
        {
            int code = 0;
            for (int i = 0; i < width; i++, bit++)
                code |= (data[bit >> 3] >> (bit & 7) & 1) << i;
            if (code == clear)
            {
                // The table restarts with one single-byte entry per code up to clear + 1, so the
                // next new code is 258.
                table = Enumerable.Range(0, clear + 2).Select(i => new[] { (byte)i }).ToList();
                width = minCodeSize + 1;
                previous = null;
                continue;
            }
            if (code == clear + 1)
                return output.ToArray();
            // A code one past the table is the case where the entry is previous plus its own first
            // byte.
            byte[] entry = code < table.Count ? table[code] : previous.Append(previous[0]).ToArray();
            output.AddRange(entry);
            // Right after a clear there is no previous string, so the first code adds nothing to
            // the table.
            if (previous != null)
            {
                table.Add(previous.Append(entry[0]).ToArray());
                // When the table reaches 1 << width entries, e.g. 512 at width 9, the next code
                // needs one more bit; widths stop at 12.
                if (table.Count == 1 << width && width < 12)
                    width++;
            }
            previous = entry;
        }
    }

    [Fact]
    public void WildcardMatchesWholeTextIgnoringCase()
    {
        // Star matches any run and case is ignored; question mark matches one character only, so
        // abbc fails; tilde makes the star literal.
        Assert.True(WildcardComparer.Match("a*C", "abbc"));
        Assert.False(WildcardComparer.Match("a?c", "abbc"));
        Assert.False(WildcardComparer.Match("a~*c", "abc"));
        Assert.True(WildcardComparer.Match("a~*c", "a*c"));
    }

    [Fact]
    public void LineClipperCutsSegmentToRectangle()
    {
        var clipper = new CohenSutherlandLineClipAlgorithm(0, 0, 10, 10);
        // The horizontal segment is cut at x 0 and 10; the diagonal is cut at the corners; a
        // segment wholly left of the box gives null.
        Assert.Equal(Tuple.Create(0.0, 5.0, 10.0, 5.0), clipper.GetCutLine(-5, 5, 15, 5));
        Assert.Equal(Tuple.Create(0.0, 0.0, 10.0, 10.0), clipper.GetCutLine(-5, -5, 15, 15));
        Assert.Null(clipper.GetCutLine(-5, -5, -1, 20));
    }

    [Fact]
    public void OlePackageRoundTrips()
    {
        var packed = (MemoryStream)OlePackageContent.Pack(@"C:\docs\a.txt", "label.txt", new byte[] { 1, 2, 3 });

        Assert.True(OlePackageContent.TryParse("Package", packed.ToArray(), out var content));
        Assert.Equal(@"C:\docs\a.txt", content.DataPath);
        Assert.Equal("label.txt", content.DisplayName);
        Assert.Equal(new byte[] { 1, 2, 3 }, content.Data);
        // A package cut to 20 bytes must make TryParse return false rather than throw.
        Assert.False(OlePackageContent.TryParse("Package", packed.ToArray().Take(20).ToArray(), out _));
    }

    [Fact]
    public void ScrollMaximumIsTheLastIndexWhereverTheViewIsScrolled()
    {
        // 20 rows of 10 units in a 50-unit view: the last row's scroll index is 19, at the top and scrolled.
        foreach (int top in new[] { 0, 3 })
        {
            var items = new GridItems(1);
            items.TileOffsets.Add(0);
            CalculateGridItems fill = (first, last, grid) =>
            {
                // The callback fills tile 0 once with 32 rows of size 10 and leaves it alone on
                // later calls.
                if (grid[0] != null)
                    return;
                grid[0] = new TileGridItems(32);
                for (int i = 0; i < 32; i++)
                    grid[0][i] = new GridItem(i, 10);
            };
            // MaxIndex 31 and LastFrozenModelIndex -1 give 32 rows with none frozen; the first
            // visible row is the scroll start.
            var view = new ViewDimension(items, fill) { LastFrozenModelIndex = -1, MaxIndex = 31, FirstVisibleUnfrozenModelIndex = top, LastVisibleUnfrozenModelIndex = 31 };
            view.Calculate(50, false);
            var scroll = new ScrollDimension(20);
            scroll.Calculate(view, 0, 19, 32);
            Assert.Equal(top, scroll.ScrollIndex);
            Assert.Equal(19, scroll.MaxScrollIndex);
        }
    }
}
