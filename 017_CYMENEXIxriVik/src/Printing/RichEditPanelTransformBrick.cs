/*
 * Printing bricks that carry a Transform2D and turn it into a drawing matrix for a given bounds
 * rectangle, which RichEditPanelTransformBrickExporter prepends before drawing. The base brick
 * truncates the bounds to integers and builds the matrix through RichEditShapesPainter, or returns
 * null when UprightText is set. The cell and inline-image subclasses only reshape the bounds into
 * a square before deferring to the base.
 */
using System.Drawing;
using System.Xml.Serialization;
using CYMENEX.Drawing;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Printing;
using CYMENEX.XtraPrinting;
using CYMENEX.XtraPrinting.BrickExporters;
using CYMENEX.XtraPrinting.DataNodes;
using CYMENEX.IxriVik.Painters;

namespace CYMENEX.IxriVik.Printing {
    [BrickExporter(typeof(RichEditPanelTransformBrickExporter))]
    class RichEditPanelTransformBrick : RichEditPanelBrick {
        private readonly Transform2D transform2D;
        public RichEditPanelTransformBrick(Transform2D transform2D) {
            this.transform2D = transform2D;
        }
        public Transform2D Transform2D { get { return transform2D; } }
        /// <summary>
        /// Null means no extra transform, and the exporter then draws with the current matrix
        /// unchanged.
        /// </summary>
        protected internal virtual DXMatrix GetTransform(RectangleF rect) {
            if (UprightText)
                return null;

            // Coordinates are truncated toward zero, so 2.9 becomes 2.
            Rectangle rec = new Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height);
            return RichEditShapesPainter.CreateDXTransform(rec, Transform2D);
        }
    }

    [BrickExporter(typeof(RichEditPanelTransformBrickExporter))]
    class RichEditCellPanelTransformBrick : RichEditPanelTransformBrick {
        readonly TextDirection textDirection;

        public RichEditCellPanelTransformBrick(Transform2D transform2D, TextDirection textDirection)
            : base(transform2D) {
            this.textDirection = textDirection;
        }
        public TextDirection TextDirection { get { return textDirection; } }

        /// <summary>
        /// Only the two vertical directions are reshaped: a 30x80 cell becomes 30x30 for
        /// TopToBottom or 80x80 for BottomToTop. Any other direction keeps the rectangle as it is.
        /// </summary>
        protected internal override DXMatrix GetTransform(RectangleF rect) {
            RectangleF cellRect = rect;
            if (textDirection == TextDirection.TopToBottom)
                cellRect = new RectangleF(rect.X, rect.Y, rect.Width, rect.Width);
            if (textDirection == TextDirection.BottomToTop) 
                cellRect = new RectangleF(rect.X, rect.Y, rect.Height, rect.Height);
            return base.GetTransform(cellRect);
        }
    }

    [BrickExporter(typeof(RichEditPanelTransformBrickExporter))]
    class RichEditInlineImagePanelTransformBrick : RichEditPanelTransformBrick {
        public RichEditInlineImagePanelTransformBrick(Transform2D transform2D)
            : base(transform2D) {
        }
        /// <summary>
        /// Squares the bounds on their height, so 5.7,3.2,40.9,12.6 becomes 5,3,12,12 before the
        /// base builds the matrix.
        /// </summary>
        protected internal override DXMatrix GetTransform(RectangleF rect) {
            return base.GetTransform(new Rectangle((int)rect.X, (int)rect.Y, (int)rect.Height, (int)rect.Height));
        }
    }
}
