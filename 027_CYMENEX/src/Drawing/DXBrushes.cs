/*
 * Hands out shared solid brushes, one for each named System.Drawing color. Each brush is built on
 * first use, kept in a static field and reused from then on. Every public property passes its own
 * private backing field by reference, together with the matching Color value, to GetOrCreate.
 * GetOrCreate fills that field with a DXSolidBrush the first time it finds it null and returns the
 * stored brush afterwards. All 141 properties share one lock object, so creating any brush briefly
 * blocks creating any other, but reads after creation take no lock. Nothing in the class clears or
 * replaces a stored brush.
 */
using System.Drawing;
namespace CYMENEX.Drawing;
/// <summary>
/// Being static, the class keeps one cache for all callers. Everyone who reads a given property
/// receives the same brush object, so anything a caller does to a returned brush affects the
/// instance every other caller gets.
/// </summary>
public static class DXBrushes
{
    /// <summary>
    /// One monitor guards the creation step for every backing field below. It is taken only while
    /// the requested field is still null, and it is readonly so that every thread locks the same
    /// instance.
    /// </summary>
    private static readonly object sync = new object();
    /// <summary>
    /// Each backing field starts null and is written only by GetOrCreate through its ref parameter.
    /// The same shape repeats for every color: one field plus one property that passes that exact
    /// field.
    /// </summary>
    private static DXBrush transparent;
    /// <summary>
    /// Color.Transparent has an alpha of zero. The brush built from it is still a real, non-null
    /// DXSolidBrush and is cached like any other.
    /// </summary>
    public static DXBrush Transparent => GetOrCreate(ref transparent, Color.Transparent);
    private static DXBrush aliceBlue;
    /// <summary>
    /// Getters are expression-bodied, so every read calls GetOrCreate. After the first read, that
    /// call costs one null check and a return, with no lock.
    /// </summary>
    public static DXBrush AliceBlue => GetOrCreate(ref aliceBlue, Color.AliceBlue);
    private static DXBrush antiqueWhite;
    public static DXBrush AntiqueWhite => GetOrCreate(ref antiqueWhite, Color.AntiqueWhite);
    private static DXBrush aqua;
    /// <summary>
    /// System.Drawing gives Aqua and Cyan the same ARGB value, yet each has its own field here.
    /// Aqua and Cyan therefore return two distinct brush objects of equal color, and a reference
    /// comparison between them is false.
    /// </summary>
    public static DXBrush Aqua => GetOrCreate(ref aqua, Color.Aqua);
    private static DXBrush aquamarine;
    public static DXBrush Aquamarine => GetOrCreate(ref aquamarine, Color.Aquamarine);
    private static DXBrush azure;
    public static DXBrush Azure => GetOrCreate(ref azure, Color.Azure);
    private static DXBrush beige;
    public static DXBrush Beige => GetOrCreate(ref beige, Color.Beige);
    private static DXBrush bisque;
    public static DXBrush Bisque => GetOrCreate(ref bisque, Color.Bisque);
    private static DXBrush black;
    public static DXBrush Black => GetOrCreate(ref black, Color.Black);
    private static DXBrush blanchedAlmond;
    public static DXBrush BlanchedAlmond => GetOrCreate(ref blanchedAlmond, Color.BlanchedAlmond);
    private static DXBrush blue;
    public static DXBrush Blue => GetOrCreate(ref blue, Color.Blue);
    private static DXBrush blueViolet;
    public static DXBrush BlueViolet => GetOrCreate(ref blueViolet, Color.BlueViolet);
    private static DXBrush brown;
    public static DXBrush Brown => GetOrCreate(ref brown, Color.Brown);
    private static DXBrush burlyWood;
    public static DXBrush BurlyWood => GetOrCreate(ref burlyWood, Color.BurlyWood);
    private static DXBrush cadetBlue;
    public static DXBrush CadetBlue => GetOrCreate(ref cadetBlue, Color.CadetBlue);
    private static DXBrush chartreuse;
    public static DXBrush Chartreuse => GetOrCreate(ref chartreuse, Color.Chartreuse);
    private static DXBrush chocolate;
    public static DXBrush Chocolate => GetOrCreate(ref chocolate, Color.Chocolate);
    private static DXBrush coral;
    public static DXBrush Coral => GetOrCreate(ref coral, Color.Coral);
    private static DXBrush cornflowerBlue;
    public static DXBrush CornflowerBlue => GetOrCreate(ref cornflowerBlue, Color.CornflowerBlue);
    private static DXBrush cornsilk;
    public static DXBrush Cornsilk => GetOrCreate(ref cornsilk, Color.Cornsilk);
    private static DXBrush crimson;
    public static DXBrush Crimson => GetOrCreate(ref crimson, Color.Crimson);
    private static DXBrush cyan;
    public static DXBrush Cyan => GetOrCreate(ref cyan, Color.Cyan);
    private static DXBrush darkBlue;
    public static DXBrush DarkBlue => GetOrCreate(ref darkBlue, Color.DarkBlue);
    private static DXBrush darkCyan;
    public static DXBrush DarkCyan => GetOrCreate(ref darkCyan, Color.DarkCyan);
    private static DXBrush darkGoldenrod;
    public static DXBrush DarkGoldenrod => GetOrCreate(ref darkGoldenrod, Color.DarkGoldenrod);
    private static DXBrush darkGray;
    /// <summary>
    /// In the named-color table DarkGray is lighter than Gray (169 versus 128 per channel), so
    /// switching a fill from DarkGray to Gray darkens it.
    /// </summary>
    public static DXBrush DarkGray => GetOrCreate(ref darkGray, Color.DarkGray);
    private static DXBrush darkGreen;
    public static DXBrush DarkGreen => GetOrCreate(ref darkGreen, Color.DarkGreen);
    private static DXBrush darkKhaki;
    public static DXBrush DarkKhaki => GetOrCreate(ref darkKhaki, Color.DarkKhaki);
    private static DXBrush darkMagenta;
    public static DXBrush DarkMagenta => GetOrCreate(ref darkMagenta, Color.DarkMagenta);
    private static DXBrush darkOliveGreen;
    public static DXBrush DarkOliveGreen => GetOrCreate(ref darkOliveGreen, Color.DarkOliveGreen);
    private static DXBrush darkOrange;
    public static DXBrush DarkOrange => GetOrCreate(ref darkOrange, Color.DarkOrange);
    private static DXBrush darkOrchid;
    public static DXBrush DarkOrchid => GetOrCreate(ref darkOrchid, Color.DarkOrchid);
    private static DXBrush darkRed;
    public static DXBrush DarkRed => GetOrCreate(ref darkRed, Color.DarkRed);
    private static DXBrush darkSalmon;
    public static DXBrush DarkSalmon => GetOrCreate(ref darkSalmon, Color.DarkSalmon);
    private static DXBrush darkSeaGreen;
    public static DXBrush DarkSeaGreen => GetOrCreate(ref darkSeaGreen, Color.DarkSeaGreen);
    private static DXBrush darkSlateBlue;
    public static DXBrush DarkSlateBlue => GetOrCreate(ref darkSlateBlue, Color.DarkSlateBlue);
    private static DXBrush darkSlateGray;
    public static DXBrush DarkSlateGray => GetOrCreate(ref darkSlateGray, Color.DarkSlateGray);
    private static DXBrush darkTurquoise;
    public static DXBrush DarkTurquoise => GetOrCreate(ref darkTurquoise, Color.DarkTurquoise);
    private static DXBrush darkViolet;
    public static DXBrush DarkViolet => GetOrCreate(ref darkViolet, Color.DarkViolet);
    private static DXBrush deepPink;
    public static DXBrush DeepPink => GetOrCreate(ref deepPink, Color.DeepPink);
    private static DXBrush deepSkyBlue;
    public static DXBrush DeepSkyBlue => GetOrCreate(ref deepSkyBlue, Color.DeepSkyBlue);
    private static DXBrush dimGray;
    public static DXBrush DimGray => GetOrCreate(ref dimGray, Color.DimGray);
    private static DXBrush dodgerBlue;
    public static DXBrush DodgerBlue => GetOrCreate(ref dodgerBlue, Color.DodgerBlue);
    private static DXBrush firebrick;
    public static DXBrush Firebrick => GetOrCreate(ref firebrick, Color.Firebrick);
    private static DXBrush floralWhite;
    public static DXBrush FloralWhite => GetOrCreate(ref floralWhite, Color.FloralWhite);
    private static DXBrush forestGreen;
    public static DXBrush ForestGreen => GetOrCreate(ref forestGreen, Color.ForestGreen);
    private static DXBrush fuchsia;
    public static DXBrush Fuchsia => GetOrCreate(ref fuchsia, Color.Fuchsia);
    private static DXBrush gainsboro;
    public static DXBrush Gainsboro => GetOrCreate(ref gainsboro, Color.Gainsboro);
    private static DXBrush ghostWhite;
    public static DXBrush GhostWhite => GetOrCreate(ref ghostWhite, Color.GhostWhite);
    private static DXBrush gold;
    public static DXBrush Gold => GetOrCreate(ref gold, Color.Gold);
    private static DXBrush goldenrod;
    public static DXBrush Goldenrod => GetOrCreate(ref goldenrod, Color.Goldenrod);
    private static DXBrush gray;
    public static DXBrush Gray => GetOrCreate(ref gray, Color.Gray);
    private static DXBrush green;
    /// <summary>
    /// Color.Green is half-intensity green (0, 128, 0). Full-intensity green (0, 255, 0) is Lime.
    /// </summary>
    public static DXBrush Green => GetOrCreate(ref green, Color.Green);
    private static DXBrush greenYellow;
    public static DXBrush GreenYellow => GetOrCreate(ref greenYellow, Color.GreenYellow);
    private static DXBrush honeydew;
    public static DXBrush Honeydew => GetOrCreate(ref honeydew, Color.Honeydew);
    private static DXBrush hotPink;
    public static DXBrush HotPink => GetOrCreate(ref hotPink, Color.HotPink);
    private static DXBrush indianRed;
    public static DXBrush IndianRed => GetOrCreate(ref indianRed, Color.IndianRed);
    private static DXBrush indigo;
    public static DXBrush Indigo => GetOrCreate(ref indigo, Color.Indigo);
    private static DXBrush ivory;
    public static DXBrush Ivory => GetOrCreate(ref ivory, Color.Ivory);
    private static DXBrush khaki;
    public static DXBrush Khaki => GetOrCreate(ref khaki, Color.Khaki);
    private static DXBrush lavender;
    public static DXBrush Lavender => GetOrCreate(ref lavender, Color.Lavender);
    private static DXBrush lavenderBlush;
    public static DXBrush LavenderBlush => GetOrCreate(ref lavenderBlush, Color.LavenderBlush);
    private static DXBrush lawnGreen;
    public static DXBrush LawnGreen => GetOrCreate(ref lawnGreen, Color.LawnGreen);
    private static DXBrush lemonChiffon;
    public static DXBrush LemonChiffon => GetOrCreate(ref lemonChiffon, Color.LemonChiffon);
    private static DXBrush lightBlue;
    public static DXBrush LightBlue => GetOrCreate(ref lightBlue, Color.LightBlue);
    private static DXBrush lightCoral;
    public static DXBrush LightCoral => GetOrCreate(ref lightCoral, Color.LightCoral);
    private static DXBrush lightCyan;
    public static DXBrush LightCyan => GetOrCreate(ref lightCyan, Color.LightCyan);
    private static DXBrush lightGoldenrodYellow;
    public static DXBrush LightGoldenrodYellow => GetOrCreate(ref lightGoldenrodYellow, Color.LightGoldenrodYellow);
    private static DXBrush lightGray;
    public static DXBrush LightGray => GetOrCreate(ref lightGray, Color.LightGray);
    private static DXBrush lightGreen;
    public static DXBrush LightGreen => GetOrCreate(ref lightGreen, Color.LightGreen);
    private static DXBrush lightPink;
    public static DXBrush LightPink => GetOrCreate(ref lightPink, Color.LightPink);
    private static DXBrush lightSalmon;
    public static DXBrush LightSalmon => GetOrCreate(ref lightSalmon, Color.LightSalmon);
    private static DXBrush lightSeaGreen;
    public static DXBrush LightSeaGreen => GetOrCreate(ref lightSeaGreen, Color.LightSeaGreen);
    private static DXBrush lightSkyBlue;
    public static DXBrush LightSkyBlue => GetOrCreate(ref lightSkyBlue, Color.LightSkyBlue);
    private static DXBrush lightSlateGray;
    public static DXBrush LightSlateGray => GetOrCreate(ref lightSlateGray, Color.LightSlateGray);
    private static DXBrush lightSteelBlue;
    public static DXBrush LightSteelBlue => GetOrCreate(ref lightSteelBlue, Color.LightSteelBlue);
    private static DXBrush lightYellow;
    public static DXBrush LightYellow => GetOrCreate(ref lightYellow, Color.LightYellow);
    private static DXBrush lime;
    public static DXBrush Lime => GetOrCreate(ref lime, Color.Lime);
    private static DXBrush limeGreen;
    public static DXBrush LimeGreen => GetOrCreate(ref limeGreen, Color.LimeGreen);
    private static DXBrush linen;
    public static DXBrush Linen => GetOrCreate(ref linen, Color.Linen);
    private static DXBrush magenta;
    /// <summary>
    /// Magenta and Fuchsia share one ARGB value but have separate fields, so they yield two
    /// different brush instances of the same color.
    /// </summary>
    public static DXBrush Magenta => GetOrCreate(ref magenta, Color.Magenta);
    private static DXBrush maroon;
    public static DXBrush Maroon => GetOrCreate(ref maroon, Color.Maroon);
    private static DXBrush mediumAquamarine;
    public static DXBrush MediumAquamarine => GetOrCreate(ref mediumAquamarine, Color.MediumAquamarine);
    private static DXBrush mediumBlue;
    public static DXBrush MediumBlue => GetOrCreate(ref mediumBlue, Color.MediumBlue);
    private static DXBrush mediumOrchid;
    public static DXBrush MediumOrchid => GetOrCreate(ref mediumOrchid, Color.MediumOrchid);
    private static DXBrush mediumPurple;
    public static DXBrush MediumPurple => GetOrCreate(ref mediumPurple, Color.MediumPurple);
    private static DXBrush mediumSeaGreen;
    public static DXBrush MediumSeaGreen => GetOrCreate(ref mediumSeaGreen, Color.MediumSeaGreen);
    private static DXBrush mediumSlateBlue;
    public static DXBrush MediumSlateBlue => GetOrCreate(ref mediumSlateBlue, Color.MediumSlateBlue);
    private static DXBrush mediumSpringGreen;
    public static DXBrush MediumSpringGreen => GetOrCreate(ref mediumSpringGreen, Color.MediumSpringGreen);
    private static DXBrush mediumTurquoise;
    public static DXBrush MediumTurquoise => GetOrCreate(ref mediumTurquoise, Color.MediumTurquoise);
    private static DXBrush mediumVioletRed;
    public static DXBrush MediumVioletRed => GetOrCreate(ref mediumVioletRed, Color.MediumVioletRed);
    private static DXBrush midnightBlue;
    public static DXBrush MidnightBlue => GetOrCreate(ref midnightBlue, Color.MidnightBlue);
    private static DXBrush mintCream;
    public static DXBrush MintCream => GetOrCreate(ref mintCream, Color.MintCream);
    private static DXBrush mistyRose;
    public static DXBrush MistyRose => GetOrCreate(ref mistyRose, Color.MistyRose);
    private static DXBrush moccasin;
    public static DXBrush Moccasin => GetOrCreate(ref moccasin, Color.Moccasin);
    private static DXBrush navajoWhite;
    public static DXBrush NavajoWhite => GetOrCreate(ref navajoWhite, Color.NavajoWhite);
    private static DXBrush navy;
    public static DXBrush Navy => GetOrCreate(ref navy, Color.Navy);
    private static DXBrush oldLace;
    public static DXBrush OldLace => GetOrCreate(ref oldLace, Color.OldLace);
    private static DXBrush olive;
    public static DXBrush Olive => GetOrCreate(ref olive, Color.Olive);
    private static DXBrush oliveDrab;
    public static DXBrush OliveDrab => GetOrCreate(ref oliveDrab, Color.OliveDrab);
    private static DXBrush orange;
    public static DXBrush Orange => GetOrCreate(ref orange, Color.Orange);
    private static DXBrush orangeRed;
    public static DXBrush OrangeRed => GetOrCreate(ref orangeRed, Color.OrangeRed);
    private static DXBrush orchid;
    public static DXBrush Orchid => GetOrCreate(ref orchid, Color.Orchid);
    private static DXBrush paleGoldenrod;
    public static DXBrush PaleGoldenrod => GetOrCreate(ref paleGoldenrod, Color.PaleGoldenrod);
    private static DXBrush paleGreen;
    public static DXBrush PaleGreen => GetOrCreate(ref paleGreen, Color.PaleGreen);
    private static DXBrush paleTurquoise;
    public static DXBrush PaleTurquoise => GetOrCreate(ref paleTurquoise, Color.PaleTurquoise);
    private static DXBrush paleVioletRed;
    public static DXBrush PaleVioletRed => GetOrCreate(ref paleVioletRed, Color.PaleVioletRed);
    private static DXBrush papayaWhip;
    public static DXBrush PapayaWhip => GetOrCreate(ref papayaWhip, Color.PapayaWhip);
    private static DXBrush peachPuff;
    public static DXBrush PeachPuff => GetOrCreate(ref peachPuff, Color.PeachPuff);
    private static DXBrush peru;
    public static DXBrush Peru => GetOrCreate(ref peru, Color.Peru);
    private static DXBrush pink;
    public static DXBrush Pink => GetOrCreate(ref pink, Color.Pink);
    private static DXBrush plum;
    public static DXBrush Plum => GetOrCreate(ref plum, Color.Plum);
    private static DXBrush powderBlue;
    public static DXBrush PowderBlue => GetOrCreate(ref powderBlue, Color.PowderBlue);
    private static DXBrush purple;
    public static DXBrush Purple => GetOrCreate(ref purple, Color.Purple);
    private static DXBrush red;
    public static DXBrush Red => GetOrCreate(ref red, Color.Red);
    private static DXBrush rosyBrown;
    public static DXBrush RosyBrown => GetOrCreate(ref rosyBrown, Color.RosyBrown);
    private static DXBrush royalBlue;
    public static DXBrush RoyalBlue => GetOrCreate(ref royalBlue, Color.RoyalBlue);
    private static DXBrush saddleBrown;
    public static DXBrush SaddleBrown => GetOrCreate(ref saddleBrown, Color.SaddleBrown);
    private static DXBrush salmon;
    public static DXBrush Salmon => GetOrCreate(ref salmon, Color.Salmon);
    private static DXBrush sandyBrown;
    public static DXBrush SandyBrown => GetOrCreate(ref sandyBrown, Color.SandyBrown);
    private static DXBrush seaGreen;
    public static DXBrush SeaGreen => GetOrCreate(ref seaGreen, Color.SeaGreen);
    private static DXBrush seaShell;
    public static DXBrush SeaShell => GetOrCreate(ref seaShell, Color.SeaShell);
    private static DXBrush sienna;
    public static DXBrush Sienna => GetOrCreate(ref sienna, Color.Sienna);
    private static DXBrush silver;
    /// <summary>
    /// Silver (192 per channel) sits between DarkGray (169) and LightGray (211) in lightness.
    /// </summary>
    public static DXBrush Silver => GetOrCreate(ref silver, Color.Silver);
    private static DXBrush skyBlue;
    public static DXBrush SkyBlue => GetOrCreate(ref skyBlue, Color.SkyBlue);
    private static DXBrush slateBlue;
    public static DXBrush SlateBlue => GetOrCreate(ref slateBlue, Color.SlateBlue);
    private static DXBrush slateGray;
    public static DXBrush SlateGray => GetOrCreate(ref slateGray, Color.SlateGray);
    private static DXBrush snow;
    public static DXBrush Snow => GetOrCreate(ref snow, Color.Snow);
    private static DXBrush springGreen;
    public static DXBrush SpringGreen => GetOrCreate(ref springGreen, Color.SpringGreen);
    private static DXBrush steelBlue;
    public static DXBrush SteelBlue => GetOrCreate(ref steelBlue, Color.SteelBlue);
    private static DXBrush tan;
    public static DXBrush Tan => GetOrCreate(ref tan, Color.Tan);
    private static DXBrush teal;
    public static DXBrush Teal => GetOrCreate(ref teal, Color.Teal);
    private static DXBrush thistle;
    public static DXBrush Thistle => GetOrCreate(ref thistle, Color.Thistle);
    private static DXBrush tomato;
    public static DXBrush Tomato => GetOrCreate(ref tomato, Color.Tomato);
    private static DXBrush turquoise;
    public static DXBrush Turquoise => GetOrCreate(ref turquoise, Color.Turquoise);
    private static DXBrush violet;
    public static DXBrush Violet => GetOrCreate(ref violet, Color.Violet);
    private static DXBrush wheat;
    public static DXBrush Wheat => GetOrCreate(ref wheat, Color.Wheat);
    private static DXBrush white;
    /// <summary>
    /// White has the same RGB channels as Transparent; only alpha differs, 255 versus 0.
    /// </summary>
    public static DXBrush White => GetOrCreate(ref white, Color.White);
    private static DXBrush whiteSmoke;
    public static DXBrush WhiteSmoke => GetOrCreate(ref whiteSmoke, Color.WhiteSmoke);
    private static DXBrush yellow;
    public static DXBrush Yellow => GetOrCreate(ref yellow, Color.Yellow);
    private static DXBrush yellowGreen;
    /// <summary>
    /// To add a color, add a field and a property of this same shape that passes the new field by
    /// ref. GetOrCreate writes into whichever field it receives, so passing another color's field
    /// would overwrite or reuse that color's cache.
    /// </summary>
    public static DXBrush YellowGreen => GetOrCreate(ref yellowGreen, Color.YellowGreen);
    /// <summary>
    /// Double-checked lazy creation shared by all properties. Because brush is a ref to the
    /// caller's static field, assigning it stores the new brush straight into that field, where the
    /// next read of the same property finds it. For the first read of Red: red is null, the lock is
    /// taken, red is still null, a DXSolidBrush for Color.Red is built and stored, and that same
    /// object is returned. Later reads skip straight to the return.
    /// </summary>
    private static DXBrush GetOrCreate(ref DXBrush brush, Color color)
    {
        // Fast path: once the field holds a brush, no lock is taken, which keeps repeated property
        // reads cheap.
        if (brush == null)
        {
            // The lock is shared by all fields, so creating two different colors at the same
            // moment is also serialized.
            lock (sync)
            {
                // Second check inside the lock. If threads A and B both passed the first check, A
                // builds the brush while B waits. When B gets in, it sees A's brush and skips
                // construction, so only one object is ever stored in the field and both threads
                // return it.
                if (brush == null)
                {
                    // The Color argument is used only here. Once the field is set, later calls
                    // ignore the color passed in and return the stored brush.
                    brush = new DXSolidBrush(color);
                }
            }
        }
        // After the block above the field is non-null, unless the DXSolidBrush constructor threw.
        // In that case the exception propagates, the field stays null, and the next read tries
        // again.
        return brush;
    }
}
