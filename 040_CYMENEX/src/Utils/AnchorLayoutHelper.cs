/*
 * Works out the order in which anchored elements should be laid out and places one element next to
 * its anchor. CalcOrder puts every anchor ahead of the elements that hang off it, so
 * LayoutToAnchor can then run over that list. LayoutToAnchor reads AnchorBounds, which are set up
 * by the caller, and does not work through the chain itself.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace CYMENEX.Utils
{
    public static class AnchorLayoutHelper {


        /// <summary>
        /// Builds a count-by-count table in which column i holds element i at row 0, its anchor at
        /// row 1, and so on up the chain. Each chain must have fewer links than the list has
        /// elements, because its depth is used as a row index.
        /// </summary>
        public static List<IAnchored> CalcOrder(List<IAnchored> elements) {
            int count = elements.Count;
            List<IAnchored> sortedElements = new List<IAnchored>();
            IAnchored[,] anchorsTable = new IAnchored[count, count];
            for(int i = 0; i < count; i++) {
                var item = elements[i];
                int offset = 0;
                anchorsTable[offset, i] = item;
                var anchor = item;
                while(anchor.AnchorElement != null) {
                    offset++;
                    anchorsTable[offset, i] = anchor.AnchorElement;
                    anchor = anchor.AnchorElement;
                }
            }
            // Rows are read from the deepest down, so chain roots come first. With A anchored to B
            // and B anchored to C, the reads give C, B, C, A, B, C.
            for(int i = count - 1; i > -1; i--)
                for(int j = 0; j < count; j++) {
                    var item = anchorsTable[i, j];
                    if (item != null)
                        sortedElements.Add(item);
                }
            // Distinct keeps the first occurrence, so the example becomes C, B, A. Anchors that
            // are not in the input list still show up in the result.
            sortedElements = sortedElements.Distinct().ToList();
            return sortedElements;
        }




        /// <summary>
        /// Keeps the element's Width and Height and moves only X and Y. An element with no anchor
        /// gets its own Bounds back unchanged.
        /// </summary>
        public static Rectangle LayoutToAnchor(IAnchored element) {
            Rectangle bounds = element.Bounds;
            if(element.AnchorElement == null)
                return bounds;
            var alignment = element.AnchorAlignment;
            // In right-to-left mode Left and Right swap, so the element goes on the mirrored side.
            if(element.IsRightToLeft) {
                if(alignment == AnchorAlignment.Right || alignment == AnchorAlignment.Left) {
                    alignment = alignment == AnchorAlignment.Left ? AnchorAlignment.Right : AnchorAlignment.Left;
                }
            }
            switch(alignment) {
                case AnchorAlignment.Default:
                // Places the element below the anchor. With AnchorBounds (10, 20, 100, 30) and an
                // indent of 4, Y is 54 and X is 10, or 110 minus the width in right-to-left mode.
                case AnchorAlignment.Bottom: {
                        if(element.IsRightToLeft)
                            bounds.X = element.AnchorBounds.Right - bounds.Width;
                        else
                            bounds.X = element.AnchorBounds.Left;
                        bounds.Y = element.AnchorBounds.Bottom + element.AnchorIndent;
                    }
                    break;
                case AnchorAlignment.Left: {
                        bounds.X = element.AnchorBounds.Left - bounds.Width - element.AnchorIndent;
                        bounds.Y = element.AnchorBounds.Top;
                    }
                    break;
                case AnchorAlignment.Right: {
                        bounds.X = element.AnchorBounds.Right + element.AnchorIndent;
                        bounds.Y = element.AnchorBounds.Top;
                    }
                    break;
                case AnchorAlignment.Top: {
                        if(element.IsRightToLeft)
                            bounds.X = element.AnchorBounds.Right - bounds.Width;
                        else
                            bounds.X = element.AnchorBounds.Left;
                        bounds.Y = element.AnchorBounds.Top - bounds.Height - element.AnchorIndent;
                    }
                    break;
            }
            // AnchorOffset is added after the side is chosen, so it shifts every alignment the
            // same way.
            bounds.X = bounds.X + element.AnchorOffset.X;
            bounds.Y = bounds.Y + element.AnchorOffset.Y;
            return bounds;
        }





    }
}
