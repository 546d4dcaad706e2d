/*
 * A cache key for text formats. It copies the string-format settings, font style, size and tab
 * stop, and holds the font family only weakly. Once that family has been collected, Equals returns
 * false, so stale keys stop matching.
 */
using System;
using System.Drawing;
using System.Drawing.Text;

namespace CYMENEX.Utils.DirectXPaint
{
    public class DirectXFormatCacheKey
    {
        /// <summary>
        /// Only values are copied, so the key keeps neither the Font nor the format object alive.
        /// </summary>
        public DirectXFormatCacheKey(Font font, StringFormatInfo format, int incrementalTabStop)
        {
            this.Flags = format.FormatFlags;
            this.Alignment = format.Alignment;
            this.Trimming = format.Trimming;
            this.LineAlignment = format.LineAlignment;
            this.HKeyPrefix = format.HotkeyPrefix;

            this.Style = font.Style;
            this.Size = font.Size;
            this.IncrementalTabStop = incrementalTabStop;
            this.FontFamily = new WeakReference(font.FontFamily);
        }

        private StringAlignment Alignment
        {
            get;
            set;
        }

        private StringFormatFlags Flags
        {
            get;
            set;
        }

        private StringTrimming Trimming
        {
            get;
            set;
        }

        private StringAlignment LineAlignment
        {
            get;
            set;
        }

        private HotkeyPrefix HKeyPrefix
        {
            get;
            set;
        }

        private FontStyle Style
        {
            get;
            set;
        }

        private GraphicsUnit Unit
        {
            get;
            set;
        }

        private WeakReference FontFamily
        {
            get;
            set;
        }

        private float Size
        {
            get;
            set;
        }

        public int IncrementalTabStop
        {
            get;
            set;
        }

        /// <summary>
        /// The comparison needs a live family on this key and then checks the family with Equals
        /// and every copied setting field by field.
        /// </summary>
        public override bool Equals(object obj)
        {
            object target = FontFamily.Target;
            if (target == null)
            {
                return false;
            }
            DirectXFormatCacheKey y = (DirectXFormatCacheKey)obj;
            return target.Equals(y.FontFamily.Target) && Size == y.Size && Flags == y.Flags && Trimming == y.Trimming && Alignment == y.Alignment && LineAlignment == y.LineAlignment && HKeyPrefix == y.HKeyPrefix && Style == y.Style && IncrementalTabStop == y.IncrementalTabStop;
        }

        /// <summary>
        /// XORs rotated bits of Style (13), Unit (26) and Size truncated to an integer (7). Bold at
        /// 12 pt gives 8192 ^ 1536 = 9728, and 12.5 pt hashes like 12 pt. Equal keys always hash
        /// alike, because all three inputs take part in Equals or stay at their defaults.
        /// </summary>
        public override int GetHashCode()
        {
            return ((int)Style << 13 | (int)((uint)Style >> 19)) ^ ((int)Unit << 26 | (int)((uint)Unit >> 6)) ^ ((int)(uint)Size << 7 | (int)((uint)Size >> 25));
        }
    }
}
