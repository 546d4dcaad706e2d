/*
 * Declares one palette-owner class per skin style. Each owner is itself a palette of its style in
 * the General category, and it exposes a fixed group of named palettes as readonly instance
 * fields. Construction always follows the same order: the field initializers create the named
 * palettes, then the base constructor runs with the owner's own name, then the constructor body
 * passes the runtime type to the base class's InitializePaletteSet and stores the returned
 * dictionary in PaletteSet. Every class repeats this pattern and differs only in its style value
 * and its list of palettes.
 */
using System.Collections.Generic;

namespace CYMENEX.LookAndFeel
{
    /// <summary>
    /// Owner for the Office2019Colorful style: it is a SkinSvgPalette named by its constructor
    /// argument, and through IOwnerSkinSvgPalette it also holds PaletteSet.
    /// </summary>
    public class Office2019Colorful : SkinSvgPalette, IOwnerSkinSvgPalette
    {
        /// <summary>
        /// Seven palettes, all in the General category and all tagged with this class's style. The
        /// first takes its name from Skins.Skin.DefaultSkinPaletteName, and the rest use literal
        /// display names that can differ from the field names, such as "Fire Brick" for FireBrick.
        /// </summary>
        public readonly SkinSvgPalette
            Default = new SkinSvgPalette(Skins.Skin.DefaultSkinPaletteName, SkinStyle.Office2019Colorful, SkinSvgPaletteCategory.General),
            Forest = new SkinSvgPalette("Forest", SkinStyle.Office2019Colorful, SkinSvgPaletteCategory.General),
            Plum = new SkinSvgPalette("Plum", SkinStyle.Office2019Colorful, SkinSvgPaletteCategory.General),
            Amber = new SkinSvgPalette("Amber", SkinStyle.Office2019Colorful, SkinSvgPaletteCategory.General),
            Pine = new SkinSvgPalette("Pine", SkinStyle.Office2019Colorful, SkinSvgPaletteCategory.General),
            Yale = new SkinSvgPalette("Yale", SkinStyle.Office2019Colorful, SkinSvgPaletteCategory.General),
            FireBrick = new SkinSvgPalette("Fire Brick", SkinStyle.Office2019Colorful, SkinSvgPaletteCategory.General);

        /// <summary>
        /// The constructor is internal, so only code in this assembly can create owners. C# runs
        /// the field initializers above before this base call, so all seven palettes exist before
        /// the body runs.
        /// </summary>
        internal Office2019Colorful(string name) : base(name, SkinStyle.Office2019Colorful, SkinSvgPaletteCategory.General)
        {
            // GetType() yields the runtime type, which is not necessarily Office2019Colorful, so a
            // derived type would be passed here instead. The dictionary is built once per
            // instance, and the property has no setter, so it cannot be replaced later.
            PaletteSet = InitializePaletteSet(GetType());
        }

        /// <summary>
        /// This get-only auto-property is assigned only in the constructor. Each owner instance has
        /// its own dictionary and its own palette objects, because the palettes are instance
        /// fields, not static ones.
        /// </summary>
        public Dictionary<string, SkinSvgPalette> PaletteSet { get; }
    }

    /// <summary>
    /// Owner for the Basic style, with six palettes. It has no Forest/Plum group and instead offers
    /// light and dark variants.
    /// </summary>
    public class Basic : SkinSvgPalette, IOwnerSkinSvgPalette
    {
        public readonly SkinSvgPalette
            Default = new SkinSvgPalette(Skins.Skin.DefaultSkinPaletteName, SkinStyle.Basic, SkinSvgPaletteCategory.General),
            PineLight = new SkinSvgPalette("Pine Light", SkinStyle.Basic, SkinSvgPaletteCategory.General),
            VioletLight = new SkinSvgPalette("Violet Light", SkinStyle.Basic, SkinSvgPaletteCategory.General),
            BlueDark = new SkinSvgPalette("Blue Dark", SkinStyle.Basic, SkinSvgPaletteCategory.General),
            PineDark = new SkinSvgPalette("Pine Dark", SkinStyle.Basic, SkinSvgPaletteCategory.General),
            VioletDark = new SkinSvgPalette("Violet Dark", SkinStyle.Basic, SkinSvgPaletteCategory.General);

        /// <summary>
        /// Same order as the other owners: palettes first, then base(name, SkinStyle.Basic,
        /// General), then PaletteSet.
        /// </summary>
        internal Basic(string name) : base(name, SkinStyle.Basic, SkinSvgPaletteCategory.General)
        {
            PaletteSet = InitializePaletteSet(GetType());
        }

        public Dictionary<string, SkinSvgPalette> PaletteSet { get; }
    }

