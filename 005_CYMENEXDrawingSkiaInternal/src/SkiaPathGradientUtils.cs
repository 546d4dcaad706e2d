/*
 * Emulates path-gradient brushes over axis-aligned rectangles using Skia shaders. The Is* checks
 * decide whether a brush is a plain two-color rectangle and whether its center sits in the middle
 * or on a corner. The Create* methods then compose sector shaders. Each sector is a linear
 * gradient from the center color to the surround color, masked by a two-point conical gradient so
 * it paints only inside a cone. The bounds are read from path points 0 and 1 for X and points 1
 * and 2 for Y, so those pairs must span the rectangle's width and height.
 */
using System;

using SkiaSharp;

using CYMENEX.Drawing.Internal;

namespace CYMENEX.Drawing.Skia.Internal;

internal static class SkiaPathGradientUtils
{
    /// <summary>
    /// Returns true only when there are no interpolation colors, Blend has at most two positions,
    /// and the path is detected as a rectangle. The detected bounds themselves are not used.
    /// </summary>
    public static bool IsSimpleRectangle(DXPathGradientBrush brush)
    {
        if (brush.InterpolationColors != null)
            return false;

        //Actually this is not described in the docs, but it works this way:
        //for rectangles with 2 color wrappings in Blend
        //real center ends where first wrapping ends
        //so, what looks like 3-color case actually is 2-color at this point
        if (brush.Blend != null && brush.Blend.Positions.Length > 2)
            return false;

        var bounds = PathDetector.CheckRectanglePath(brush.PathData);
        if (!bounds.HasValue)
            return false;

        return true;
    }

    public static bool IsRectangleCenter(DXPathGradientBrush brush)
    {
        // A brush with no center point counts as centered.
        if (!brush.CenterPoint.HasValue)
            return true;

        var minX = Math.Min(brush.PathData.PathPoints[0].X, brush.PathData.PathPoints[1].X);
        var maxX = Math.Max(brush.PathData.PathPoints[0].X, brush.PathData.PathPoints[1].X);

        var minY = Math.Min(brush.PathData.PathPoints[1].Y, brush.PathData.PathPoints[2].Y);
        var maxY = Math.Max(brush.PathData.PathPoints[1].Y, brush.PathData.PathPoints[2].Y);

        // The center is compared with the rectangle's midpoint using NearlyEquals; for example, X
        // values 0 and 100 with Y values 0 and 50 need a center near (50, 25).
        return brush.CenterPoint.Value.X.NearlyEquals((minX + maxX) / 2.0f) &&
               brush.CenterPoint.Value.Y.NearlyEquals((minY + maxY) / 2.0f);
    }

    public static bool IsRectangleCorner(DXPathGradientBrush brush)
    {
        if (!brush.CenterPoint.HasValue)
            return false;

        // True only when the center nearly equals one of the first four path points.
        if (!brush.CenterPoint.Value.NearlyEquals(brush.PathData.PathPoints[0]) &&
            !brush.CenterPoint.Value.NearlyEquals(brush.PathData.PathPoints[1]) &&
            !brush.CenterPoint.Value.NearlyEquals(brush.PathData.PathPoints[2]) &&
            !brush.CenterPoint.Value.NearlyEquals(brush.PathData.PathPoints[3]))
            return false;
        return true;
    }

    public static SKShader CreateSimpleRectangleCenterShader(DXPathGradientBrush brush)
    {
        var centerColor = brush.CenterColor.ToSkColor();
        // Only the first surround color is used, so every edge ends in the same color.
        var sideColor = brush.SurroundColors[0].ToSkColor();

        var minX = Math.Min(brush.PathData.PathPoints[0].X, brush.PathData.PathPoints[1].X);
        var maxX = Math.Max(brush.PathData.PathPoints[0].X, brush.PathData.PathPoints[1].X);

        var minY = Math.Min(brush.PathData.PathPoints[1].Y, brush.PathData.PathPoints[2].Y);
        var maxY = Math.Max(brush.PathData.PathPoints[1].Y, brush.PathData.PathPoints[2].Y);

        var dX = maxX - minX;
        var dY = maxY - minY;

        var tX = (minX + maxX) / 2.0f;
        var tY = (minY + maxY) / 2.0f;

        // r is half the diagonal; for a 100×50 rectangle, the square root of 12500 is about 111.8,
        // so r is about 55.9.
        var r = (float)Math.Sqrt(dX * dX + dY * dY) / 2.0f;

        //should be parallel to OX
        var r1X = r * dX / dY;
        // With the 100×50 example, r1X = 55.9*100/50, about 111.8, is the cone radius for the two
        // Y-facing sectors. r1Y, about 27.95, is the radius for the X-facing ones.
        var r1Y = r * dY / dX;

        //should be parallel to OY
        var r2X = 2 * r * r / dY;
        // r2X and r2Y are how far each cone's far circle is offset from the center. With the
        // 100×50 example, 2r² is 6250, so r2X is 125 along Y and r2Y is 62.5 along X.
        var r2Y = 2 * r * r / dX;

        //corner cases [1] needed bc of concave path
        var shader1 = CreateRectangleSectorShader(tX, tY, r1X, 0, -r2X, 0, -dY / 2.0f, centerColor, sideColor); //bottom
        // Each sector's linear gradient runs from the center to the middle of one edge, for
        // example (0, ±25) in the 100×50 case, so the surround color is reached exactly at that
        // edge. CreateCompose with its default blend stacks the four sectors, and later ones paint
        // over earlier ones where they overlap.
        shader1 = SKShader.CreateCompose(shader1,
            CreateRectangleSectorShader(tX, tY, r1X, 0, r2X, 0, dY / 2.0f, centerColor, sideColor)); //top [1]
        shader1 = SKShader.CreateCompose(shader1,
            CreateRectangleSectorShader(tX, tY, r1Y, -r2Y, 0, -dX / 2.0f, 0, centerColor, sideColor)); //left
        return SKShader.CreateCompose(shader1,
            CreateRectangleSectorShader(tX, tY, r1Y, r2Y, 0, dX / 2.0f, 0, centerColor, sideColor)); //right [1]
    }

