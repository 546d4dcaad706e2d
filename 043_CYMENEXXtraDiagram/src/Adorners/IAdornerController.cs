using System.Windows.Forms;
using CYMENEX.XtraDiagram.ViewInfo;
namespace CYMENEX.XtraDiagram.Adorners
{
    /// <summary>
    /// IAdornerController interface.
    /// </summary>
    public interface IAdornerController
    {

        /// <summary>
        /// Gets the zoom factor.
        /// </summary>
        /// <value>The zoom factor.</value>
        float ZoomFactor { get; }

        /// <summary>
        /// Gets the diagram ViewInfo.
        /// </summary>
        /// <value>The diagram ViewInfo.</value>
        DiagramControlViewInfo DiagramViewInfo { get; }


        /// <summary>
        /// Called when adorner created.
        /// </summary>
        /// <param name="adorner">The adorner.</param>
        void AdornerInitialized(DiagramAdornerBase adorner);


        /// <summary>
        /// Called when adorner changed.
        /// </summary>
        /// <param name="adorner">The adorner.</param>
        void AdornerChanged(DiagramAdornerBase adorner);


        /// <summary>
        /// Called when adorner destroyed.
        /// </summary>
        /// <param name="adorner">The adorner.</param>
        void AdornerDestroy(DiagramAdornerBase adorner);
    }
}
