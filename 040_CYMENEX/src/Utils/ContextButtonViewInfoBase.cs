/*
 * Lays out a context button by shrinking its bounds by its padding, scaled for DPI, and creates
 * the painter that draws it; redraws cover only that padded content area.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CYMENEX.Utils {
    public class ContextButtonViewInfoBase : ContextItemViewInfo {

        public ContextButtonViewInfoBase(ContextButtonBase button, ContextItemCollectionViewInfo collectionViewInfo)
            : base(button, collectionViewInfo) {
        }

        protected internal override Rectangle RedrawBounds {
            get { return ContentBounds; }
        }

        public Padding ScaledPadding {
            get { return ViewInfo.ScaleDpiProvider.ScaleDPI.ScalePadding(ButtonBase.Padding); }
        }

        public virtual Rectangle ContentBounds {
            get {
                // ScaledPadding is recomputed on each access; e.g. Bounds (10,20,100,40) with
                // scaled padding 4 on every side gives (14,24,92,32).
                return new Rectangle(Bounds.X + ScaledPadding.Left, Bounds.Y + ScaledPadding.Top, Bounds.Width - ScaledPadding.Horizontal, Bounds.Height - ScaledPadding.Vertical);
            }
        }

        protected virtual Size GetSizeWithPadding(Size itemSize) {
            // Abs keeps the added padding non-negative even when the padding totals are negative.
            return new Size(itemSize.Width + System.Math.Abs(ScaledPadding.Horizontal), itemSize.Height + System.Math.Abs(ScaledPadding.Vertical));
        }

        protected override ContextItemPainter CreatePainter() {
            return new ContextButtonPainterBase(this);
        }

        public virtual Image GetActualGlyph() {
            // The base button has no glyph; overrides may supply one.
            return null;
        }
        /// <summary>
        /// Null when Item is not a ContextButtonBase, because of the as cast.
        /// </summary>
        public ContextButtonBase ButtonBase => Item as ContextButtonBase;
    }
}
