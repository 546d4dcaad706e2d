/*
 * Pairs a 2D position with a four-component colour as one vertex.
 */
namespace CYMENEX.Pdf.Drawing.DirectX;

public struct Vertex
{
    readonly FLOAT2 Pos;
    readonly FLOAT4 Color;

    public Vertex(FLOAT2 pos, FLOAT4 color)
    {
        Pos = pos;
        Color = color;
    }
}
