/*
 * Extends ICommandBarItem with three read-only flags named for the application menu, the quick
 * access toolbar and the ribbon page.
 */
using CYMENEX.XtraBars.Commands;

namespace CYMENEX.XtraDiagram.Bars
{
    public interface IDiagramCommandBarItem : ICommandBarItem {
        bool AddToApplicationMenu { get; }
        bool AddToQuickAccessToolbar { get; }
        bool AddToRibbonPage { get; }
    }
}
