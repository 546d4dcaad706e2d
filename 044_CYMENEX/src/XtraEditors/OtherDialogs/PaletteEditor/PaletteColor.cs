/*
 * Palette entry names are held here as string constants, so code refers to each palette colour by
 * a single spelling. The values are what gets compared, so each string must be kept exactly,
 * including spaces, capitals, parentheses and minus signs. Being const, each value is copied into
 * the code that uses it at compile time.
 */
namespace CYMENEX.XtraEditors.OtherDialogs.PaletteEditor
{
    internal static class PaletteColor
    {
        /// <summary>
        /// Base paint entries; each stored name splits the identifier into words with spaces.
        /// </summary>
        public const string Paint = "Paint";
        public const string PaintHigh = "Paint High";
        public const string PaintDark = "Paint Dark";
        public const string PaintShadow = "Paint Shadow";
        public const string PaintDeepShadow = "Paint Deep Shadow";

        /// <summary>
        /// BrushAddl is stored as "Brush (addl)", with parentheses, so this identifier does not
        /// predict its value.
        /// </summary>
        public const string Brush = "Brush";
        public const string BrushAddl = "Brush (addl)";
        public const string BrushHigh = "Brush High";
        public const string BrushLight = "Brush Light";
        public const string BrushMajor = "Brush Major";
        public const string BrushMinor = "Brush Minor";
        public const string BrushShadow = "Brush Shadow";

        /// <summary>
        /// In the accent and alternate accent entries, each value is the identifier split into
        /// words at its capitals.
        /// </summary>
        public const string AccentPaint = "Accent Paint";
        public const string AccentPaintLight = "Accent Paint Light";
        public const string AccentPaintDark = "Accent Paint Dark";
        public const string AccentPaintLighter = "Accent Paint Lighter";
        public const string AccentBrush = "Accent Brush";
        public const string AccentBrushLight = "Accent Brush Light";
        public const string AlternateAccentPaintLight = "Alternate Accent Paint Light";
        public const string AlternateAccentPaintLighter = "Alternate Accent Paint Lighter";

        public const string KeyPaint = "Key Paint";
        public const string KeyBrush = "Key Brush";
        public const string KeyBrushLight = "Key Brush Light";

        /// <summary>
        /// Plain colour names, each a single capitalised word.
        /// </summary>
        public const string Red = "Red";
        public const string Green = "Green";
        public const string Blue = "Blue";
        public const string Yellow = "Yellow";
        public const string Black = "Black";
        public const string Gray = "Gray";
        public const string White = "White";

        /// <summary>
        /// Light variants add " Light" to the plain name, for example "Red" becomes "Red Light".
        /// </summary>
        public const string RedLight = "Red Light";
        public const string GreenLight = "Green Light";
        public const string BlueLight = "Blue Light";
        public const string YellowLight = "Yellow Light";
        public const string BlackLight = "Black Light";
        public const string GrayLight = "Gray Light";
        public const string WhiteLight = "White Light";

        /// <summary>
        /// Alt entries follow another pattern, a lowercase alt prefix with no space as in "altRed",
        /// so they cannot be built from the plain names.
        /// </summary>
        public const string AltRed = "altRed";
        public const string AltGreen = "altGreen";
        public const string AltBlue = "altBlue";
        public const string AltYellow = "altYellow";
        public const string AltBlack = "altBlack";
        public const string AltGray = "altGray";
        public const string AltWhite = "altWhite";

        /// <summary>
        /// An underscore in an identifier stands for a minus sign, so Background_100 holds
        /// "Background -100"; the levels run 200, 100, 0, -100 and -200.
        /// </summary>
        public const string Background200 = "Background 200";
        public const string Background100 = "Background 100";
        public const string Background0 = "Background 0";
        public const string Background_100 = "Background -100";
        public const string Background_200 = "Background -200";

        /// <summary>
        /// Foreground levels are 100, 50 and 25 only.
        /// </summary>
        public const string Foreground100 = "Foreground 100";
        public const string Foreground50 = "Foreground 50";
        public const string Foreground25 = "Foreground 25";

        /// <summary>
        /// Edit background has no positive level: 0, -50, -100 and -200.
        /// </summary>
        public const string EditBackground0 = "Edit Background 0";
        public const string EditBackground_50 = "Edit Background -50";
        public const string EditBackground_100 = "Edit Background -100";
        public const string EditBackground_200 = "Edit Background -200";

        public const string EditForeground100 = "Edit Foreground 100";
        public const string EditForeground50 = "Edit Foreground 50";
        public const string EditForeground25 = "Edit Foreground 25";

        /// <summary>
        /// Line levels are 100, 50 and 25; gradient levels are 100 and 50.
        /// </summary>
        public const string Line100 = "Line 100";
        public const string Line50 = "Line 50";
        public const string Line25 = "Line 25";
        public const string LineGradient100 = "Line Gradient 100";
        public const string LineGradient50 = "Line Gradient 50";

        /// <summary>
        /// Primary background starts at 100 rather than 200; primary foreground has only 100 and
        /// 25.
        /// </summary>
        public const string PrimaryBackground100 = "Primary Background 100";
        public const string PrimaryBackground0 = "Primary Background 0";
        public const string PrimaryBackground_100 = "Primary Background -100";
        public const string PrimaryBackground_200 = "Primary Background -200";

        public const string PrimaryForeground100 = "Primary Foreground 100";
        public const string PrimaryForeground25 = "Primary Foreground 25";

        /// <summary>
        /// Secondary background has 0, -100 and -200; secondary foreground has 100 and 25.
        /// </summary>
        public const string SecondaryBackground0 = "Secondary Background 0";
        public const string SecondaryBackground_100 = "Secondary Background -100";
        public const string SecondaryBackground_200 = "Secondary Background -200";

        public const string SecondaryForeground100 = "Secondary Foreground 100";
        public const string SecondaryForeground25 = "Secondary Foreground 25";
    }
}
