/*
 * Declares the interface a custom Direct2D effect uses to describe its inputs, output buffer
 * precision and channel depth, whether its output is cached, and a hint of its shader instruction
 * count.
 */
using System;
using System.Runtime.InteropServices;
namespace CYMENEX.Utils.DirectXPaint
{
    [CLSCompliant(false), ComImport, Guid("519ae1bd-d19a-420d-b849-364f594776b7"), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface ID2D1RenderInfo
    {
        void SetInputDescription(uint inputIndex, D2D1_INPUT_DESCRIPTION inputDescription);
        void SetOutputBuffer(D2D1_BUFFER_PRECISION bufferPrecision, D2D1_CHANNEL_DEPTH channelDepth);
        void SetCached(bool isCached);
        void SetInstructionCountHint(uint instructionCount);
    }
}
