/*
 * Holds a clip rectangle together with clip and context matrices as settable properties. Empty and
 * the parameterless constructor use empty bounds and DxMatrix.Empty for both matrices.
 */
using System.Drawing;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.Utils.Drawing {
    public class DirectXClipState : IDirectXClipState {
        public static readonly DirectXClipState Empty = new DirectXClipState();
        public DirectXClipState() : this(RectangleF.Empty, DxMatrix.Empty, DxMatrix.Empty) { }
        public DirectXClipState(RectangleF bounds, DxMatrix clipMatrix, DxMatrix contextMatrix) {
            ClipBounds = bounds;
            ClipMatrix = clipMatrix;
            ContextMatrix = contextMatrix;
        }
        public RectangleF ClipBounds { get; set; }
        public DxMatrix ClipMatrix { get; set; }
        public DxMatrix ContextMatrix { get; set; }
    }
}
