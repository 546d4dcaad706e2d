using System.IO;
using Avalonia;
using Avalonia.Media;
using Avalonia.Media.Imaging;

namespace LorroNex.Gui;

/// <summary>
/// Draws the application icon in code (a blue rounded square with a white shield), for when the
/// bundled SVG cannot be loaded.
/// </summary>
public static class AppIconFactory
{
    private const int Size = 256;

    /// <summary>Returns the icon as PNG bytes, which a WindowIcon loads from a stream.</summary>
    public static byte[] CreateWindowIconBytes()
    {
        using var bitmap = new RenderTargetBitmap(new PixelSize(Size, Size), new Vector(96, 96));
        using (var ctx = bitmap.CreateDrawingContext())
        {
            ctx.DrawRectangle(new SolidColorBrush(Color.Parse("#007AFF")), null, new Rect(0, 0, Size, Size), 48, 48);
            var shield = Geometry.Parse("M128 40 L200 72 L200 120 C200 168 168 200 128 220 C88 200 56 168 56 120 L56 72 Z");
            ctx.DrawGeometry(null, new Pen(Brushes.White, 14, lineJoin: PenLineJoin.Round), shield);
        }
        using var ms = new MemoryStream();
        bitmap.Save(ms);
        return ms.ToArray();
    }
}
