/*
 * Holds a fixed copy of text layout settings (flags, both alignments, trimming, hotkey prefix). It
 * can be built from a StringFormat, from a TextOptions pair, or from flags alone. Matching
 * StringFormat and DXStringFormat objects are built from those fields on first access and then
 * kept. Generic instances and a scratch StringFormat are cached once per thread through
 * ThreadStatic fields.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Internal;

namespace CYMENEX.Utils
{
    #region StringFormatInfo
    public sealed class StringFormatInfo
    {
        /// <summary>
        /// ThreadStatic, so each thread builds its own instance on first access.
        /// </summary>
        [ThreadStatic]
        static StringFormatInfo genericDefault;

        [ThreadStatic]
        static StringFormatInfo genericTypographic;

        public static StringFormatInfo GenericDefault
        {
            get
            {
                if (genericDefault == null)
                {
                    // Keeps the given StringFormat as nativeFormat, so the StringFormat property
                    // returns that object instead of building one.
                    genericDefault = new StringFormatInfo(StringFormat.GenericDefault);
                }
                return genericDefault;
            }
        }

        public static StringFormatInfo GenericTypographics
        {
            get
            {
                if (genericTypographic == null)
                {
                    genericTypographic = new StringFormatInfo(StringFormat.GenericTypographic);
                }
                return genericTypographic;
            }
        }

        /// <summary>
        /// Fixed at construction; the format objects built later copy these values.
        /// </summary>
        public readonly StringFormatFlags FormatFlags;
        public readonly StringAlignment Alignment;
        public readonly StringAlignment LineAlignment;
        public readonly StringTrimming Trimming;
        public readonly System.Drawing.Text.HotkeyPrefix HotkeyPrefix;

        StringFormat nativeFormat;
        DXStringFormat dxStringFormat;

        public StringFormatInfo(StringFormat format)
        {
            this.nativeFormat = format;
            this.FormatFlags = format.FormatFlags;
            this.Alignment = format.Alignment;
            this.LineAlignment = format.LineAlignment;
            this.HotkeyPrefix = format.HotkeyPrefix;
            this.Trimming = format.Trimming;
        }

        /// <summary>
        /// Gets each value from options, passing the default options' matching value to each
        /// getter.
        /// </summary>
        internal StringFormatInfo(TextOptions options, TextOptions defaultOptions)
        {
            this.FormatFlags = options.GetFormatFlags(defaultOptions.WordWrap);
            this.Alignment = options.GetHAlignment(defaultOptions.HAlignment);
            this.LineAlignment = options.GetVAlignment(defaultOptions.VAlignment);
            this.Trimming = options.GetTrimming(defaultOptions.Trimming);
            this.HotkeyPrefix = options.GetHotkeyPrefix(defaultOptions.HotkeyPrefix);
        }

        /// <summary>
        /// Only the flags are set; the other fields keep their zero enum values: Near, Near, None
        /// and None.
        /// </summary>
        public StringFormatInfo(StringFormatFlags flags)
        {
            this.FormatFlags = flags;
        }

        public StringFormat StringFormat
        {
            get
            {
                // Built once from TextOptions.DefaultStringFormat and then overwritten with this
                // instance's fields. Changes a caller makes to the returned object stay with this
                // instance.
                if (this.nativeFormat == null)
                {
                    this.nativeFormat = new StringFormat(TextOptions.DefaultStringFormat);
                    this.nativeFormat.FormatFlags = this.FormatFlags;
                    this.nativeFormat.Alignment = this.Alignment;
                    this.nativeFormat.LineAlignment = this.LineAlignment;
                    this.nativeFormat.Trimming = this.Trimming;
                    this.nativeFormat.HotkeyPrefix = this.HotkeyPrefix;
                }
                return this.nativeFormat;
            }
        }

        public DXStringFormat DXStringFormat
        {
            get
            {
                if (this.dxStringFormat == null)
                {
                    // The prototype kind is chosen from TextOptions.useGenericDefaultStringFormat
                    // at first access only; later changes to that flag do not affect a cached
                    // format.
                    this.dxStringFormat = DXStringFormat.Create(TextOptions.useGenericDefaultStringFormat ? DXStringFormatPrototypeKind.Generic : DXStringFormatPrototypeKind.GenericTypographic);
                    this.dxStringFormat.FormatFlags = this.FormatFlags;
                    this.dxStringFormat.Alignment = this.Alignment;
                    this.dxStringFormat.LineAlignment = this.LineAlignment;
                    this.dxStringFormat.Trimming = this.Trimming;
                    this.dxStringFormat.HotkeyPrefix = this.HotkeyPrefix;
                }
                return this.dxStringFormat;
            }
        }

        [ThreadStatic]
        static StringFormat format;
        /// <summary>
        /// Returns one per-thread object that every instance overwrites, so a result must be used
        /// before the next call on the same thread. If two instances call in turn, both get the
        /// same object carrying the second one's settings.
        /// </summary>
        internal StringFormat CreateStringFormat()
        {
            if (format == null)
                format = new StringFormat(TextOptions.DefaultStringFormat);
            format.FormatFlags = this.FormatFlags;
            format.Alignment = this.Alignment;
            format.LineAlignment = this.LineAlignment;
            format.Trimming = this.Trimming;
            format.HotkeyPrefix = this.HotkeyPrefix;
            return format;
        }
        /// <summary>
        /// A settable value that is not computed from the fields.
        /// </summary>
        public int HashCode { get; set; }
    }
    #endregion
}
