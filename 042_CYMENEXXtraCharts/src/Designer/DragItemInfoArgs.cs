/*
 * Skin-based drawing for a draggable item in the chart designer. DragItemInfoArgs carries the
 * item's state and a CurrentBounds that starts equal to the layout bounds and can be moved
 * afterwards. DragItemSkinPainter draws the skin element at CurrentBounds and picks its image from
 * the state.
 */
using System.Drawing;
using CYMENEX.Skins;
using CYMENEX.XtraEditors;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils;

namespace CYMENEX.XtraCharts.Designer {
    public class DragItemSkinPainter : DragAreaSkinPainterBase {
        public DragItemSkinPainter(CYMENEX.LookAndFeel.UserLookAndFeel lookAndFeel)
            : base(lookAndFeel, CYMENEX.Skins.DashboardSkins.SkinDragItem) {
        }
        protected override void PrepareElementInfo(SkinElementInfo elementInfo, ObjectInfoArgs e) {
            base.PrepareElementInfo(elementInfo, e);
            DragItemInfoArgs args = e as DragItemInfoArgs;
            if (args != null) {
                // Drawing uses CurrentBounds, not Bounds, so moving CurrentBounds moves the item
                // without touching its layout rectangle.
                elementInfo.Bounds = args.CurrentBounds;
                // The enum's numeric value is used as the image index, so the order of
                // DragItemState values must match the order of images in the skin element.
                elementInfo.ImageIndex = (int)args.ItemState;
            }
        }
    }
    public abstract class DragAreaPainter : StyleObjectPainter, IDragAreaPainterBase {
        public abstract int HorizontalMargins { get; }

        /// <summary>
        /// The painter returns itself, because it is already an ObjectPainter.
        /// </summary>
        public ObjectPainter ObjectPainter { get { return this; } }
    }
    public class DragItemInfoArgs : StyleObjectInfoArgs {
        readonly DragItemState itemState;
        Rectangle currentBounds;

        public DragItemState ItemState {
            get { return itemState; }
        }
        public Rectangle CurrentBounds {
            get { return currentBounds; }
            set { currentBounds = value; }
        }

        public DragItemInfoArgs(GraphicsCache cache, Rectangle bounds, AppearanceObject appearance, DragItemState itemState)
            : base(cache, bounds, appearance) {
            this.itemState = itemState;
            this.currentBounds = bounds;
        }
    }
}
