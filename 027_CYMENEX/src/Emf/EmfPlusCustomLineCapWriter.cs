/*
 * Serializes a custom line cap into a byte array of EMF+ content: Write emits a leading constant
 * and then either a custom-cap or an adjustable-arrow layout, and both layouts end with the same
 * base stroke data. GetSize computes the same byte count without writing, so any field added to a
 * writer must also be counted there.
 */
using System.Drawing;
using CYMENEX.Drawing;

namespace CYMENEX.Emf;

public static class EmfPlusCustomLineCapWriter
{
    /// <summary>
    /// Serializes the path into a scratch stream first so its byte length is known, then writes
    /// that length as an int before the bytes, which is the prefix GetPathSize counts.
    /// </summary>
    static void WritePath(EmfContentWriter writer, DXGraphicsPathData path) {
        using (var ms = new System.IO.MemoryStream()) {
            using (var subwriter = new EmfContentWriter(ms)) {
                subwriter.Write(path);
                writer.Write((int)ms.Length);
                writer.Write(ms.ToArray());
            }
        }
    }

    /// <summary>
    /// Returns the size of the path including the first four bytes which contain the length
    /// </summary>
    static int GetPathSize(DXGraphicsPathData path) {
        return EmfPlusPath.GetPathObjectSize(path) + 4; //4 bytes path data length
    }

    static void WriteCustomLineCap(DXCustomLineCap cap, EmfContentWriter writer) {
        writer.Write(0);
        var data = EmfPlusCustomLineCapData.None;
        // Flags are set only for non-null paths, and the paths are written below in the same
        // order, fill then stroke.
        if (cap.FillPath != null) data |= EmfPlusCustomLineCapData.FillPath;
        if (cap.StrokePath != null) data |= EmfPlusCustomLineCapData.LinePath;
        writer.Write((int)data);
        writer.Write((int)cap.BaseCap);
        writer.Write(cap.BaseInset);
        WriteBaseCapData(cap, writer);
        if (cap.FillPath != null) WritePath(writer, cap.FillPath);
        if (cap.StrokePath != null) WritePath(writer, cap.StrokePath);
    }

    static void WriteBaseCapData(DXCustomLineCapBase cap, EmfContentWriter writer) {
        writer.Write((int)cap.StrokeStartCap);
        writer.Write((int)cap.StrokeEndCap);
        writer.Write((int)cap.StrokeJoin);
        writer.Write(cap.StrokeMiterLimit);
        writer.Write(cap.WidthScale);
        writer.Write(new PointF());
        writer.Write(new PointF());
        //FillHotSpot and StrokeHotSpot are read and discarded by GDI+
    }

    static void WriteAdjustableArrowCap(DXAdjustableArrowCap cap, EmfContentWriter writer) {
        // Discriminator 0 marks the custom-cap layout and 1 marks the adjustable-arrow layout.
        writer.Write(1);
        writer.Write(cap.Width);
        writer.Write(cap.Height);
        writer.Write(cap.MiddleInset);
        writer.Write(cap.Filled ? 1 : 0);
        WriteBaseCapData(cap, writer); //it must writte identical data as other code
    }

    public static byte[] Write(DXCustomLineCapBase cap) {
        using (var ms = new System.IO.MemoryStream()) {
            using (var writer = new EmfContentWriter(ms)) {
                writer.Write(-608169982);
                // Any cap that is not a DXCustomLineCap goes through the arrow-cap cast.
                if (cap is DXCustomLineCap ccap) WriteCustomLineCap(ccap, writer);
                else WriteAdjustableArrowCap((DXAdjustableArrowCap)cap, writer);
                return ms.ToArray();
            }
        }
    }

    /// <summary>
    /// Returns size of the custom line cap including first four bytes.
    /// </summary>
    public static int GetSize(DXCustomLineCapBase cap) {
        // 56 counts the fixed custom-cap fields: leading constant, discriminator, flags, base cap,
        // inset and 36 bytes of base cap data. Each path then adds its own length-prefixed size.
        // The arrow layout is a fixed 60.
        if (cap is DXCustomLineCap ccap) {
            int size = 56;
            if (ccap.FillPath != null) size += GetPathSize(ccap.FillPath);
            if (ccap.StrokePath != null) size += GetPathSize(ccap.StrokePath);
            return size;
        }
        else return 60;
    }
}
