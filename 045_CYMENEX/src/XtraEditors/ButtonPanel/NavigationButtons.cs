/*
 * Defines the buttons of a button panel: four navigation buttons that never show a caption and
 * differ only in the fixed image index they report, from 0 for first to 3 for last, and tab
 * buttons that are check buttons sharing one group index. Tab buttons also carry a margin and a
 * colour, and designer serialization skips them while they equal their defaults. The new-tab
 * button is a push button outside that group with an empty caption, and it reads its glyphs from
 * the active skin the first time they are requested.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.XtraEditors.ButtonPanel
{
    public class BaseNavigationButton : BaseButton, IDefaultButton
    {
        public BaseNavigationButton()
        {
            Visible = true;
        }

        [Browsable(false)]
        public override bool UseCaption { get { return false; } }

    }
    public class FirstNavigationButton : BaseNavigationButton
    {
        public override int ImageIndex
        {
            get
            {
                return 0;
            }
        }
        public FirstNavigationButton() : base()
        {
        }
    }

    public class PrevNavigationButton : BaseNavigationButton
    {
        public override int ImageIndex
        {
            get
            {
                return 1;
            }
        }
        public PrevNavigationButton()
            : base()
        {
        }
    }

    public class NextNavigationButton : BaseNavigationButton
    {
        public override int ImageIndex
        {
            get
            {
                return 2;
            }
        }

        public NextNavigationButton()
            : base()
        {
        }
    }

    public class LastNavigationButton : BaseNavigationButton
    {

        public override int ImageIndex
        {
            get
            {
                return 3;
            }
        }

        public LastNavigationButton()
            : base()
        {
        }
    }

    public class TabNavigationButton : BaseButton, ITabNavigationButton
    {
        /// <summary>
        /// Static and mutable, and GroupIndex reads it on every access, so changing it moves every
        /// tab button at once, including existing ones.
        /// </summary>
        public static int MainButtonGroupIndex = 1;

        /// <summary>
        /// The name constructor and ResetMargins both use this as the default, and
        /// ShouldSerializeMargins compares against it, so reassigning it changes what counts as
        /// default.
        /// </summary>
        public static Padding DefaultMargins = new Padding(0, 0, -1, 0);

        Padding margins;

        public TabNavigationButton() : base()
        {
        }

        /// <summary>
        /// Only this constructor sets margins, so the parameterless one leaves them at all zeros,
        /// which differs from DefaultMargins and so gets serialized.
        /// </summary>
        public TabNavigationButton(string name)
            : this()
        {
            Color = Color.Empty;
            Caption = name;
            margins = DefaultMargins;
        }
        [Browsable(false)]
        public override CYMENEX.XtraBars.Docking2010.ButtonStyle Style { get { return CYMENEX.XtraBars.Docking2010.ButtonStyle.CheckButton; } }
        [Browsable(false)]
        public override int GroupIndex { get { return MainButtonGroupIndex; } }

        [Description("")]
        [Category("Appearance")]
        public Padding Margins
        {
            get { return margins; }
            set { SetValue(ref margins, value, "Margins"); }
        }
        /// <summary>
        /// The designer finds the ShouldSerialize and Reset methods by name through reflection, so
        /// they can stay private.
        /// </summary>
        bool ShouldSerializeMargins() { return margins != DefaultMargins; }
        void ResetMargins() { Margins = DefaultMargins; }

        [Description("")]
        [Category("Appearance")]
        public Color Color { get; set; }

        bool ShouldSerializeColor() { return Color != Color.Empty; }
        void ResetColor() { Color = Color.Empty; }
    }

    public class NewTabButton : TabNavigationButton
    {
        [Browsable(false)]
        public override bool UseCaption { get { return true; } }

        public override CYMENEX.XtraBars.Docking2010.ButtonStyle Style { get { return CYMENEX.XtraBars.Docking2010.ButtonStyle.PushButton; } }

        /// <summary>
        /// Minus one keeps this push button out of MainButtonGroupIndex, the group index the tab
        /// buttons report.
        /// </summary>
        public override int GroupIndex { get { return -1; } }

        [Browsable(false)]
        public override string Caption
        {
            get
            {
                return string.Empty;
            }
        }

        object glyphsCore;

        public override object Glyphs
        {
            get
            {
                // Only a non-null result is cached. If the navigator has no handle yet, is not
                // skinned, or the skin element has no image, null is returned and the lookup runs
                // again on the next read. A cached value stays in use until the setter replaces
                // it.
                if (glyphsCore == null)
                {
                    // The cast expects the owner's owner to be a TabNavigator and throws
                    // otherwise.
                    TabNavigator nav = (TabNavigator)GetOwner().Owner;
                    if (nav.IsHandleCreated)
                    {
                        CYMENEX.LookAndFeel.UserLookAndFeel lookFandFeel = nav.LookAndFeel;
                        if (lookFandFeel.ActiveStyle == CYMENEX.LookAndFeel.ActiveLookAndFeelStyle.Skin)
                        {
                            CYMENEX.Skins.SkinElement el = CYMENEX.Skins.SpreadsheetSkins.GetSkin(lookFandFeel)[CYMENEX.Skins.SpreadsheetSkins.SkinAddNewWorksheetButton];
                            // The forced DPI change lasts only for the using block, while the
                            // images are taken at the horizontal scale factor.
                            using (CYMENEX.Skins.SafeForcedSkinElementDpiChange.Create(el, nav.ScaleDPI.ScaleFactorHorz, false))
                            {
                                CYMENEX.Skins.SkinImage image = el.Image;
                                if (image != null)
                                {
                                    glyphsCore = image.GetImages();
                                }
                            }
                        }
                    }
                }

                return glyphsCore;
            }

            set
            {
                glyphsCore = value;
            }
        }
    }
}
