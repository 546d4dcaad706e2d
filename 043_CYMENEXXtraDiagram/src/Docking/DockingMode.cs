/*
 * Three docking choices: the toolbox with the property grid, the pan-zoom panel, or all of them.
 */
namespace CYMENEX.XtraDiagram.Docking
{
    public enum DockingMode
    {

        ToolboxAndPropertyGrid,
        PanZoom,
        All,
    }
}
