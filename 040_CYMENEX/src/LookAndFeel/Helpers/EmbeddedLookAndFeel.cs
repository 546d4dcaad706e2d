/*
 * Defines an ownerless look-and-feel that never follows the default: UseDefaultLookAndFeel always
 * reads false and AllowParentEvents is false.
 */
using CYMENEX.Utils.Drawing;

namespace CYMENEX.LookAndFeel.Helpers {
    public class EmbeddedLookAndFeel : UserLookAndFeel {
        public EmbeddedLookAndFeel()
            : base(null) {
        }
        /// <summary>
        /// Does not call base.Reset; it only sets the flat style with the XP theme on.
        /// </summary>
        public override void Reset() {
            UseWindowsXPTheme = true;
            UseDefaultLookAndFeel = false;
            Style = LookAndFeelStyle.Flat;
        }
        protected internal override bool AllowParentEvents { get { return false; } }
        public sealed override bool UseDefaultLookAndFeel {
            get { return false; }
            set { base.UseDefaultLookAndFeel = value; }
        }
    }
}
