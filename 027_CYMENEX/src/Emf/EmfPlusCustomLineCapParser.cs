/*
 * Decodes an EMF+ custom line cap from a byte buffer into either a general custom cap or an
 * adjustable arrow cap. The public Read wraps the bytes in a stream, discards a leading integer,
 * then uses a type code to pick the parser. Both parsers read fixed fields in order and skip a
 * trailing 16-byte block. The general cap then reads optional length-prefixed fill and line paths.
 */
using System.IO;
using CYMENEX.Drawing;
using CYMENEX.Emf;

namespace CYMENEX.Emf;

public static class EmfPlusCustomLineCapParser
{
    private static DXGraphicsPathData ReadPathData(EmfPlusReader reader)
    {
        // The outer reader moves past exactly the prefixed byte count, however much the inner
        // parse uses, so the next field starts right after this path.
        using var memoryStream = new MemoryStream(reader.ReadBytes(reader.ReadInt32()));
        using var memoryReader = new EmfPlusReader(memoryStream);

        return memoryReader.ReadPathData();
    }

    private static DXCustomLineCapBase Read(EmfPlusReader reader)
    {
        // The first Int32 is skipped, so the type code is always the second.
        reader.ReadInt32(); 
        var dataType = (EmfPlusCustomLineCapDataType)reader.ReadInt32();
        switch (dataType)
        {
            case EmfPlusCustomLineCapDataType.Default:
                return ReadCustomLineCap(reader);
            case EmfPlusCustomLineCapDataType.AdjustableArrow:
                return ReadAdjustableArrowCap(reader);
        }
        // Any unrecognised type code yields null, which callers must handle.
        return null;
    }

    private static DXCustomLineCapBase ReadCustomLineCap(EmfPlusReader reader)
    {
        var customCap = new DXCustomLineCap();

        var customCapData = (EmfPlusCustomLineCapData)reader.ReadInt32();

        customCap.BaseCap = (DXLineCap)reader.ReadInt32();
        customCap.BaseInset = reader.ReadSingle();
        customCap.StrokeStartCap = (DXLineCap)reader.ReadInt32();
        customCap.StrokeEndCap = (DXLineCap)reader.ReadInt32();
        customCap.StrokeJoin = (DXLineJoin)reader.ReadInt32();
        customCap.StrokeMiterLimit = reader.ReadSingle(); 
        customCap.WidthScale = reader.ReadSingle();
        // Skipping 16 bytes leaves the stream at the optional path data.
        reader.BaseStream.Position += 16;

        // Fill is checked before line, matching their stored order; if only LinePath is set, it is
        // the first path read.
        if (customCapData.HasFlag(EmfPlusCustomLineCapData.FillPath))
            customCap.FillPath = ReadPathData(reader);

        if (customCapData.HasFlag(EmfPlusCustomLineCapData.LinePath))
            customCap.StrokePath = ReadPathData(reader);

        return customCap;
    }

    private static DXAdjustableArrowCap ReadAdjustableArrowCap(EmfPlusReader reader)
    {
        var customCap = new DXAdjustableArrowCap();
        customCap.Width = reader.ReadSingle();
        customCap.Height = reader.ReadSingle();
        customCap.MiddleInset = reader.ReadSingle();
        // Any nonzero value means filled.
        customCap.Filled = reader.ReadInt32() != 0;

        customCap.StrokeStartCap = (DXLineCap)reader.ReadInt32();
        customCap.StrokeEndCap = (DXLineCap)reader.ReadInt32();
        customCap.StrokeJoin = (DXLineJoin)reader.ReadInt32();
        customCap.StrokeMiterLimit = reader.ReadSingle();
        customCap.WidthScale = reader.ReadSingle();
        reader.BaseStream.Position += 16;

        return customCap;
    }

    public static DXCustomLineCapBase Read(byte[] data)
    {
        using (var memoryStream = new MemoryStream(data))
        {
            return Read(new EmfPlusReader(memoryStream));
        }
    }
}
