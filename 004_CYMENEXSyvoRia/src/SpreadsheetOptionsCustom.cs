/*
 * Defines two option sets for paste and copy behaviour between workbooks and the clipboard. Every
 * public setter follows the same pattern: it compares with the stored field, returns early if
 * nothing changed, and otherwise stores the value and raises OnChanged with the property name, old
 * value and new value. ResetCore restores defaults by writing fields directly, so a reset raises
 * no per-property notifications. CopyFrom instead goes through the setters, so each value that
 * differs raises its own change. The field initializers repeat the ResetCore defaults, and the
 * constructors call Reset as well.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using CYMENEX.Office;

namespace CYMENEX.SyvoRia {
    [
    ComVisible(true),
    ]
    public class SpreadsheetClipboardOptions : SpreadsheetNotificationOptions, ISupportsCopyFrom<SpreadsheetClipboardOptions> {
        /// <summary>
        /// Every default here is false except pasteImageAsMetafile, which starts as true; ResetCore
        /// restores the same values.
        /// </summary>
        bool disallowDelimiterWithinFields = false;
        bool allowFormulas = false;
        bool pasteChartAsPicture = false;
        bool pasteImageAsMetafile = true;
        bool keepThemeColors = false;
        bool keepThemeFonts = false;
        ClipboardPasteFormat pasteFormat = ClipboardPasteFormat.Default;
        public SpreadsheetClipboardOptions() {
            this.Reset();
        }
        [
        Description("Gets or sets whether to process double quotes within an inserted tab-delimited text."),
        DefaultValue(false),
        NotifyParentProperty(true)
        ]
        public bool DisallowDelimiterWithinFields {
            get => disallowDelimiterWithinFields;
            set {
                if(disallowDelimiterWithinFields == value)
                    return;
                bool oldValue = disallowDelimiterWithinFields;
                disallowDelimiterWithinFields = value;
                OnChanged("DisallowDelimiterWithinFields", oldValue, value);
            }
        }
        /// <summary>
        /// Hidden from the property grid and from designer serialization. It shares the
        /// allowFormulas field with AllowFormulas below, so either property changes the other's
        /// value.
        /// </summary>
        [
        Description("Returns or specifies whether to copy cell formulas when you copy and paste data from the current Spreadsheet control to another SpreadsheetControl instance."),
        DefaultValue(false),
        NotifyParentProperty(true),
        Browsable(false),
        EditorBrowsable(EditorBrowsableState.Never),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        ]
        public bool AllowFormulasInBiff8 {
            get { return allowFormulas; }
            set {
                if (allowFormulas == value)
                    return;
                bool oldValue = allowFormulas;
                allowFormulas = value;
                // The same field change is reported under this name here and under "AllowFormulas"
                // in the internal property, so listeners see whichever name was used for the
                // assignment.
                OnChanged("AllowFormulasInBiff8", oldValue, value);
            }
        }
        /// <summary>
        /// An internal alias over allowFormulas. CopyFrom uses this one, so copying reports the
        /// change as "AllowFormulas".
        /// </summary>
        protected internal bool AllowFormulas {
            get { return allowFormulas; }
            set {
                if (allowFormulas == value)
                    return;
                bool oldValue = allowFormulas;
                allowFormulas = value;
                OnChanged("AllowFormulas", oldValue, value);
            }
        }
        [
        Description("Gets or sets whether to paste a chart from the clipboard onto the Spreadsheet control as an image."),
        DefaultValue(false),
        NotifyParentProperty(true)
        ]
        public bool PasteChartAsPicture {
            get => pasteChartAsPicture;
            set {
                if(pasteChartAsPicture == value)
                    return;
                bool oldValue = pasteChartAsPicture;
                pasteChartAsPicture = value;
                OnChanged("PasteChartAsPicture", oldValue, value);
            }
        }
        [
        Description("Returns or specifies whether to paste an image from the clipboard as a metafile or as a raster image."),
        DefaultValue(true),
        NotifyParentProperty(true)
        ]
        public bool PasteImageAsMetafile {
            get { return pasteImageAsMetafile; }
            set {
                if (pasteImageAsMetafile == value)
                    return;
                bool oldValue = pasteImageAsMetafile;
                pasteImageAsMetafile = value;
                OnChanged("PasteImageAsMetafile", oldValue, value);
            }
        }
        [
        Description("Gets or sets whether to keep the current workbook’s theme colors when its data is copied to an external spreadsheet application."),
        DefaultValue(false),
        NotifyParentProperty(true)
        ]
        public bool KeepThemeColors {
            get => keepThemeColors;
            set {
                if(keepThemeColors == value)
                    return;
                bool oldValue = keepThemeColors;
                keepThemeColors = value;
                OnChanged("KeepThemeColors", oldValue, value);
            }
        }
        [
        Description("Gets or sets whether to keep the current workbook’s major and minor theme fonts when its data is copied to an external spreadsheet application."),
        DefaultValue(false),
        NotifyParentProperty(true)
        ]
        public bool KeepThemeFonts {
            get => keepThemeFonts;
            set {
                if(keepThemeFonts == value)
                    return;
                bool oldValue = keepThemeFonts;
                keepThemeFonts = value;
                OnChanged("KeepThemeFonts", oldValue, value);
            }
        }
        [
        Description("Returns or specifies the format to use when data is pasted from the clipboard onto the Spreadsheet control."),
        DefaultValue(ClipboardPasteFormat.Default),
        NotifyParentProperty(true)
        ]
        public ClipboardPasteFormat PasteFormat {
            get => pasteFormat;
            set {
                if(pasteFormat == value)
                    return;
                ClipboardPasteFormat oldValue = pasteFormat;
                pasteFormat = value;
                OnChanged("PasteFormat", oldValue, value);
            }
        }
        /// <summary>
        /// Writes fields directly, skipping the setters, so no OnChanged fires for any value reset
        /// here.
        /// </summary>
        protected internal override void ResetCore() {
            disallowDelimiterWithinFields = false;
            allowFormulas = false;
            keepThemeColors = false;
            keepThemeFonts = false;
            pasteChartAsPicture = false;
            pasteImageAsMetafile = true;
            pasteFormat = ClipboardPasteFormat.Default;
        }
        /// <summary>
        /// Copies each value through its setter, so change events fire in this statement order and
        /// only for values that differ. A null argument throws on the first property read, before
        /// anything is copied.
        /// </summary>
        public void CopyFrom(SpreadsheetClipboardOptions value) {
            DisallowDelimiterWithinFields = value.DisallowDelimiterWithinFields;
            AllowFormulas = value.AllowFormulas;
            KeepThemeColors = value.KeepThemeColors;
            KeepThemeFonts = value.KeepThemeFonts;
            PasteChartAsPicture = value.PasteChartAsPicture;
            PasteImageAsMetafile = value.PasteImageAsMetafile;
            PasteFormat = value.PasteFormat;
        }
    }
    [
    ComVisible(true),
    ]
    public class SpreadsheetCopyOptions : SpreadsheetNotificationOptions, ISupportsCopyFrom<SpreadsheetCopyOptions> {
        bool keepSourceThemeColors = false;
        bool keepSourceThemeFonts = false;
        public SpreadsheetCopyOptions() {
            this.Reset();
        }
        [
        Description("Gets or sets a value indicating whether to keep theme colors for data copied from a workbook with a different theme."),
        DefaultValue(false),
        NotifyParentProperty(true)
        ]
        public bool KeepSourceThemeColors {
            get { return keepSourceThemeColors; }
            set {
                if (keepSourceThemeColors == value)
                    return;
                bool oldValue = keepSourceThemeColors;
                keepSourceThemeColors = value;
                OnChanged("KeepSourceThemeColors", oldValue, value);
            }
        }
        [
        Description("Gets or sets a value indicating whether to keep major and minor theme fonts for data copied from a workbook with a different theme."),
        DefaultValue(false),
        NotifyParentProperty(true)
        ]
        public bool KeepSourceThemeFonts {
            get { return keepSourceThemeFonts; }
            set {
                if (keepSourceThemeFonts == value)
                    return;
                bool oldValue = keepSourceThemeFonts;
                keepSourceThemeFonts = value;
                OnChanged("KeepSourceThemeFonts", oldValue, value);
            }
        }
        /// <summary>
        /// Computed on every read and never stored. For example, with both keep flags false and
        /// ConvertThemeColorsToRGB true, it returns true; it is false only when all three are
        /// false.
        /// </summary>
        protected internal bool ConvertSourceTheme { get => keepSourceThemeColors || keepSourceThemeFonts || ConvertThemeColorsToRGB; }
        /// <summary>
        /// An auto-property with no OnChanged call, so changing it is never reported to listeners.
        /// </summary>
        protected internal bool ConvertThemeColorsToRGB { get; set; }
        /// <summary>
        /// Clears the auto-property as well, so a reset also turns off ConvertSourceTheme.
        /// </summary>
        protected internal override void ResetCore() {
            keepSourceThemeColors = false;
            keepSourceThemeFonts = false;
            ConvertThemeColorsToRGB = false;
        }
        /// <summary>
        /// The two Keep flags raise change events when they differ, but ConvertThemeColorsToRGB is
        /// assigned without any notification.
        /// </summary>
        public void CopyFrom(SpreadsheetCopyOptions value) {
            KeepSourceThemeColors = value.KeepSourceThemeColors;
            KeepSourceThemeFonts = value.KeepSourceThemeFonts;
            ConvertThemeColorsToRGB = value.ConvertThemeColorsToRGB;
        }
    }
}
