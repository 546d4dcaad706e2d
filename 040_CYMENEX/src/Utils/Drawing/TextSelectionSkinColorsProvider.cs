/*
 * Supplies text selection colors from the current skin's selection element, which is read once and
 * cached until Reset. Both colors are Color.Empty when the skin has no such element.
 */
namespace CYMENEX.Utils.Drawing
{
    using System.Drawing;
    using CYMENEX.Skins;
    using CYMENEX.LookAndFeel;
    public class TextSelectionSkinColorsProvider
    {
        private UserLookAndFeel lookAndFeel;
        private SkinElement selectionElement;
        public TextSelectionSkinColorsProvider(UserLookAndFeel lookAndFeel)
        {
            this.lookAndFeel = lookAndFeel;
        }
        public Color ForeColor
        {
            get
            {
                SkinElement element = GetSelectionSkinElement();
                if (element == null) return Color.Empty;
                Color result = element.Color.GetForeColor();
                if (result == Color.Empty)
                    result = LookAndFeelHelper.GetSystemColor(lookAndFeel, SystemColors.WindowText);
                return result;
            }
        }
        public Color BackColor
        {
            get
            {
                SkinElement element = GetSelectionSkinElement();
                if (element == null) return Color.Empty;

                // A positive opacity replaces the back color's own alpha, so opacity 128 gives
                // alpha 255 * 128 / 255 = 128. Otherwise the factor stays 1 and the skin's alpha
                // is kept.
                int opacity = element.Properties.GetInteger(CommonSkins.SkinSelectionOpacity, -1);
                Color backColor = element.Color.GetBackColor();
                float opacityFactor = 1;
                if(opacity > 0)
                {
                    opacityFactor *= ((float)opacity) / 255f;
                    backColor = Color.FromArgb(255, backColor);
                }

                return Color.FromArgb((int)(backColor.A * opacityFactor),backColor);
            }
        }
        public void Reset()
        {
            // The next color request looks the element up again, which picks up a changed skin.
            selectionElement = null;
        }
        SkinElement GetSelectionSkinElement()
        {
            if (selectionElement == null)
                selectionElement = CommonSkins.GetSkin(lookAndFeel)[CommonSkins.SkinSelection];

            return selectionElement;
        }
    }
}
