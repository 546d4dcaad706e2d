/*
 * Per-paint state a layout panel passes to its painter: adornment and prompt colours, the display
 * rectangle, and flags choosing what to draw.
 */
using CYMENEX.Utils.Drawing;
using System.Drawing;

namespace CYMENEX.Utils.Layout
{
    public abstract class XtraLayoutPanelObjectInfoArgsBase : GroupObjectInfoArgs
    {
        public Color AdornmentColor { get; set; }

        public Color UserPromptColor { get; set; }

        public Rectangle DisplayRect { get; set; }

        protected XtraLayoutPanelObjectInfoArgsBase() : base()
        {
            AdornmentColor = UserPromptColor = Color.Empty;
            DisplayRect = Rectangle.Empty;
        }

        public bool AllowDrawAdornments { get; set; }
        public bool AllowDrawUserPrompt { get; set; }
        public LabelVertAlignment LabelVertAlignment { get; set; }

        /// <summary>
        /// Only clears IsReady; because it hides rather than overrides the base method, calls
        /// through a GroupObjectInfoArgs reference run the base version.
        /// </summary>
        public new void SetDirty()
        {
            IsReady = false;
        }
    }
}