    /// <summary>
    /// Uses the same seven palette names as Office2019Colorful, but each is created with
    /// SkinStyle.Office2019Black, so these are distinct objects from the Colorful ones.
    /// </summary>
    public class Office2019Black : SkinSvgPalette, IOwnerSkinSvgPalette
    {
        public readonly SkinSvgPalette
            Default = new SkinSvgPalette(Skins.Skin.DefaultSkinPaletteName, SkinStyle.Office2019Black, SkinSvgPaletteCategory.General),
            Forest = new SkinSvgPalette("Forest", SkinStyle.Office2019Black, SkinSvgPaletteCategory.General),
            Plum = new SkinSvgPalette("Plum", SkinStyle.Office2019Black, SkinSvgPaletteCategory.General),
            Amber = new SkinSvgPalette("Amber", SkinStyle.Office2019Black, SkinSvgPaletteCategory.General),
            Pine = new SkinSvgPalette("Pine", SkinStyle.Office2019Black, SkinSvgPaletteCategory.General),
            Yale = new SkinSvgPalette("Yale", SkinStyle.Office2019Black, SkinSvgPaletteCategory.General),
            FireBrick = new SkinSvgPalette("Fire Brick", SkinStyle.Office2019Black, SkinSvgPaletteCategory.General);

        internal Office2019Black(string name) : base(name, SkinStyle.Office2019Black, SkinSvgPaletteCategory.General)
        {
            PaletteSet = InitializePaletteSet(GetType());
        }

        public Dictionary<string, SkinSvgPalette> PaletteSet { get; }
    }

    /// <summary>
    /// Follows the Office2019Black pattern with SkinStyle.Office2019White.
    /// </summary>
    public class Office2019White : SkinSvgPalette, IOwnerSkinSvgPalette
    {
        public readonly SkinSvgPalette
            Default = new SkinSvgPalette(Skins.Skin.DefaultSkinPaletteName, SkinStyle.Office2019White, SkinSvgPaletteCategory.General),
            Forest = new SkinSvgPalette("Forest", SkinStyle.Office2019White, SkinSvgPaletteCategory.General),
            Plum = new SkinSvgPalette("Plum", SkinStyle.Office2019White, SkinSvgPaletteCategory.General),
            Amber = new SkinSvgPalette("Amber", SkinStyle.Office2019White, SkinSvgPaletteCategory.General),
            Pine = new SkinSvgPalette("Pine", SkinStyle.Office2019White, SkinSvgPaletteCategory.General),
            Yale = new SkinSvgPalette("Yale", SkinStyle.Office2019White, SkinSvgPaletteCategory.General),
            FireBrick = new SkinSvgPalette("Fire Brick", SkinStyle.Office2019White, SkinSvgPaletteCategory.General);

        internal Office2019White(string name) : base(name, SkinStyle.Office2019White, SkinSvgPaletteCategory.General)
        {
            PaletteSet = InitializePaletteSet(GetType());
        }

        public Dictionary<string, SkinSvgPalette> PaletteSet { get; }
    }

    /// <summary>
    /// Repeats the same seven names with the Office2019DarkGray style value.
    /// </summary>
    public class Office2019DarkGray : SkinSvgPalette, IOwnerSkinSvgPalette
    {
        public readonly SkinSvgPalette
            Default = new SkinSvgPalette(Skins.Skin.DefaultSkinPaletteName, SkinStyle.Office2019DarkGray, SkinSvgPaletteCategory.General),
            Forest = new SkinSvgPalette("Forest", SkinStyle.Office2019DarkGray, SkinSvgPaletteCategory.General),
            Plum = new SkinSvgPalette("Plum", SkinStyle.Office2019DarkGray, SkinSvgPaletteCategory.General),
            Amber = new SkinSvgPalette("Amber", SkinStyle.Office2019DarkGray, SkinSvgPaletteCategory.General),
            Pine = new SkinSvgPalette("Pine", SkinStyle.Office2019DarkGray, SkinSvgPaletteCategory.General),
            Yale = new SkinSvgPalette("Yale", SkinStyle.Office2019DarkGray, SkinSvgPaletteCategory.General),
            FireBrick = new SkinSvgPalette("Fire Brick", SkinStyle.Office2019DarkGray, SkinSvgPaletteCategory.General);

        internal Office2019DarkGray(string name) : base(name, SkinStyle.Office2019DarkGray, SkinSvgPaletteCategory.General)
        {
            PaletteSet = InitializePaletteSet(GetType());
        }

        public Dictionary<string, SkinSvgPalette> PaletteSet { get; }
    }

