/*
 * Builds Direct2D effects on a device context. Each public method creates an effect from one of
 * the stored GUIDs, attaches the given image or images as inputs, and writes property values.
 * Property data goes through PdfUnmanagedCodeHelpers.DoActionWithPinnedObject, which holds the
 * float array or boxed int fixed while the native SetValue call reads it. The effects are returned
 * without being drawn.
 */
using CYMENEX.DirectX.Common.Direct2D;
using CYMENEX.DirectX.NativeInterop.Direct2D;
using System;

namespace CYMENEX.Pdf.Drawing.DirectX;

public static class PdfDirectXEffectFactory
{
    /// <summary>
    /// A 5x4 matrix holds five input rows of four output columns (R, G, B, A), so the byte size
    /// sent is 20 * 4 = 80.
    /// </summary>
    private const int colorMatrixElementCount = 20;

    private static Guid colorMatrixEffectGuid = new Guid(0x921F03D6, 0x641C, 0x47DF, 0x85, 0x2D, 0xB4, 0xBB, 0x61, 0x53, 0xAE, 0x11);
    private static Guid blendEffectGuid = new Guid(0x81C5B77B, 0x13F8, 0x4CDD, 0xAD, 0x20, 0xC8, 0x90, 0x54, 0x7A, 0xC6, 0x5D);
    private static Guid tableTransferEffectGuid = new Guid(0x5bf818c3, 0x5e43, 0x48cb, 0xb6, 0x31, 0x86, 0x83, 0x96, 0xd6, 0xa1, 0xd4);

    /// <summary>
    /// Pins the whole array and passes its byte length, so a 256-entry table sends 1024 bytes; the
    /// result of SetValue is discarded.
    /// </summary>
    private static void SetValue(D2D1Effect effect, int index, float[] array)
    {
        PdfUnmanagedCodeHelpers.DoActionWithPinnedObject(array, pointer =>
        {
            _ = effect.SetValue(index, D2D1_PROPERTY_TYPE.UNKNOWN, pointer, sizeof(float) * array.Length);
        });
    }

    private static D2D1Effect CreateColorMatrixEffect(D2D1DeviceContext deviceContext, D2D1Image image, float[] colorMatrix)
    {
        var effect = deviceContext.CreateEffect(colorMatrixEffectGuid);
        effect.SetInput(0, image);
        PdfUnmanagedCodeHelpers.DoActionWithPinnedObject(colorMatrix, pointer =>
        {
            _ = effect.SetValue(0, D2D1_PROPERTY_TYPE.MATRIX_5X4, pointer, colorMatrixElementCount * sizeof(float));
        });
        return effect;
    }

    public static D2D1Effect CreateColorMatrixEffect(D2D1DeviceContext deviceContext, D2D1Image image)
    {
        // Rows weight input R, G, B, A and a constant 1. Only the alpha column is nonzero, so the
        // output colour is black and alpha carries luminance: opaque red (1,0,0,1) gives RGB 0 and
        // alpha 0.30.
        var grayScale = new float[]
        {
                 0.00f, 0.00f, 0.00f, 0.30f,
                 0.00f, 0.00f, 0.00f, 0.59f,
                 0.00f, 0.00f, 0.00f, 0.11f,
                 0.00f, 0.00f, 0.00f, 0.00f,
                 0.00f, 0.00f, 0.00f, 0.00f
        };

        return CreateColorMatrixEffect(deviceContext, image, grayScale);
    }

    public static D2D1Effect CreateRGBToGrayscaleEffect(D2D1DeviceContext deviceContext, D2D1Image image)
    {
        // Each of R, G and B becomes 0.2126R + 0.7152G + 0.0722B, and alpha passes through: opaque
        // red gives gray 0.2126 with alpha 1.
        var grayScale = new float[]
        {
            0.2126f, 0.2126f, 0.2126f, 0.00f,
            0.7152f, 0.7152f, 0.7152f, 0.00f,
            0.0722f, 0.0722f, 0.0722f, 0.00f,
            0.0000f, 0.0000f, 0.0000f, 1.00f,
            0.0000f, 0.0000f, 0.0000f, 0.00f
        };

        return CreateColorMatrixEffect(deviceContext, image, grayScale);
    }

    public static D2D1Effect CreateBlendEffect(D2D1DeviceContext deviceContext, D2D1Image backdropImage, D2D1Image image, D2D1_BLEND_MODE blendMode)
    {
        var blendEffect = deviceContext.CreateEffect(blendEffectGuid);
        blendEffect.SetInput(0, backdropImage);
        blendEffect.SetInput(1, image);
        // The enum is cast to int and boxed, so the pinned pointer addresses a 4-byte copy of the
        // mode.
        PdfUnmanagedCodeHelpers.DoActionWithPinnedObject((int)blendMode, pointer =>
        {
            _ = blendEffect.SetValue(0, D2D1_PROPERTY_TYPE.UNKNOWN, pointer, sizeof(int));
        });
        return blendEffect;
    }

    public static D2D1Effect CreateTableTransferEffect(D2D1DeviceContext deviceContext, D2D1Image image, float[] redMappingTable, float[] greenMappingTable, float[] blueMappingTable)
    {
        var blendEffect = deviceContext.CreateEffect(tableTransferEffectGuid);
        blendEffect.SetInput(0, image);
        // In Direct2D's table transfer property order, indices 0, 2, 4 and 6 take the red, green,
        // blue and alpha tables.
        SetValue(blendEffect, 0, redMappingTable);
        SetValue(blendEffect, 2, greenMappingTable);
        SetValue(blendEffect, 4, blueMappingTable);
        // Index 7 is the alpha disable flag, and writing 0 keeps the alpha table enabled even
        // though none is set here.
        PdfUnmanagedCodeHelpers.DoActionWithPinnedObject(0, pointer =>
        {
            _ = blendEffect.SetValue(7, D2D1_PROPERTY_TYPE.UNKNOWN, pointer, sizeof(int));
        });
        return blendEffect;
    }

    public static D2D1Effect CreateAlphaTableTransferEffect(D2D1DeviceContext deviceContext, D2D1Image image, float[] alphaMappingTable)
    {
        var blendEffect = deviceContext.CreateEffect(tableTransferEffectGuid);
        blendEffect.SetInput(0, image);
        SetValue(blendEffect, 6, alphaMappingTable);
        // Writes 0 to the red, green and blue disable flags at indices 1, 3 and 5, which keeps
        // those channels enabled even though their tables are not set.
        PdfUnmanagedCodeHelpers.DoActionWithPinnedObject(0, pointer =>
        {
            _ = blendEffect.SetValue(1, D2D1_PROPERTY_TYPE.UNKNOWN, pointer, sizeof(int));
        });
        PdfUnmanagedCodeHelpers.DoActionWithPinnedObject(0, pointer =>
        {
            _ = blendEffect.SetValue(3, D2D1_PROPERTY_TYPE.UNKNOWN, pointer, sizeof(int));
        });
        PdfUnmanagedCodeHelpers.DoActionWithPinnedObject(0, pointer =>
        {
            _ = blendEffect.SetValue(5, D2D1_PROPERTY_TYPE.UNKNOWN, pointer, sizeof(int));
        });
        return blendEffect;
    }
}
