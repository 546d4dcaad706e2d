/*
 * Holds the default colors, author, subjects and sticky-note icon name for the markup tools, and
 * raises PropertyChanged when one of them changes. The defaults are computed once per type from
 * the PDF annotation defaults and the current user name, and the internal constructor copies them
 * in, so every ShouldSerialize method starts out false. Every public setter goes through a
 * SetValue overload, which assigns and notifies only when the value differs. The ShouldSerializeX
 * and ResetX pairs follow the component-model naming pattern. Each Reset writes through its public
 * setter, so a reset that changes a value also raises PropertyChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using CYMENEX.Pdf;
using CYMENEX.Utils;
using CYMENEX.XtraPdfViewer.Native;

namespace CYMENEX.XtraPdfViewer {
    public class PdfMarkupToolsSettings : INotifyPropertyChanged {
        /// <summary>
        /// The static defaults are converted from PDF colors to GDI colors once, at type
        /// initialization. The constructor, the ShouldSerialize comparisons and the Reset methods
        /// all share these same values.
        /// </summary>
        static readonly Color defaultTextHighlightColor = PdfColorConverter.ToGDIColor(PdfTextMarkupAnnotationData.HighlightDefaultColor);
        static readonly Color defaultTextStrikethroughColor = PdfColorConverter.ToGDIColor(PdfTextMarkupAnnotationData.StrikeOutDefaultColor);
        static readonly Color defaultTextUnderlineColor = PdfColorConverter.ToGDIColor(PdfTextMarkupAnnotationData.UnderlineDefaultColor);
        static readonly Color defaultStickyNoteColor = PdfColorConverter.ToGDIColor(PdfTextAnnotationData.StickyNoteDefaultColor);
        /// <summary>
        /// Read once when the type is initialized, so a later change of the process user name does
        /// not change this default.
        /// </summary>
        static readonly string defaultAuthor = Environment.UserName;
        static readonly string defaultTextHighlightSubject = PdfTextMarkupAnnotationData.GetSubject(PdfTextMarkupAnnotationType.Highlight);
        static readonly string defaultTextStrikethroughSubject = PdfTextMarkupAnnotationData.GetSubject(PdfTextMarkupAnnotationType.StrikeOut);
        static readonly string defaultTextUnderlineSubject = PdfTextMarkupAnnotationData.GetSubject(PdfTextMarkupAnnotationType.Underline);
        static readonly string defaultStickyNoteSubject = PdfTextAnnotationData.DefaultSubject;
        static readonly string defaultStickyNoteIconName = PdfTextAnnotationData.DefaultIconName;

        Color textHighlightColor;
        Color textStrikethroughColor;
        Color textUnderlineColor;
        Color stickyNoteColor;
        string author;
        string textHighlightDefaultSubject;
        string textStrikethroughDefaultSubject;
        string textUnderlineDefaultSubject;
        string stickyNoteDefaultSubject;
        string stickyNoteIconName;

        /// <summary>
        /// Compares only the packed ARGB values. A named color and an unnamed color with the same
        /// channels, such as Color.Red and Color.FromArgb(255, 255, 0, 0), count as equal here,
        /// although Color equality would treat them as different.
        /// </summary>
        static bool CompareColors(Color color1, Color color2) {
            return color1.ToArgb() == color2.ToArgb();
        }

        [
        Description("Specifies the color for a text highlight tool."),
        Editor(typeof(PdfColorPickEditUITypeEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(PdfPropertyGridColorConverter))
        ]
        public Color TextHighlightColor { 
            get { return textHighlightColor; }
            // Routed through the color SetValue, so assigning a color with the same ARGB as the
            // current one raises no PropertyChanged.
            set { SetValue(ref textHighlightColor, value, "TextHighlightColor"); }
        }
        [
        Description("Specifies the color for a text strikethrough tool."),
        Editor(typeof(PdfColorPickEditUITypeEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(PdfPropertyGridColorConverter))
        ]
        public Color TextStrikethroughColor { 
            get { return textStrikethroughColor; }
            set { SetValue(ref textStrikethroughColor, value, "TextStrikethroughColor"); }
        }
        [
        Description("Specifies the color for a text underline tool."),
        Editor(typeof(PdfColorPickEditUITypeEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(PdfPropertyGridColorConverter))
        ]
        public Color TextUnderlineColor { 
            get { return textUnderlineColor; }
            set { SetValue(ref textUnderlineColor, value, "TextUnderlineColor"); }
        }
        [
        Description("Gets or sets the default color for the sticky note tool."), 
        Editor(typeof(PdfColorPickEditUITypeEditor), typeof(UITypeEditor)),
        TypeConverter(typeof(PdfPropertyGridColorConverter))
        ]
        public Color StickyNoteColor {
            get { return stickyNoteColor; }
            set { SetValue(ref stickyNoteColor, value, "StickyNoteColor"); }
        }
        [Description("Specifies the default author for all markup tools.")]
        public string Author {
            get { return author; }
            // Routed through the string SetValue, which compares references, not text.
            set { SetValue(ref author, value, "Author"); }
        }

        [Description("Specifies the default subject for a text highlight tool.")]
        public string TextHighlightDefaultSubject {
            get { return textHighlightDefaultSubject; }
            set { SetValue(ref textHighlightDefaultSubject, value, "TextHighlightDefaultSubject"); }
        }
        [Description("Specifies the default subject for a text strikethrough tool.")]
        public string TextStrikethroughDefaultSubject {
            get { return textStrikethroughDefaultSubject; }
            set { SetValue(ref textStrikethroughDefaultSubject, value, "TextStrikethroughDefaultSubject"); }
        }
        [Description("Specifies the default subject for a text underline tool.")]
        public string TextUnderlineDefaultSubject {
            get { return textUnderlineDefaultSubject; }
            set { SetValue(ref textUnderlineDefaultSubject, value, "TextUnderlineDefaultSubject"); }
        }
        [Description("Specifies the default subject for a sticky notes tool.")]
        public string StickyNoteDefaultSubject {
            get { return stickyNoteDefaultSubject; }
            set { SetValue(ref stickyNoteDefaultSubject, value, "StickyNoteDefaultSubject"); }
        }
        [Description("Gets or sets the default icon for sticky notes tool.")]
        public string StickyNoteIconName {
            get { return stickyNoteIconName; }
            set { SetValue(ref stickyNoteIconName, value, "StickyNoteIconName"); }
        }
        /// <summary>
        /// Hidden from property browsing with Browsable(false); raised only by
        /// RaisePropertyChanged.
        /// </summary>
        [Browsable(false)]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Internal, so only this assembly creates instances; every field starts equal to its
        /// static default.
        /// </summary>
        internal PdfMarkupToolsSettings() {
            textHighlightColor = defaultTextHighlightColor;
            textStrikethroughColor = defaultTextStrikethroughColor;
            textUnderlineColor = defaultTextUnderlineColor;
            stickyNoteColor = defaultStickyNoteColor;
            author = defaultAuthor;
            textHighlightDefaultSubject = defaultTextHighlightSubject;
            textStrikethroughDefaultSubject = defaultTextStrikethroughSubject;
            textUnderlineDefaultSubject = defaultTextUnderlineSubject;
            stickyNoteDefaultSubject = defaultStickyNoteSubject;
            stickyNoteIconName = defaultStickyNoteIconName;
        }

        /// <summary>
        /// Skips both the assignment and the notification when the ARGB values match. For example,
        /// setting the same highlight color twice raises PropertyChanged once.
        /// </summary>
        void SetValue(ref Color fieldValue, Color value, string propertyName) {
            if(!CompareColors(fieldValue, value)) {
                fieldValue = value;
                RaisePropertyChanged(propertyName);
            }
        }
        /// <summary>
        /// Uses reference equality: null to null raises nothing, but a different string instance
        /// with the same characters is still assigned and still raises PropertyChanged.
        /// </summary>
        void SetValue(ref string fieldValue, string value, string propertyName) {
            if(!object.ReferenceEquals(fieldValue, value)) {
                fieldValue = value;
                RaisePropertyChanged(propertyName);
            }
        }
        /// <summary>
        /// With no subscribers the event field is null and the call does nothing.
        /// </summary>
        void RaisePropertyChanged(string propertyName) {
            if(PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// The string form of the settings object is always empty, not the type name.
        /// </summary>
        public override string ToString() {
            return string.Empty;
        }

        #region Serialization
        /// <summary>
        /// Uses ARGB comparison like the setters, so a color with the same channels as the default
        /// is not serialized.
        /// </summary>
        bool ShouldSerializeTextHighlightColor() {
            return !CompareColors(textHighlightColor, defaultTextHighlightColor);
        }
        bool ShouldSerializeTextStrikethroughColor() {
            return !CompareColors(textStrikethroughColor, defaultTextStrikethroughColor);
        }
        bool ShouldSerializeTextUnderlineColor() {
            return !CompareColors(textUnderlineColor, defaultTextUnderlineColor);
        }
        bool ShouldSerializeStickyNoteColor() {
            return !CompareColors(stickyNoteColor, defaultStickyNoteColor);
        }

        /// <summary>
        /// The string checks use != (content equality), unlike the reference check in SetValue. An
        /// author that is a distinct copy of the default text raises PropertyChanged when set but
        /// is still not serialized.
        /// </summary>
        bool ShouldSerializeAuthor() {
            return author != defaultAuthor;
        }
        bool ShouldSerializeTextHighlightDefaultSubject() {
            return textHighlightDefaultSubject != defaultTextHighlightSubject;
        }
        bool ShouldSerializeTextStrikethroughDefaultSubject() {
            return textStrikethroughDefaultSubject != defaultTextStrikethroughSubject;
        }
        bool ShouldSerializeTextUnderlineDefaultSubject() {
            return textUnderlineDefaultSubject != defaultTextUnderlineSubject;
        }
        bool ShouldSerializeStickyNoteDefaultSubject() {
            return stickyNoteDefaultSubject != defaultStickyNoteSubject;
        }
        bool ShouldSerializeStickyNoteIconName() {
            return stickyNoteIconName != defaultStickyNoteIconName;
        }

        /// <summary>
        /// Assigns through the public property, so PropertyChanged fires only if the current value
        /// differs from the default.
        /// </summary>
        void ResetTextHighlightColor() {
            TextHighlightColor = defaultTextHighlightColor;
        }
        void ResetTextStrikethroughColor() {
            TextStrikethroughColor = defaultTextStrikethroughColor;
        }
        void ResetTextUnderlineColor() {
            TextUnderlineColor = defaultTextUnderlineColor;
        }
        void ResetStickyNoteColor() {
            StickyNoteColor = defaultStickyNoteColor;
        }

        /// <summary>
        /// Restores the user name captured at type load, not the current one.
        /// </summary>
        void ResetAuthor() {
            Author = defaultAuthor;
        }
        void ResetTextHighlightDefaultSubject() {
            TextHighlightDefaultSubject = defaultTextHighlightSubject;
        }
        void ResetTextStrikethroughDefaultSubject() {
            TextStrikethroughDefaultSubject = defaultTextStrikethroughSubject;
        }
        void ResetTextUnderlineDefaultSubject() {
            TextUnderlineDefaultSubject = defaultTextUnderlineSubject;
        }
        void ResetStickyNoteDefaultSubject() {
            StickyNoteDefaultSubject = defaultStickyNoteSubject;
        }
        void ResetStickyNoteIconName() {
            StickyNoteIconName = defaultStickyNoteIconName;
        }
        #endregion Serialization
    }
}
