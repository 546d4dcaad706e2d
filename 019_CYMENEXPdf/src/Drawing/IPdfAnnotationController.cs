/*
 * Defines the contract for one annotation on a page: its focus and selection flags, its location,
 * hit testing, and the keyboard and mouse notifications the viewer sends it.
 */
using System.Collections.Generic;
using CYMENEX.Pdf.Native;

namespace CYMENEX.Pdf.Drawing;

public interface IPdfAnnotationController {
    bool CanFocus { get; }
    bool Focused { get; }

    bool CanSelect { get; }
    bool Selected { get; }
    bool AcceptTabStop { get; }
    bool PaintFocusRect { get; }

    int PageIndex { get; }
    PdfRectangle Bounds { get; }
    IPdfAnnotationState AnnotationState { get; }

    bool HitTest(PdfPoint point, PdfViewerTool tool);
    bool Focus();
    bool Select();
    /// <summary>
    /// Returns several polygons, each an array of page points, to outline the selection.
    /// </summary>
    IList<PdfPoint[]> GetSelectionPolygon();
    void RemoveFromPage();

    void Enter();
    void GotFocus();
    void LostFocus();
    void MouseDown(PdfMouseAction action);
    void MouseMove(PdfMouseAction action);
    void MouseUp(PdfMouseAction action);
    void MouseEnter();
    void MouseLeave();
}
