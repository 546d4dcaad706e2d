/*
 * Delegate signature for paragraph events, taking a sender and a ParagraphEventArgs.
 */
namespace CYMENEX.IxriVik.Model {
	#region ParagraphEventHandler
	public delegate void ParagraphEventHandler(object sender, ParagraphEventArgs e);
	#endregion
}
