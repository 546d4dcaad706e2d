/*
 * Declares two event handler delegates in the usual sender-plus-arguments form: one for creating
 * an item control and one for a size change of a vertically scrollable items control.
 */
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using CYMENEX.SyvoRia;
using CYMENEX.SyvoRia.Forms;
using CYMENEX.SyvoRia.Model;

namespace CYMENEX.SyvoRia.Forms.Design {
	#region CreateItemControlEventHandler
	public delegate void CreateItemControlEventHandler(object sender, CreateItemControlEventArgs e);
	#endregion
	#region VerticalScrollableItemsControlSizeChangedEventHandler
	public delegate void VerticalScrollableItemsControlSizeChangedEventHandler(object sender, VerticalScrollableItemsControlSizeChangedEventArgs e);
	#endregion
}
