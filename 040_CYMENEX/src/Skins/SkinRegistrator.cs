/*
 * Registers a fixed list of built-in skins with the shared SkinManager.Default and exposes the
 * default and design-time skin names. Register creates one SkinBlobXmlCreator per SkinStyle, all
 * with the same resource prefix. It passes twenty of them to RegisterEmbeddedSkin and the last
 * four to RegisterEmbeddedSkinLight. The calls run in the listed order.
 */
using CYMENEX.LookAndFeel;
using CYMENEX.Skins.Info;
using CYMENEX.Utils.Design;


namespace CYMENEX.Skins {
    /// <summary>
    /// Holds only static members and constants, so it is used through the type name rather than
    /// through an instance.
    /// </summary>
    public class SkinRegistrator {
        /// <summary>
        /// Gets the default skin name.
        /// </summary>
        public const string DefaultSkinName = "Basic";
        /// <summary>
        /// Has the same value as DefaultSkinName but is a separate constant, so changing one leaves
        /// the other unchanged.
        /// </summary>
        public const string DefaultDemoSkin = "Basic";
        /// <summary>
        /// Gets the design time skin name.
        /// </summary>
        public static string DesignTimeSkinName { get { return WindowsFormsDesignTimeSettings.DesignTimeSkinName; } }

        /// <summary>
        /// Builds a new creator on every call and has no guard of its own. Calling it again passes
        /// every style to SkinManager.Default a second time, and what that does depends on
        /// SkinManager.
        /// </summary>
        public static void Register() {
            // Every skin shares the "CYMENEX.Utils.SkinData." resource prefix, and only the
            // SkinStyle varies. Renaming that namespace or moving the resources means updating the
            // prefix on every line.
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.CYMENEX, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.CYMENEXDark, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.VisualStudio2010, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.SevenClassic, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.Office2010Blue, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.Office2010Black, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.Office2010Silver, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.Office2013, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.Office2013DarkGray, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.Office2013LightGray, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.VisualStudio2013Blue, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.VisualStudio2013Light, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.VisualStudio2013Dark, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.Office2016Colorful, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.Office2016Dark, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.Office2016Black, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.Bezier, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.WXI, "CYMENEX.Utils.SkinData."));
            // Registers the Basic style with the full RegisterEmbeddedSkin call, like the nineteen
            // styles before it.
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.Basic, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkin(new SkinBlobXmlCreator(SkinStyle.Office2019Colorful, "CYMENEX.Utils.SkinData."));
      
            // From here on, the creators are built exactly as above, with the same prefix. Only
            // the SkinManager method that receives them differs, so moving a style between the two
            // groups means changing only which method is called.
            SkinManager.Default.RegisterEmbeddedSkinLight(new SkinBlobXmlCreator(SkinStyle.Office2019Black, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkinLight(new SkinBlobXmlCreator(SkinStyle.Office2019White, "CYMENEX.Utils.SkinData."));
            SkinManager.Default.RegisterEmbeddedSkinLight(new SkinBlobXmlCreator(SkinStyle.Office2019DarkGray, "CYMENEX.Utils.SkinData."));
            // HighContrast is the last of the four styles registered through
            // RegisterEmbeddedSkinLight.
            SkinManager.Default.RegisterEmbeddedSkinLight(new SkinBlobXmlCreator(SkinStyle.HighContrast, "CYMENEX.Utils.SkinData."));


        }
    }
}
