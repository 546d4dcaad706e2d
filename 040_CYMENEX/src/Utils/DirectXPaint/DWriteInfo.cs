/*
 * Plain data types for DirectWrite text work: line metrics, the per-run state used to draw text,
 * and managed counterparts of DirectWrite structures. DWRITE_LINE_BREAKPOINT keeps its flags
 * packed in one byte and decodes them through read-only properties, while the other structures
 * expose plain properties.
 */
using System;
using System.Drawing;
using System.Runtime.ConstrainedExecution;
using System.Security.Permissions;
using CYMENEX.Utils.DirectXPaint.DWriteProvider;

namespace CYMENEX.Utils.DirectXPaint
{
    /// <summary>
    /// Describes one laid-out line. StartIndex is fixed by the constructor, while Length and Size
    /// can still be adjusted from inside the assembly.
    /// </summary>
    public struct DirectXTextLineMetrics
    {
        public DirectXTextLineMetrics(int startIndex, int length, SizeF size)
        {
            this.StartIndex = startIndex;
            this.Length = length;
            this.Size = size;
        }

        public int StartIndex { get; }

        public int Length { get; internal set; }

        public SizeF Size { get; internal set; }
    }

    public class DirectXTextDrawInfo
     {
        /// <summary>
        /// Starts at -1 and keeps that value until code inside the assembly assigns an index.
        /// </summary>
        public int BrushBufferIndex { get; internal set; } = -1;

        internal DWriteGlyphRun WriteGlyphRun { get; set; }

        public Color ForeColor { get; set; }

        internal FontFaceBase FontFace { get; set; }

        public Font Font { get; set; }

        internal ID2D1Brush Brush { get; set; }

        public int PrefixIndex { get; internal set; }
    }

    /// <summary>
    /// Marked non-CLS-compliant because its public properties are unsigned.
    /// </summary>
    [System.CLSCompliant(false)]
    public struct DWRITE_SHAPING_TEXT_PROPERTIES
    {
        public ushort isShapedAlone { get; set; }

        public ushort reserved { get; set; }
    }

    [System.CLSCompliant(false)]
    public struct DWRITE_LINE_BREAKPOINT
    {
        /// <summary>
        /// Fields are read by shift and mask. For vector 0x16 (binary 00010110), the low two bits
        /// give 2 here, bits 2–3 give 1 for breakConditionAfter, bit 4 makes isWhitespace true and
        /// bit 5 leaves isSoftHyphen false.
        /// </summary>
        public int breakConditionBefore
        {
            get
            {
                return vector & 3;
            }
        }

        public int breakConditionAfter
        {
            get
            {
                return (vector >> 2) & 3;
            }
        }

        public bool isWhitespace
        {
            get
            {
                return ((vector >> 4) & 1) != 0;
            }
        }

        public bool isSoftHyphen
        {
            get
            {
                return ((vector >> 5) & 1) != 0;
            }
        }

        public int padding
        {
            get
            {
                return (vector >> 6) & 2;
            }
        }

        /// <summary>
        /// The only stored field, so every flag above is a view of this single byte.
        /// </summary>
        private byte vector;
    }

    [System.CLSCompliant(false)]
    public struct DWRITE_SHAPING_GLYPH_PROPERTIES
    {
        public ushort justification { get; set; }

        public ushort isClusterStart { get; set; }

        public ushort isDiacritic { get; set; }

        public ushort isZeroWidthSpace { get; set; }

        public ushort reserved { get; set; }
    }

    [System.CLSCompliant(false)]
    public struct DWRITE_SCRIPT_ANALYSIS
    {
        public ushort script { get; set; }

        public DWRITE_SCRIPT_SHAPES shapes { get; set; }
    }

    public struct DWRITE_RECT
    {
        public int left { get; set; }

        public int top { get; set; }

        public int right { get; set; }

        public int bottom { get; set; }
    }

    public struct DWRITE_SIZE
    {
        public int width { get; set; }

        public int height { get; set; }
    }
}
