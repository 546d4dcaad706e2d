/*
 * Intermediate node for a bar item. Every child it creates is a BarItemLinkVisualNode, and
 * painting just forwards to those children. The list of item links comes from the parent bar
 * manager node, or is empty when the parent is not one.
 */
using CYMENEX.Data.Desktop.Bars;
using CYMENEX.Utils.Drawing;
using System.Collections.Generic;
namespace CYMENEX.Utils.VisualEffects {
	// Element: BarItem
	class BarItemVisualNode : ComponentVisualNode {
		public BarItemVisualNode(ISupportAdornerElementBarItem element, IAdornerUIVisualNode parentNode)
			: base(element, parentNode) {
		}
		protected ISupportAdornerElementBarItem BarItem { get { return Element as ISupportAdornerElementBarItem; } }
		BarMangerVisualNodeBase ManagerNode { get { return ParentNode as BarMangerVisualNodeBase; } }
		protected override IAdornerUIVisualNode CreateAdornerUIVisualNode(IAdornerElementInternal element) {
			return new BarItemLinkVisualNode(element, this);
		}
		protected override bool Visible {
			get {
				return true;
			}
		}
		protected override void OnPaint(AdornerElementInfoArgs e) {
			if(!Visible) return;
			foreach(var i in Nodes) i.Paint(e);
		}
		internal IEnumerable<ISupportAdornerElementBarItemLink> GetItemLinks() {
			if(ManagerNode == null) return new List<ISupportAdornerElementBarItemLink>();
			return ManagerNode.GetItemLinks(BarItem);
		}
	}
}