    /// <summary>
    /// Four palettes: the default plus three whose display names, such as "High Contrast #1",
    /// contain spaces and a '#' that the field names lack.
    /// </summary>
    public class HighContrast : SkinSvgPalette, IOwnerSkinSvgPalette
    {
        public readonly SkinSvgPalette
            Default = new SkinSvgPalette(Skins.Skin.DefaultSkinPaletteName, SkinStyle.HighContrast, SkinSvgPaletteCategory.General),
            HighContrast1 = new SkinSvgPalette("High Contrast #1", SkinStyle.HighContrast, SkinSvgPaletteCategory.General),
            HighContrast2 = new SkinSvgPalette("High Contrast #2", SkinStyle.HighContrast, SkinSvgPaletteCategory.General),
            HighContrastWhite = new SkinSvgPalette("High Contrast White", SkinStyle.HighContrast, SkinSvgPaletteCategory.General);

        internal HighContrast(string name) : base(name, SkinStyle.HighContrast, SkinSvgPaletteCategory.General)
        {
            PaletteSet = InitializePaletteSet(GetType());
        }

        public Dictionary<string, SkinSvgPalette> PaletteSet { get; }
    }

    public class WXI : SkinSvgPalette, IOwnerSkinSvgPalette
    {
        /// <summary>
        /// Nine palettes: the default and four General ones, then four whose category is
        /// SkinSvgPaletteCategory.Office. The owner itself stays General, so categories vary within
        /// a single owner.
        /// </summary>
        public readonly SkinSvgPalette
            Default = new SkinSvgPalette(Skins.Skin.DefaultSkinPaletteName, SkinStyle.WXI, SkinSvgPaletteCategory.General),
            Darkness = new SkinSvgPalette("Darkness", SkinStyle.WXI, SkinSvgPaletteCategory.General),
            Clearness = new SkinSvgPalette("Clearness", SkinStyle.WXI, SkinSvgPaletteCategory.General),
            Sharpness = new SkinSvgPalette("Sharpness", SkinStyle.WXI, SkinSvgPaletteCategory.General),
            Calmness = new SkinSvgPalette("Calmness", SkinStyle.WXI, SkinSvgPaletteCategory.General),
            OfficeDarkGray = new SkinSvgPalette("Office Dark Gray", SkinStyle.WXI, SkinSvgPaletteCategory.Office),
            OfficeBlack = new SkinSvgPalette("Office Black", SkinStyle.WXI, SkinSvgPaletteCategory.Office),
            OfficeColorful = new SkinSvgPalette("Office Colorful", SkinStyle.WXI, SkinSvgPaletteCategory.Office),
            OfficeWhite = new SkinSvgPalette("Office White", SkinStyle.WXI, SkinSvgPaletteCategory.Office);

        internal WXI(string name) : base(name, SkinStyle.WXI, SkinSvgPaletteCategory.General)
        {
            // This runs after all nine field initializers have completed, including the
            // Office-category ones.
            PaletteSet = InitializePaletteSet(GetType());
        }

        public Dictionary<string, SkinSvgPalette> PaletteSet { get; }
    }

    /// <summary>
    /// Same nine names and categories as WXI, but every palette is created with
    /// SkinStyle.WXICompact, so each carries the compact style value rather than WXI.
    /// </summary>
    public class WXICompact : SkinSvgPalette, IOwnerSkinSvgPalette
    {
        public readonly SkinSvgPalette
            Default = new SkinSvgPalette(Skins.Skin.DefaultSkinPaletteName, SkinStyle.WXICompact, SkinSvgPaletteCategory.General),
            Darkness = new SkinSvgPalette("Darkness", SkinStyle.WXICompact, SkinSvgPaletteCategory.General),
            Clearness = new SkinSvgPalette("Clearness", SkinStyle.WXICompact, SkinSvgPaletteCategory.General),
            Sharpness = new SkinSvgPalette("Sharpness", SkinStyle.WXICompact, SkinSvgPaletteCategory.General),
            Calmness = new SkinSvgPalette("Calmness", SkinStyle.WXICompact, SkinSvgPaletteCategory.General),
            OfficeDarkGray = new SkinSvgPalette("Office Dark Gray", SkinStyle.WXICompact, SkinSvgPaletteCategory.Office),
            OfficeBlack = new SkinSvgPalette("Office Black", SkinStyle.WXICompact, SkinSvgPaletteCategory.Office),
            OfficeColorful = new SkinSvgPalette("Office Colorful", SkinStyle.WXICompact, SkinSvgPaletteCategory.Office),
            OfficeWhite = new SkinSvgPalette("Office White", SkinStyle.WXICompact, SkinSvgPaletteCategory.Office);

        internal WXICompact(string name) : base(name, SkinStyle.WXICompact, SkinSvgPaletteCategory.General)
        {
            PaletteSet = InitializePaletteSet(GetType());
        }

        public Dictionary<string, SkinSvgPalette> PaletteSet { get; }
    }
}
