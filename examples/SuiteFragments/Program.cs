// Drives the self-contained pieces of the component-suite fragments:
//   gif <raw-8-bit-gray-file> <width> <out.gif>   GIF encoder of 027 (one byte per pixel, rows of <width>)
//   match <wildcard> <text>                      Excel-style wildcard matcher of 004
//   clip <xMin> <yMin> <xMax> <yMax> <x0> <y0> <x1> <y1>   Cohen-Sutherland line clipper of 021
//   ole-pack <file> <display-name> <out.bin>     OLE "Package" stream writer of 017
//   ole-read <in.bin>                            OLE "Package" stream reader of 017
using System.Drawing;
using System.Globalization;
using CYMENEX.Charts.Native;
using CYMENEX.Drawing.Internal.Images.Gif;
using CYMENEX.IxriVik.Model;
using CYMENEX.SyvoRia.Utils;

if (args.Length == 0)
{
    Console.Error.WriteLine("usage: SuiteFragments gif|match|clip|ole-pack|ole-read ...");
    return 2;
}
switch (args[0])
{
    case "gif":
    {
        byte[] pixels = File.ReadAllBytes(args[1]);
        int width = int.Parse(args[2]);
        int height = pixels.Length / width;
        using var output = File.Create(args[3]);
        var writer = new GifBinaryWriter(output);
        writer.WriteHeader();
        writer.WriteLogicalScreenDescriptor(width, height);
        writer.WriteColorTable(Enumerable.Range(0, 256).Select(i => Color.FromArgb(i, i, i)).ToList());
        writer.WriteImageDescriptor(0, 0, width, height);
        writer.WriteStartImageData(8);
        var encoder = new GifLzwEncoder(writer, 8);
        encoder.ClearCode();
        for (int i = 0; i < width * height; i++)
            encoder.WriteIndex(pixels[i]);
        encoder.End();
        writer.WriteBlockTerminator();
        writer.WriteTrailer();
        Console.WriteLine($"{args[3]}: {width}x{height}, {output.Length} bytes");
        return 0;
    }
    case "match":
        bool matched = WildcardComparer.Match(args[1], args[2]);
        Console.WriteLine(matched ? "match" : "no match");
        return matched ? 0 : 1;
    case "clip":
    {
        double[] v = args.Skip(1).Select(a => double.Parse(a, CultureInfo.InvariantCulture)).ToArray();
        var line = new CohenSutherlandLineClipAlgorithm(v[0], v[1], v[2], v[3]).GetCutLine(v[4], v[5], v[6], v[7]);
        Console.WriteLine(line == null ? "outside" : FormattableString.Invariant($"{line.Item1} {line.Item2} {line.Item3} {line.Item4}"));
        return 0;
    }
    case "ole-pack":
    {
        using var packed = (MemoryStream)OlePackageContent.Pack(args[1], args[2], File.ReadAllBytes(args[1]));
        File.WriteAllBytes(args[3], packed.ToArray());
        Console.WriteLine($"{args[3]}: {packed.Length} bytes");
        return 0;
    }
    case "ole-read":
        if (!OlePackageContent.TryParse("Package", File.ReadAllBytes(args[1]), out var content))
        {
            Console.Error.WriteLine("not an OLE package stream");
            return 1;
        }
        Console.WriteLine($"display name: {content.DisplayName}");
        Console.WriteLine($"path: {content.DataPath}");
        Console.WriteLine($"data: {content.Data.Length} bytes");
        return 0;
    default:
        Console.Error.WriteLine($"unknown command {args[0]}");
        return 2;
}
