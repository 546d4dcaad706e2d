/*
 * Defines a horizontal scroll bar in two parts: an abstract base that fixes the orientation to
 * horizontal on top of the touch-aware scroll bar, and a concrete control that keeps its range,
 * step sizes and position in its own fields. The base scroll bar reads and writes this state
 * through the Core property overrides. The concrete class applies no clamping of its own. New
 * instances start with a range of 0 to 100, a small step of 1, a large step of 10 and the position
 * at the minimum.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing.Design;
using CYMENEX.Utils.ToolBoxIcons;

namespace CYMENEX.XtraEditors
{
    /// <summary>
    /// Reporting Horizontal is what makes ScrollTouchBase apply the collapsed and expanded
    /// thickness to Height rather than Width.
    /// </summary>
    public abstract class HScrollBarBase : ScrollTouchBase
    {
        [Description("Gets the value indicating whether the scroll bar is horizontal or vertical.")]
        public override ScrollBarType ScrollBarType
        {
            get
            {
                return XtraEditors.ScrollBarType.Horizontal;
            }
        }
    }
}

namespace CYMENEX.XtraEditors
{
    [Description("Allows you to implement horizontal scrolling in containers that do not provide their own scroll bars.")]
    [ToolboxTabName("DX.24.1: Navigation & Layout")]
    [ToolboxBitmap(typeof(ToolboxIconsRootNS), "HScrollBar.bmp")]
    [DXToolboxItem(DXToolboxItemKind.Free)]
    public class HScrollBar : HScrollBarBase
    {
        private int largeChangeCore;

        private int maximumCore;

        private int minimumCore;

        private int smallChangeCore;

        private int valueCore;

        public HScrollBar()
        {
            largeChangeCore = 10;
            maximumCore = 100;
            minimumCore = 0;
            smallChangeCore = 1;
            // The position starts at the minimum, so the initial state lies inside the 0 to 100
            // range.
            valueCore = minimumCore;
        }

        /// <summary>
        /// The Core overrides store and return values exactly as given, with no range or sign
        /// checks at this level.
        /// </summary>
        protected override int LargeChangeCore
        {
            get
            {
                return largeChangeCore;
            }
            set
            {
                largeChangeCore = value;
            }
        }

        protected override int MaximumCore
        {
            get
            {
                return maximumCore;
            }
            set
            {
                maximumCore = value;
            }
        }

        protected override int MinimumCore
        {
            get
            {
                return minimumCore;
            }
            set
            {
                minimumCore = value;
            }
        }

        protected override int SmallChangeCore
        {
            get
            {
                return smallChangeCore;
            }
            set
            {
                smallChangeCore = value;
            }
        }

        protected override int ValueCore
        {
            get
            {
                return valueCore;
            }
            set
            {
                valueCore = value;
            }
        }
        protected override Size DefaultSize
        {
            get
            {
                // The default size is wide and short, the transpose of the vertical bar's 17 by
                // 80.
                return new Size(80, 17);
            }
        }
    }
}
