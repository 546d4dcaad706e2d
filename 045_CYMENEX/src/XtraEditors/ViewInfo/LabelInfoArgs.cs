/*
 * Carries a label's paint settings to its painter as one argument object. Assign snapshots line
 * geometry and style, border, colors, text, text options, image bounds, state and the computed
 * string layout from the view info given at construction. The painter then reads these copies, so
 * changes to the view info made after Assign show up only once Assign is called again.
 */
namespace CYMENEX.XtraEditors.ViewInfo {
	using System.Drawing;
    using System.Drawing.Text;


    using CYMENEX.Utils;
    using CYMENEX.XtraEditors.Controls;
		using CYMENEX.XtraEditors.Drawing;
    using CYMENEX.Utils.Drawing;
    using CYMENEX.Data.Utils;
    using CYMENEX.XtraEditors.ViewInfo;
    using CYMENEX.Utils.Text;

    public class LabelInfoArgs : ObjectInfoArgs {
        LabelControlViewInfo viewInfo;
        public LabelControlViewInfo ViewInfo { get { return viewInfo; } }
        StringInfo stringInfoCore;
        bool allowHtmlStringCore;
        /// <summary>
        /// Line shadow is on until Assign or a caller sets it otherwise.
        /// </summary>
        bool showLineShadow = true;
        /// <summary>
        /// The object starts in Normal state with image drawing enabled; the other settings stay at
        /// their defaults until Assign runs.
        /// </summary>
        public LabelInfoArgs(LabelControlViewInfo vInfo, GraphicsCache cache, Rectangle rect)
            : base(cache, rect, ObjectState.Normal) {
            this.viewInfo = vInfo;
            DrawImageEnabled = true;
        }
        /// <summary>
        /// Reads from the ViewInfo stored by the constructor and needs its OwnerControl to be
        /// non-null. AllowHtmlString and DrawImageEnabled keep their current values.
        /// </summary>
        public virtual void Assign(LabelControlViewInfo vInfo) {
            BorderStyle = ViewInfo.OwnerControl.BorderStyle;
            LineColor = ViewInfo.OwnerControl.LineColor;
            Enabled = ViewInfo.OwnerControl.Enabled;
            LabelPainter = ViewInfo.LabelPainter;
            Line1 = ViewInfo.Line1;
            Line2 = ViewInfo.Line2;
            LineLocation = ViewInfo.OwnerControl.LineLocation;
            // Set to null when the paint appearance is not a LabelControlAppearanceObject, while
            // PaintAppearance below keeps the object whatever its type.
            Appearance = ViewInfo.PaintAppearance as LabelControlAppearanceObject;
            DefaultTextOptions = ViewInfo.DefaultTextOptions;
            TextRect = ViewInfo.TextRect;
            HotkeyPrefixState = ViewInfo.GetHotkeyPrefixState();
            DisplayText = ViewInfo.DisplayText;
            PaintAppearance = ViewInfo.PaintAppearance;
            ImageBounds = ViewInfo.ImageBounds;
            LineVisible = ViewInfo.OwnerControl.LineVisible;
            LineOrientation = ViewInfo.OwnerControl.LineOrientation;
            State = ViewInfo.State;
            LineStyle = ViewInfo.LineStyle;
            ShowLineShadow = ViewInfo.ShowLineShadow;
            AllowGlyphSkinning = ViewInfo.AllowGlyphSkinning;
            StringInfo = ViewInfo.StringInfo;
        }
        public bool DrawImageEnabled {
            get;
            set;
        }
        public StringInfo StringInfo {
            get { return stringInfoCore; }
            set { stringInfoCore = value; }
        }
        public bool AllowHtmlString {
            get { return allowHtmlStringCore; }
            set { allowHtmlStringCore = value; }
        }
        public bool AllowGlyphSkinning { get; set; }
        BorderStyles borderStyle;
        public BorderStyles BorderStyle { get { return borderStyle; } set { borderStyle = value; } }
        Color lineColor;
        public Color LineColor { get { return lineColor; } set { lineColor = value; } }
        bool enabled;
        public bool Enabled { get { return enabled; } set { enabled = value; } }
        LabelControlObjectPainter labelPainter;
        public LabelControlObjectPainter LabelPainter { get { return labelPainter; } set { labelPainter = value; } }
        Point[] line1;
        public Point[] Line1 { get { return line1; } set { line1 = value; } }
        Point[] line2;
        public Point[] Line2 { get { return line2; } set { line2 = value; } }
        LineLocation lineLocation;
        public LineLocation LineLocation { get { return lineLocation; } set { lineLocation = value; } }
        LabelControlAppearanceObject appearance;
        public LabelControlAppearanceObject Appearance { get { return appearance; } set { appearance = value; } }
        TextOptions defaultTextOptions;
        public TextOptions DefaultTextOptions { get { return defaultTextOptions; } set { defaultTextOptions = value; } }
        Rectangle textRect;
        public Rectangle TextRect { get { return textRect; } set { textRect = value; } }
        HotkeyPrefix hotkeyPrefixState;
        public HotkeyPrefix HotkeyPrefixState { get { return hotkeyPrefixState; } set { hotkeyPrefixState = value; } }
        string displayText;
        public string DisplayText { get { return displayText; } set { displayText = value; } }
        AppearanceObject paintAppearance;
        public AppearanceObject PaintAppearance { get { return paintAppearance; } set { paintAppearance = value; } }
        Rectangle imageBounds;
        public Rectangle ImageBounds { get { return imageBounds; } set { imageBounds = value; } }
        bool lineVisible;
        public bool LineVisible { get { return lineVisible; } set { lineVisible = value; } }
        LabelLineOrientation lineOrientation;
        public LabelLineOrientation LineOrientation { get { return lineOrientation; } set { lineOrientation = value; } }
        System.Drawing.Drawing2D.DashStyle lineStyle;
        public System.Drawing.Drawing2D.DashStyle LineStyle { get { return lineStyle; } set { lineStyle = value; } }
        public bool ShowLineShadow { get { return showLineShadow; } set { showLineShadow = value; } }
        /// <summary>
        /// Glyph skinning applies only while the label is enabled as well as allowing it.
        /// </summary>
        public bool GetAllowGlyphSkinning() {
            return Enabled && AllowGlyphSkinning;
        }
    }
}
