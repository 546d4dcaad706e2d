/*
 * Paint state carrying a primary clip plus an indexed read-only list of layer clips.
 */
using System.Collections.Generic;

namespace CYMENEX.Pdf.Drawing.DirectX
{
    public interface IPdfDirectXObjectPaint
    {
        IPdfDirectXGraphicsObjectClip Clip { get; }
        IReadOnlyList<IPdfDirectXGraphicsObjectClip> Layers { get; }
    }
}
