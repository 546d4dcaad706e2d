/*
 * Declares the breadcrumb editor's enumerations and the delegate signatures of its events. The
 * enums name how the node tree changed, whether the control is in edit or select mode, how a path
 * matched, and whether path validation creates nodes or cancels. Each delegate pairs a sender with
 * its own event-args type, covering editing, node drop-downs, new nodes, node changes and clicks,
 * path changes and rejections, child-node queries, selection, the user-action menu and path
 * validation.
 */
using System.Windows.Forms;
using CYMENEX.XtraEditors.Repository;
using CYMENEX.Utils;
using CYMENEX.Utils.Serializing;
using CYMENEX.XtraEditors.ViewInfo;
using CYMENEX.XtraEditors.Menus;
using CYMENEX.XtraEditors.Drawing;
using System.ComponentModel.Design.Serialization;
using CYMENEX.Utils.Design;
using CYMENEX.XtraEditors.Helpers;
using CYMENEX.Utils.Native;
using CYMENEX.XtraEditors.Editors;
using CYMENEX.Utils.Internal;
using System.ComponentModel.Design;
using CYMENEX.XtraEditors.Controls;
using CYMENEX.XtraEditors.Accessibility;
namespace CYMENEX.XtraEditors {
	#region enums
	public enum BreadCrumbNodeChangeType { NodeChanged, Reset, NodeAdded, NodeDeleted }
	public enum BreadCrumbMode { Edit, Select }
	/// <summary>
	/// Four match outcomes; Overflow is a separate value beside Match, PartialMatch and NotMatch.
	/// </summary>
	public enum BreadCrumbValidationResult { Match, PartialMatch, NotMatch, Overflow }
	/// <summary>
	/// Path validation has exactly two results: create the nodes or cancel.
	/// </summary>
	public enum BreadCrumbValidatePathResult { CreateNodes, Cancel }
	#endregion
	#region delegates
	public delegate void BreadCrumbBeginEditEventHandler(object sender, BreadCrumbBeginEditEventArgs e);
	public delegate void BreadCrumbEndEditEventHandler(object sender, BreadCrumbEndEditEventArgs e);
	public delegate void BreadCrumbHiddenNodeDropDownEventHandler(object sender, BreadCrumbHiddenNodeDropDownEventArgs e);
	public delegate void BreadCrumbNewNodeAddingEventHandler(object sender, BreadCrumbNewNodeAddingEventArgs e);
	public delegate void BreadCrumbNodeChangedEventHandler(object sender, BreadCrumbNodeChangedEventArgs e);
	public delegate void BreadCrumbNodeClickEventHandler(object sender, BreadCrumbNodeClickEventArgs e);
	public delegate void BreadCrumbPathChangedEventHandler(object sender, BreadCrumbPathChangedEventArgs e);
	public delegate void BreadCrumbPathRejectedEventHandler(object sender, BreadCrumbPathRejectedEventArgs e);
	public delegate void BreadCrumbQueryChildNodesEventHandler(object sender, BreadCrumbQueryChildNodesEventArgs e);
	public delegate void BreadCrumbSelectedNodeChangedEventHandler(object sender, BreadCrumbSelectedNodeChangedEventArgs e);
	public delegate void BreadCrumbShownNodeDropDownEventHandler(object sender, BreadCrumbShownNodeDropDownEventArgs e);
	public delegate void BreadCrumbShowUserActionMenuEventHandler(object sender, BreadCrumbShowUserActionMenuEventArgs e);
	public delegate void BreadCrumbValidatePathEventHandler(object sender, BreadCrumbValidatePathEventArgs e);
	#endregion
}
