/*
 * Keeps clip and transform on a Skia canvas by restoring to a baseline save and re-applying state,
 * because a Skia clip can only be narrowed by intersection. The constructor saves the baseline and
 * Dispose restores to it, so all changes made between them are undone. SetClipAndTransform starts
 * from a clean baseline. In Replace mode each UpdateClip overload starts from a clean baseline but
 * keeps the current matrix; other modes intersect with the existing clip. UpdateTransform and
 * SetClipAndTransform record the matrix in currentTransform, and UpdateClip uses it for region
 * clips.
 */
using System;
using SkiaSharp;

namespace CYMENEX.Drawing.Skia.Internal {
    class SkiaCanvasState : IDisposable {
        readonly SKCanvas canvas;
        DXMatrix currentTransform = new DXMatrix();
        int defaultState;

        public SkiaCanvasState(SKCanvas canvas) {
            this.canvas = canvas;
            // Save returns the save count from before the save, so RestoreToCount(defaultState)
            // drops this save and every later one.
            defaultState = canvas.Save();
        }

        void ResetCanvas() {
            // Restoring drops both the clip and the matrix, and the fresh Save makes the baseline
            // restorable again.
            canvas.RestoreToCount(defaultState);
            defaultState = canvas.Save();
        }

        public void SetClipAndTransform(DXRegion clip, DXMatrix transform) {
            ResetCanvas();

            using (var region = SkiaRegion.Unwrap(clip).CreateRegion())
                canvas.ClipRegion(region, SKClipOperation.Intersect);
            canvas.SetMatrix(transform.ToSkMatrix());
            currentTransform = transform;
        }

        public void UpdateTransform(DXMatrix transform) {
            // Skips SetMatrix when the requested matrix equals the last one applied through this
            // class.
            if(currentTransform.Equals(transform))
                return;
            canvas.SetMatrix(transform.ToSkMatrix());
            currentTransform = transform;
        }

        void ResetClipIfNeeded(DXClipCombineMode combineMode) {
            if(combineMode != DXClipCombineMode.Replace)
                return;
            // The matrix is read before the reset because the reset clears it too; re-applying it
            // leaves only the clip cleared.
            var matrix = canvas.TotalMatrix;
            ResetCanvas();
            canvas.SetMatrix(matrix);
        }

        public void UpdateClip(System.Drawing.RectangleF rect, DXClipCombineMode combineMode = DXClipCombineMode.Replace) {
            ResetClipIfNeeded(combineMode);
            canvas.ClipRect(rect.ToSkRect(), SKClipOperation.Intersect);
        }

        public void UpdateClip(DXGraphicsPath path, DXClipCombineMode combineMode = DXClipCombineMode.Replace) {
            ResetClipIfNeeded(combineMode);
            canvas.ClipPath(path.UnwrapSkPath(), SKClipOperation.Intersect);
        }

        public void UpdateClip(DXRegion region, DXClipCombineMode combineMode = DXClipCombineMode.Replace) {
            ResetClipIfNeeded(combineMode);
            // A Skia region clip is in device coordinates and ignores the canvas matrix, so a copy
            // of the region is transformed first; the caller's region stays unchanged.
            using var transformedRegion = region.Clone();
            transformedRegion.Transform(currentTransform);
            using var skRegion = SkiaRegion.Unwrap(transformedRegion).CreateRegion();
            canvas.ClipRegion(skRegion, SKClipOperation.Intersect);
        }

        public void Dispose() {
            canvas.RestoreToCount(defaultState);
        }
    }
}
