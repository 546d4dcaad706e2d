/*
 * Delegate signatures for the HTML content control's events: editor showing, editor value changes,
 * custom display text and custom field values. Each takes the sender and its own event-args type,
 * so handlers for one event cannot be attached to another.
 */
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.ComponentModel.Design;
using CYMENEX.Data;
using CYMENEX.LookAndFeel;
using CYMENEX.LookAndFeel.Design;
using CYMENEX.Skins;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.Design;
using CYMENEX.Utils.Native;
using CYMENEX.Utils.Html;
using CYMENEX.Utils.Html.ViewInfo;
using CYMENEX.XtraEditors.Html;
using CYMENEX.XtraEditors.Html.ViewInfo;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.XtraEditors.ButtonPanel;
using CYMENEX.XtraEditors.ViewInfo;
using System.ComponentModel.Design.Serialization;
using CYMENEX.Utils.Drawing.Helpers;
using CYMENEX.XtraBars.Alerter;
using CYMENEX.Data.Filtering;
using CYMENEX.Utils.Serializing;
using CYMENEX.Utils.Findering;
using CYMENEX.Utils.Internal;
using CYMENEX.Data.Helpers;
namespace CYMENEX.XtraEditors {
	#region HtmlContentEditorShowingEventHandler
	public delegate void HtmlContentEditorShowingEventHandler(object sender, HtmlContentEditorShowingEventArgs e);
	#endregion
	#region HtmlContentEditorValueChangedEventHandler
	public delegate void HtmlContentEditorValueChangedEventHandler(object sender, HtmlContentEditorValueChangedEventArgs e);
	#endregion
	#region HtmlContentCustomDisplayTextEventHandler
	public delegate void HtmlContentCustomDisplayTextEventHandler(object sender, HtmlContentCustomDisplayTextEventArgs e);
	#endregion
	#region HtmlContentCustomFieldValueEventHandler
	public delegate void HtmlContentCustomFieldValueEventHandler(object sender, HtmlContentCustomFieldValueEventArgs e);
	#endregion
}
