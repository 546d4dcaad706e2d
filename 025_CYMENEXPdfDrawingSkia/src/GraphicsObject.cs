/*
 * Base for items the Skia renderer draws: each subclass supplies an opacity and a Render step that
 * paints onto an SKCanvas with help from the interpreter. The bounding box and blend mode come
 * from the graphics state given at construction.
 */
using CYMENEX.Pdf.Native;
using SkiaSharp;
using System;

namespace CYMENEX.Pdf.Drawing.Skia {

    internal abstract class GraphicsObject : IDisposable {

        public abstract float Alpha { get; }

        public abstract void Render(SKCanvas canvas, PdfSkiaInterpreter interpreter);

        public virtual PdfRectangle BoundingBox { get; }

        public virtual bool ForceRenderToSeparateLayer => false;

        public PdfBlendMode BlendMode => GraphicsState.BlendMode;

        public virtual bool SupportRenderingWithLayer => true;

        protected PdfGraphicsState GraphicsState { get; }

        protected GraphicsObject(PdfRectangle boundingBox, PdfGraphicsState graphicsState) {
            // A null box stays null; any other box is mapped through the state's transformation
            // matrix before it is stored.
            this.BoundingBox = boundingBox is null ? null : graphicsState.TransformationMatrix.TransformBoundingBox(boundingBox);
            this.GraphicsState = graphicsState;
        }

        public virtual void Dispose() {
        }

    }

}
