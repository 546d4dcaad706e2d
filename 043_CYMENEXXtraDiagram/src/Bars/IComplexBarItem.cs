/*
 * Contract for a bar item that exposes an array of XtraBars items and an UpdateMenu call.
 */
namespace CYMENEX.XtraDiagram.Bars
{
    public interface IComplexBarItem
    {
        void UpdateMenu();
        XtraBars.BarItem[] Items { get; }
    }
}
