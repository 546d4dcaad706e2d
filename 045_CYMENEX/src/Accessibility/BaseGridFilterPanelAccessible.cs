/*
 * Describes a grid filter panel to accessibility clients as a pane with five fixed children: close
 * button, active check button, MRU button, customize button and filter text. A subclass supplies
 * the panel's view info through PanelInfo. The panel and every child read bounds, visibility and
 * text from that view info on each request, so they follow the panel's current layout. Each child
 * reaches the owner control through the panel it was created for.
 */
using System.Windows.Forms;
using System.Drawing;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.Accessibility {
	public abstract class FilterPanelElementBaseAccessible : BaseAccessible {
		FilterPanelAccessible panelAccessible;
		public FilterPanelElementBaseAccessible(FilterPanelAccessible panelAccessible) {
			this.panelAccessible = panelAccessible;
		}
		protected FilterPanelAccessible PanelAccessible { get { return panelAccessible; } }
		/// <summary>
		/// Null when there is no panel object or the panel has no view info, which makes every
		/// child report itself hidden.
		/// </summary>
		protected FilterPanelInfoArgsBase PanelInfo { get { return PanelAccessible?.PanelInfo; } }
		public override Control GetOwnerControl() {
			return PanelAccessible?.OwnerControl;
		}
	}
	public abstract class FilterPanelAccessible : BaseAccessible {
		Control ownerControl;
		public FilterPanelAccessible(Control owner) {
			ownerControl = owner;
		}
		protected internal abstract FilterPanelInfoArgsBase PanelInfo { get; }
		public override Control GetOwnerControl() {
			return ownerControl;
		}
		protected internal Control OwnerControl { get { return ownerControl; } }
		protected override string GetName() {
			return "Filter Panel";
		}
		protected override ChildrenInfo GetChildrenInfo() {
			// The range of 5 matches the five children added in OnChildrenCountChanged, in the
			// order close, active, MRU, customize, text.
			return new ChildrenInfo(ChildType.ChildRange, 5);
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.Pane;
		}
		protected override void OnChildrenCountChanged() {
			base.OnChildrenCountChanged();
			AddChild(new FilterPanelCloseButtonAccessible(this));
			AddChild(new FilterPanelActiveButtonAccessible(this));
			AddChild(new FilterPanelMRUButtonAccessible(this));
			AddChild(new FilterPanelCustomizeButtonAccessible(this));
			AddChild(new FilterPanelTextAccessible(this));
		}
		/// <summary>
		/// Returns empty bounds when there is no view info rather than reading from a null
		/// PanelInfo.
		/// </summary>
		public override Rectangle ClientBounds {
			get {
				if(!IsVisible) return Rectangle.Empty;
				return PanelInfo.Bounds;
			}
		}
		public override bool IsVisible {
			get { return PanelInfo != null; }
		}
	}
	public class FilterPanelCloseButtonAccessible : FilterPanelElementBaseAccessible {
		public FilterPanelCloseButtonAccessible(FilterPanelAccessible panelAccessible) : base(panelAccessible) {
		}
		public override Rectangle ClientBounds {
			get {
				if(!IsVisible) return Rectangle.Empty;
				return PanelInfo.CloseButtonBounds;
			}
		}
		/// <summary>
		/// Shown only when view info exists and its ShowCloseButton flag is set; the bounds are
		/// empty otherwise.
		/// </summary>
		public override bool IsVisible {
			get { return PanelInfo != null && PanelInfo.ShowCloseButton; }
		}
		protected override string GetName() {
			return "Close";
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.PushButton;
		}
	}
	public class FilterPanelActiveButtonAccessible : FilterPanelElementBaseAccessible {
		public FilterPanelActiveButtonAccessible(FilterPanelAccessible panelAccessible) : base(panelAccessible) {
		}
		public override Rectangle ClientBounds {
			get {
				if(!IsVisible) return Rectangle.Empty;
				return PanelInfo.ActiveButtonBounds;
			}
		}
		public override bool IsVisible {
			get { return PanelInfo != null && PanelInfo.ShowActiveButton; }
		}
		protected override string GetName() {
			return "Active";
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.CheckButton;
		}
		/// <summary>
		/// Starts from the base state and sets or clears Checked from FilterActive; without view
		/// info the base state is returned unchanged.
		/// </summary>
		protected override AccessibleStates GetState() {
			AccessibleStates res = base.GetState();
			if(PanelInfo != null) {
				if(PanelInfo.FilterActive) res |= AccessibleStates.Checked;
				else res &= ~AccessibleStates.Checked;
			}
			return res;
		}
	}

	public class FilterPanelCustomizeButtonAccessible : FilterPanelElementBaseAccessible {
		public FilterPanelCustomizeButtonAccessible(FilterPanelAccessible panelAccessible) : base(panelAccessible) {
		}
		public override Rectangle ClientBounds {
			get {
				if(!IsVisible) return Rectangle.Empty;
				return PanelInfo.CustomizeButtonBounds;
			}
		}
		public override bool IsVisible {
			get { return PanelInfo != null && PanelInfo.ShowCustomizeButton; }
		}
		protected override string GetName() {
			// Taken from the view info's customize text; null when there is no view info.
			return PanelInfo?.CustomizeText;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.PushButton;
		}
	}
	public class FilterPanelMRUButtonAccessible : FilterPanelElementBaseAccessible {
		public FilterPanelMRUButtonAccessible(FilterPanelAccessible panelAccessible) : base(panelAccessible) {
		}
		public override Rectangle ClientBounds {
			get {
				if(!IsVisible) return Rectangle.Empty;
				return PanelInfo.MRUButtonBounds;
			}
		}
		public override bool IsVisible {
			// Visibility follows AllowMRU rather than a Show flag.
			get { return PanelInfo != null && PanelInfo.AllowMRU; }
		}
		protected override string GetName() {
			return "MRU";
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.PushButton;
		}
	}
	public class FilterPanelTextAccessible : FilterPanelElementBaseAccessible {
		public FilterPanelTextAccessible(FilterPanelAccessible panelAccessible) : base(panelAccessible) {
		}
		/// <summary>
		/// A visual filter display reports VisualBounds and a text display reports TextBounds; the
		/// bounds are empty when there is no view info.
		/// </summary>
		public override Rectangle ClientBounds {
			get {
				if(!IsVisible) return Rectangle.Empty;
				if(!PanelInfo.IsVisual) return PanelInfo.TextBounds;
				return PanelInfo.VisualBounds;
			}
		}
		public override bool IsVisible {
			// Unlike the buttons, the text has no show flag and is visible whenever view info
			// exists.
			get { return PanelInfo != null; }
		}
		protected override string GetName() {
			return PanelInfo?.DisplayText;
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.StaticText;
		}
	}
}
