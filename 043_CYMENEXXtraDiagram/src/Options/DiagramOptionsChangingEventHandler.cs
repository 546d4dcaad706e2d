/*
 * Handler signature for the diagram options-changing event, taking the sender and
 * DiagramOptionsChangingEventArgs.
 */
namespace CYMENEX.XtraDiagram.Options {
    public delegate void DiagramOptionsChangingEventHandler(object sender, DiagramOptionsChangingEventArgs e);
}
