/*
 * Supplies toggle painters for each look-and-feel style: colour-overriding subclasses of
 * ToggleObjectPainter and a helper that picks one. TogglePainterHelper keeps a per-thread array
 * indexed by the style's integer value, filled lazily on first use, and returns the shared
 * instance for non-skin styles. The Skin style always gets a new SkinToggleObjectPainter bound to
 * a look-and-feel, so skin painters are never shared.
 */
using System;
using CYMENEX.Base;
using System.Drawing;
using CYMENEX.LookAndFeel;
using CYMENEX.Common;

namespace CYMENEX.Utils.Drawing {
    public class FlatToggleObjectPainter : ToggleObjectPainter {
    }

    public class Office2003ToggleObjectPainter : ToggleObjectPainter {
        /// <summary>
        /// isOn is ignored: a disabled toggle gets light grey and any other one gets one fixed
        /// grey.
        /// </summary>
        protected override Color GetColorBackGround(bool isOn, bool disable) {
            if(disable) return Color.FromArgb(238, 238, 238);
            return Color.FromArgb(174, 179, 185);
        }

        /// <summary>
        /// The switch compares whole values, so a combined flag value such as Hot together with
        /// Pressed falls to the default colour.
        /// </summary>
        protected override Color GetColorForeGround(ObjectState state) {
            switch (state) {
                case ObjectState.Hot :
                    return Color.FromArgb(4, 34, 113);
                case ObjectState.Pressed :
                    return Color.FromArgb(54, 89, 152);
                case ObjectState.Disabled :
                    return Color.FromArgb(187, 187, 187);
                default :
                    return Color.FromArgb(73, 94, 150);
            }
        }

        protected override Color GetColorBorderGround(bool disable) {
            if(!disable) return Color.FromArgb(142, 143, 143);
            return Color.FromArgb(177, 177, 177);
        }
    }

    /// <summary>
    /// Inherits all three Office2003 colours unchanged.
    /// </summary>
    public class WindowsXPToggleObjectPainter : Office2003ToggleObjectPainter {}


    public class TogglePainterHelper {
        /// <summary>
        /// Each thread builds and keeps its own array, so painters are never shared between
        /// threads.
        /// </summary>
        [ThreadStatic]
        static ToggleObjectPainter[] painters;
        static ToggleObjectPainter[] Painters {
            get {
                if(painters == null) CreatePainters();
                return painters;
            }
        }
        static void CreatePainters() {
            // Sized by the number of style values and indexed by (int)style, so any style not
            // assigned below stays null and GetPainter returns null for it.
            painters = new ToggleObjectPainter[Enum.GetValues(typeof(ActiveLookAndFeelStyle)).Length];
            painters[(int)ActiveLookAndFeelStyle.WindowsXP] = new WindowsXPToggleObjectPainter();
            painters[(int)ActiveLookAndFeelStyle.Office2003] = new Office2003ToggleObjectPainter();
            painters[(int)ActiveLookAndFeelStyle.UltraFlat] = new ToggleObjectPainter();
            painters[(int)ActiveLookAndFeelStyle.Flat] = new FlatToggleObjectPainter();
            painters[(int)ActiveLookAndFeelStyle.Office2010] = new FlatToggleObjectPainter();
            // GetPainter never reads this slot, because both overloads handle Skin before
            // indexing.
            painters[(int)ActiveLookAndFeelStyle.Skin] = new SkinToggleObjectPainter(null);
        }

        public static ToggleObjectPainter GetPainter(ActiveLookAndFeelStyle style) {
            if (style == ActiveLookAndFeelStyle.Skin) return new SkinToggleObjectPainter(UserLookAndFeel.Default);
            return Painters[(int)style];
        }
        public static ToggleObjectPainter GetPainter(UserLookAndFeel lookAndFeel) {
            var activeLookAndFeel = lookAndFeel.ActiveStyle;
            // A null lookAndFeel throws here when ActiveStyle is read.
            if (activeLookAndFeel == ActiveLookAndFeelStyle.Skin) return new SkinToggleObjectPainter(lookAndFeel.ActiveLookAndFeel);
            return Painters[(int)activeLookAndFeel];
        }
    }
}
