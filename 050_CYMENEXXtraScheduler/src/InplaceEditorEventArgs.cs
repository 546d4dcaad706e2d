/*
 * Declares the handler signature for events carrying InplaceEditorEventArgs.
 */
namespace CYMENEX.XtraScheduler
{
    using CYMENEX.Utils;

    public delegate void InplaceEditorEventHandler(object sender, InplaceEditorEventArgs e);

}  
