/*
 * Wraps an SVG image implementation as a DXImage, forwarding cloning and rotate/flip to it.
 */
using System;
using System.Drawing;
using CYMENEX.Drawing.Internal;
using CYMENEX.Drawing.Svg.Internal;
namespace CYMENEX.Drawing;
public class DXSvgImage : DXImage, IEquatable<DXSvgImage>
{
    internal IDXSvgImage implementation;
    protected internal override IDXImage Implementation => implementation;
    internal DXSvgImage(IDXSvgImage implementation)
    {
        this.implementation = implementation;
    }
    internal DXSvgImage(SizeF size)
        : this(DXSvgImageHelper.CreateImage(size))
    {
    }
    internal DXSvgImage(float width, float height)
        : this(new SizeF(width, height))
    {
    }
    public override DXImage Clone()
    {
        return new DXSvgImage(implementation.Clone());
    }
    public override void RotateFlip(DXRotateFlipType rotateFlipType)
    {
        implementation.RotateFlip(rotateFlipType);
    }
    public bool Equals(DXSvgImage other)
    {
        // Casting to object calls the virtual Equals(object) rather than recursing into this
        // overload, so the result follows whichever override the class hierarchy provides.
        return ((object)this).Equals((object)other);
    }
}
