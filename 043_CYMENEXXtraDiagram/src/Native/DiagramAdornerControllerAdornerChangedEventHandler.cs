/*
 * Handler signature for the adorner controller's adorner-changed event, taking the sender and
 * DiagramAdornerControllerAdornerChangedEventArgs.
 */
namespace CYMENEX.XtraDiagram.Native {
    public delegate void DiagramAdornerControllerAdornerChangedEventHandler(object sender, DiagramAdornerControllerAdornerChangedEventArgs e);
}
