/*
 * Holds parallel arrays of gradient colors and stop positions and returns the color at any
 * position by blending linearly between neighboring stops.
 */
using System.Drawing;
using CYMENEX.Drawing.Internal;
namespace CYMENEX.Drawing;
public sealed class DXColorBlend
{
    public Color[] Colors { get; set; }
    public float[] Positions { get; set; }
    public DXColorBlend()
    {
        Colors = new Color[1];
        Positions = new float[1];
    }
    public DXColorBlend(int count)
    {
        Colors = new Color[count];
        Positions = new float[count];
    }
    internal Color GetInterpolatedColor(float position)
    {
        if (position <= Positions[0])
            return Colors[0];
        if (position >= Positions[Positions.Length - 1])
            return Colors[Positions.Length - 1];
        for (int i = 0; i < Positions.Length - 1; i++)
        {
            if (position >= Positions[i] && position <= Positions[i + 1])
            {
                // Example: stops at 0.2 and 0.6 with position 0.3 give t = 0.1 / 0.4 = 0.25, a
                // quarter of the way from Colors[i] to Colors[i+1].
                float t = (position - Positions[i]) / (Positions[i + 1] - Positions[i]);
                return BlendHelper.InterpolateColor(Colors[i], Colors[i + 1], t);
            }
        }
        return Colors[0];
    }
}
