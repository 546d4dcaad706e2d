/*
 * Pairs a box with the tile offset it was recorded at, so a caller can get either the stored box
 * or a copy moved into its own coordinates. CreateShiftedBox adds the stored offsets to the
 * caller's x and y before asking the box to shift itself. The two subclasses only fix the type
 * arguments for comment boxes and drawing boxes.
 */
using CYMENEX.SyvoRia.Layout;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.TileLayout
{
    public abstract class BoxReference<boxT, T> where boxT : IShiftableBox<T>
    {
        readonly boxT box;
        readonly int hostTileOffsetX;
        readonly int hostTileOffsetY;

        protected BoxReference(boxT box, int tileOffsetX, int tileOffsetY)
        {
            this.box = box;
            hostTileOffsetX = tileOffsetX;
            hostTileOffsetY = tileOffsetY;
        }

        public boxT GetBox()
        {
            return box;
        }

        public boxT CreateShiftedBox(int x, int y)
        {
            boxT box = this.box;
            // Example: with stored offsets (5, 7), a call with (100, 200) asks the box to shift by
            // (105, 207).
            return (boxT)box.CreateShifted(x + hostTileOffsetX, y + hostTileOffsetY);
        }
    }

    public class CommentBoxReference : BoxReference<CommentBox, Comment>
    {
        public CommentBoxReference(CommentBox box, int tileOffsetX, int tileOffsetY)
                : base(box, tileOffsetX, tileOffsetY)
        {
        }
    }

    public class DrawingBoxReference : BoxReference<IDrawingBox, IDrawingObject>
    {
        public DrawingBoxReference(IDrawingBox box, int tileOffsetX, int tileOffsetY)
                : base(box, tileOffsetX, tileOffsetY)
        {
        }
    }
}
