/*
 * Contract that links a pan-zoom component to a DiagramControl and carries a settable
 * CanUpdateView flag.
 */
namespace CYMENEX.XtraDiagram.Utils
{
    public interface IPanZoom
    {
        DiagramControl Diagram { get; set; }
        bool CanUpdateView { get; set; }
    }
}