    public static SKShader CreateSimpleRectangleCornerShader(DXPathGradientBrush brush)
    {
        var centerColor = brush.CenterColor.ToSkColor();
        var sideColor = brush.SurroundColors[0].ToSkColor();
        var centerPoint = brush.CenterPoint.Value;

        var minX = Math.Min(brush.PathData.PathPoints[0].X, brush.PathData.PathPoints[1].X);
        var maxX = Math.Max(brush.PathData.PathPoints[0].X, brush.PathData.PathPoints[1].X);

        var minY = Math.Min(brush.PathData.PathPoints[1].Y, brush.PathData.PathPoints[2].Y);
        var maxY = Math.Max(brush.PathData.PathPoints[1].Y, brush.PathData.PathPoints[2].Y);

        var dX = maxX - minX;
        var dY = maxY - minY;
        // For a corner center, r is the full diagonal so each cone can span the whole rectangle.
        // For 100×50 that gives r ≈ 111.8, r1X ≈ 223.6, r2X = 12500/50 = 250 and r2Y = 125.
        var r = (float)Math.Sqrt(dX * dX + dY * dY);

        //should be parallel to OX
        var r1X = r * dX / dY;
        var r1Y = r * dY / dX;

        //should be parallel to OY
        var r2X = r * r / dY;
        var r2Y = r * r / dX;

        // oyDir points the vertical sector into the rectangle. It is +1 when the center lies on
        // the minimum Y edge and -1 otherwise, and the gradient runs the full height dY, so the
        // surround color is reached at the opposite edge.
        var oyDir = centerPoint.Y.NearlyEquals(minY) ? 1.0f : -1.0f;
        //corner cases [1] needed bc of concave path
        var shader1 = CreateRectangleSectorShader(centerPoint.X, centerPoint.Y, r1X, 0, oyDir * r2X, 0, oyDir * dY,
            centerColor, sideColor); //bottom
        
        // oxDir does the same along X: +1 when the center is on the minimum X edge, otherwise -1,
        // with the gradient spanning the full width dX.
        var oxDir = centerPoint.X.NearlyEquals(minX) ? 1.0f : -1.0f;
        return SKShader.CreateCompose(shader1,
            CreateRectangleSectorShader(centerPoint.X, centerPoint.Y, r1Y, oxDir * r2Y, 0, oxDir * dX, 0, centerColor,
                sideColor)); //left
    }

    /// <summary>
    /// The conical gradient runs from a zero-radius circle at the center to a circle of radius
    /// coneR offset by the cone offset, and it is opaque black wherever it is defined. Composing
    /// with DstIn keeps the linear gradient's color only where that cone has coverage, which gives
    /// a sector with a clean edge.
    /// </summary>
    private static SKShader CreateRectangleSectorShader(float cX, float cY, float coneR, float coneOffX, float coneOffY,
                                                        float linnOffx, float linOffY, SKColor centerColor,
                                                        SKColor sideColor)
    {
        coneR *= 1.005f; //to prevent last unbound pixel from showing - looks really wrong, you know
        var shader1 = SKShader.CreateTwoPointConicalGradient(new SKPoint(cX, cY), 0,
            new SKPoint(cX + coneOffX, cY + coneOffY), coneR, [new SKColor(0, 0, 0), new SKColor(0, 0, 0)],
            SKShaderTileMode.Clamp);
        var shader2 = SKShader.CreateLinearGradient(new SKPoint(cX, cY), new SKPoint(cX + linnOffx, cY + linOffY),
            [centerColor, sideColor], SKShaderTileMode.Clamp);

        return SKShader.CreateCompose(shader2, shader1, SKBlendMode.DstIn);
    }
}
