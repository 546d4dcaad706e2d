/*
 * Declares the rich text editor used for IntelliSense input. It covers the text, document and
 * model, focus, DPI, the caret, conversions between points and positions, position bounds, brushes
 * and repainting.
 */
#nullable enable

using System.Drawing;
using System.Runtime.CompilerServices;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.DataAccess.Native.ExpressionEditor {
    public interface IIntelliSenseRichEdit
    {
        string Text { get; set; }
        Document Document { get; }

        bool Focused { get; }

        float DpiX { get; }
        float DpiY { get; }

        DocumentModelAccessor Model { get; }

        /// <summary>
        /// Call it together with EndUpdate around a group of edits.
        /// </summary>
        void BeginUpdate();

        void EndUpdate();

        void ScrollToCaret();

        bool Focus();

        Point PointToScreen(Point clientPoint);

        DocumentPosition GetPositionFromPoint(PointF clientPoint);

        Rectangle GetBoundsFromPosition(DocumentPosition caretPosition);

        void Invalidate();

        Rectangle GetLayoutLogicalBoundsFromPosition(DocumentPosition position);

        RichEditBrushBase CreateBrush(Color color);

        int CaretPosition { get; set; }
    }
}
