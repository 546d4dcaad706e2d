/*
 * Delegate signature for custom editor events carrying CustomEditorEventArgs.
 */
namespace CYMENEX.XtraEditors {
	public delegate void CustomEditorEventHandler(object sender, CustomEditorEventArgs e);
}
