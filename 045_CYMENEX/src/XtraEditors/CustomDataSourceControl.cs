/*
 * Delegates for customizing item display text, choosing item templates and adjusting templated
 * items, plus an enum for showing date-time functions: Never, Default, Standard or Advanced.
 */
using System.Windows.Forms;
using CYMENEX.LookAndFeel;
using CYMENEX.Utils;
using CYMENEX.XtraEditors.Editors;
namespace CYMENEX.XtraEditors {
	#region delegates
	public delegate void CustomItemDisplayTextEventHandler(object sender, CustomItemDisplayTextEventArgs e);
	public delegate void CustomItemTemplateEventHandler(object sender, CustomItemTemplateEventArgs e);
	public delegate void CustomizeTemplatedItemEventHandler(object sender, CustomizeTemplatedItemEventArgs e);
	public enum DateTimeFunctionsShowMode { Never, Default, Standard, Advanced }
	#endregion
}
