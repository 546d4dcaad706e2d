/*
 * Holds CustomItemContents handlers in the component's inherited handler list, keyed by one static
 * object. The behavior forwards subscriptions here and raises through RaiseCustomItemContents,
 * which does nothing when no handler is registered. Handlers receive this component as sender, not
 * the behavior.
 */
using System.ComponentModel;
using CYMENEX.Utils;

namespace CYMENEX.XtraEditors.Behaviors {
	#region BreadCrumb
	[ToolboxItem(false), DesignTimeVisible(false)]
	public sealed class BreadCrumbEvents : Component {
		public BreadCrumbEvents() : this(null) { }
		public BreadCrumbEvents(IContainer container) {
			if(container != null) container.Add(this);
		}
		internal static readonly object customItemContents = new object();
		[Description(""), DXCategory(CategoryName.Events)]
		public event CustomItemContentsEventHandler CustomItemContents { add { Events.AddHandler(customItemContents, value); } remove { Events.RemoveHandler(customItemContents, value); } }
		internal void RaiseCustomItemContents(CustomItemContentsEventArgs args) {
			CustomItemContentsEventHandler handler = (CustomItemContentsEventHandler)Events[customItemContents];
			if(handler != null) handler(this, args);
		}
	}
	#endregion
}
