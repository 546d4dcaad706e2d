/*
 * Internal contract with one read-only flag, IsMultiSelection, for code in the adorner namespace.
 */
namespace CYMENEX.XtraDiagram.Adorners
{
    interface IDiagramSelectionSupports
    {
        bool IsMultiSelection { get; }
    }
}
