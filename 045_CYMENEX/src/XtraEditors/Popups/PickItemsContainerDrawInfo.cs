/*
 * Provides skin-based colors and fonts for the pick-item panels of a touch-style calendar, and
 * paints that calendar. PickItemsContainerDrawInfo builds AppearanceDefault objects for normal,
 * inactive and selected items, each in a 14-point main font or an 8-point description font. Their
 * colors are read from the skin of the given ISkinProvider. TouchCalendarPainter makes one draw
 * info from the owning control's active look-and-feel on its first draw, fills the background, and
 * passes the draw info to the pick container with drawing clipped to the content bounds.
 * CalendarPickItemsContainer creates its panels as CalendarPickItemsPanel.
 */
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Drawing;
namespace CYMENEX.XtraEditors.Popups {
    /// <summary>
    /// The set of appearances a pick-item container draws with: for items and for their
    /// descriptions, in normal, inactive and selected form, plus two background colors.
    /// </summary>
    public interface IPickItemsContainerDrawInfo {
        AppearanceDefault CreateDefaultAppearance();
        AppearanceDefault CreateDefaultAppearanceInactive();
        AppearanceDefault CreateSelectedItemAppearance();
        AppearanceDefault CreateDescriptionAppearanceInactive();
        AppearanceDefault CreateDescriptionAppearance();
        AppearanceDefault CreateSelectedDescriptionAppearance();
        Color ContainerBackColor { get; }
        Color PanelBackColor { get; }
    }
    public class PickItemsContainerDrawInfo : IPickItemsContainerDrawInfo {
        readonly CYMENEX.Skins.ISkinProvider provider;
        /// <summary>
        /// Both fonts are built on first use and then kept for the life of this instance, so every
        /// appearance shares the same two Font objects.
        /// </summary>
        System.Drawing.Font font;
        System.Drawing.Font smallFont;
        public PickItemsContainerDrawInfo(CYMENEX.Skins.ISkinProvider provider) {
            this.provider = provider;
        }
        System.Drawing.Font Font {
            get {
                if(font == null)
                    font = CreateFont(14);
                return font;
            }
        }
        System.Drawing.Font SmallFont {
            get {
                if(smallFont == null)
                    smallFont = CreateFont(8);
                return smallFont;
            }
        }
        System.Drawing.Font CreateFont(float size) {
            // Only the size changes; family and style come from the system default font.
            System.Drawing.Font baseFont = SystemFonts.DefaultFont;
            return new System.Drawing.Font(baseFont.FontFamily, size, baseFont.Style);
        }
        public System.Drawing.Color ContainerBackColor {
            // ContainerBackColor and PanelBackColor both return the skin's version of the system
            // Window color.
            get { return CommonSkins.GetSkin(Provider).GetSystemColor(System.Drawing.SystemColors.Window); }
        }
        public System.Drawing.Color PanelBackColor {
            get { return CommonSkins.GetSkin(Provider).GetSystemColor(System.Drawing.SystemColors.Window); }
        }
        /// <summary>
        /// Every Create method returns a new object with an empty back color, centered on both
        /// axes; only the fore color and the font differ between them.
        /// </summary>
        public AppearanceDefault CreateDefaultAppearance() {
            return new AppearanceDefault(CalendarTodayCellColor, Color.Empty, HorzAlignment.Center, VertAlignment.Center, Font);
        }
        public AppearanceDefault CreateDescriptionAppearanceInactive() {
            return new AppearanceDefault(CalendarInactiveCellColor, Color.Empty, HorzAlignment.Center, VertAlignment.Center, SmallFont);
        }
        public AppearanceDefault CreateDefaultAppearanceInactive() {
            return new AppearanceDefault(CalendarInactiveCellColor, Color.Empty, HorzAlignment.Center, VertAlignment.Center, Font);
        }
        public AppearanceDefault CreateDescriptionAppearance() {
            return new AppearanceDefault(CalendarTodayCellColor, Color.Empty, HorzAlignment.Center, VertAlignment.Center, SmallFont);
        }
        public AppearanceDefault CreateSelectedItemAppearance() {
            return new AppearanceDefault(CalendarSelectedCellColor, Color.Empty, HorzAlignment.Center, VertAlignment.Center, Font);
        }
        public AppearanceDefault CreateSelectedDescriptionAppearance() {
            return new AppearanceDefault(CalendarSelectedCellColor, Color.Empty, HorzAlignment.Center, VertAlignment.Center, SmallFont);
        }
        CYMENEX.Skins.ISkinProvider Provider { get { return provider; } }
        /// <summary>
        /// Prefers the touch-calendar active-cell color; Empty is passed as the default so that a
        /// color missing from the skin can be detected, and the today-cell color is used in its
        /// place.
        /// </summary>
        public System.Drawing.Color CalendarTodayCellColor {
            get {
                SkinColors colors = EditorsSkins.GetSkin(Provider).Colors;
                System.Drawing.Color result = colors.GetColor(EditorsSkins.SkinTouchCalendarActiveCellColor, System.Drawing.Color.Empty);
                if(result != System.Drawing.Color.Empty)
                    return result;
                return colors.GetColor(EditorsSkins.SkinCalendarTodayCellColor);
            }
        }
        public System.Drawing.Color CalendarInactiveCellColor {
            get { return EditorsSkins.GetSkin(Provider).Colors.GetColor(EditorsSkins.SkinCalendarInactiveCellColor); }
        }
        public System.Drawing.Color CalendarSelectedCellColor {
            get {
                SkinColors colors = EditorsSkins.GetSkin(Provider).Colors;
                // Same fallback as above: the touch selected-cell color if the skin defines it,
                // else the ordinary selected-cell color.
                System.Drawing.Color result = colors.GetColor(EditorsSkins.SkinTouchCalendarSelectedCellColor, System.Drawing.Color.Empty);
                if(result != System.Drawing.Color.Empty)
                    return result;
                return colors.GetColor(EditorsSkins.SkinCalendarSelectedCellColor);
            }
        }
    }
    public class TouchCalendarPainter : BaseControlPainter {
        PickItemsContainerDrawInfo drawInfo;
        public TouchCalendarPainter() {
            // Starts true, so the first draw pushes appearances into the container.
            ShouldUpdateAppearance = true;
        }
        PickItemsContainerDrawInfo DrawInfo { get { return drawInfo; } }
        public bool ShouldUpdateAppearance { get; set; }
        /// <summary>
        /// Empty override, so no border is drawn.
        /// </summary>
        protected override void DrawBorder(ControlGraphicsInfoArgs info) {
        }
        protected override void DrawContent(ControlGraphicsInfoArgs info) {
            TouchCalendarViewInfo viewInfo = (TouchCalendarViewInfo)info.ViewInfo;
            ITouchCalendarControl control = (ITouchCalendarControl)viewInfo.PickContainer.Owner;
            if(drawInfo == null)
                drawInfo = new PickItemsContainerDrawInfo(control.LookAndFeel.ActiveLookAndFeel);
            // The whole area is filled before the clip is set, so the space outside the content
            // bounds also gets the background color.
            info.Cache.Clear(drawInfo.ContainerBackColor);
            // The clip keeps items inside the content bounds; finally restores the previous clip
            // even if Draw throws.
            CYMENEX.Utils.Drawing.GraphicsClipState saveClip = info.Cache.ClipInfo.SaveAndSetClip(viewInfo.PickContainerContentBounds);
            try {
                viewInfo.PickContainer.Draw(info.Cache, DrawInfo, ShouldUpdateAppearance);
                // Cleared only after a draw that succeeds; if Draw throws, the flag stays true and
                // the next paint updates appearances again.
                ShouldUpdateAppearance = false;
            } finally { info.Cache.ClipInfo.RestoreClipRelease(saveClip); }
        }
    }
    /// <summary>
    /// A pick item that also carries an appearance for its description text.
    /// </summary>
    public class CalendarPickItemInfo : PickItemInfo {
        public CalendarPickItemInfo(PickItemsPanel panel) : base(panel) { }
        public AppearanceObject PaintDescriptionAppearance { get; set; }
    }
    public class CalendarPickItemsContainer : PickItemsContainer {
        protected override PickItemsPanel CreatePanel(IItemsProvider itemsProvider, int index) {
            return new CalendarPickItemsPanel(this, itemsProvider, index);
        }
    }
}
