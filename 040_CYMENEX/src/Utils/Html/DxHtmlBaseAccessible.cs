/*
 * Exposes HTML-rendered UI to accessibility clients as a tree of BaseAccessible objects.
 * DxHtmlBaseAccessible wraps one element, and GetChildrenInfo collects its accessible descendants,
 * looking through elements that fail IsAccessible. OnChildrenCountChanged then turns each
 * collected element into a typed wrapper through CreateDxHtmlAccessible. The subclasses change
 * only the role, name, bounds or children for anchors, images, inputs, lists, paragraphs, root and
 * text. An optional transform is passed down the whole tree and maps absolute element bounds into
 * the coordinate space the caller needs; without it the bounds are returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using CYMENEX.Accessibility;
using CYMENEX.UIAutomation;
using CYMENEX.Utils.Html.Base;

namespace CYMENEX.Utils.Html {
	public class DxHtmlBaseAccessible: BaseAccessible {
		public DxHtmlElement Element { get; private set; }
		/// <summary>
		/// Filled by GetChildrenInfo and read by OnChildrenCountChanged; it is cleared before each
		/// refill so that children are not listed twice.
		/// </summary>
		protected List<DxHtmlElementBase> ChildElements;
		/// <summary>
		/// Passed to every child created by this wrapper, so one transform applies to the whole
		/// subtree.
		/// </summary>
		Func<Rectangle, Rectangle> Transform;
		protected DxHtmlBaseAccessible(DxHtmlElement element, Func<Rectangle, Rectangle> transform = null) {
			this.Element = element;
			// CustomInfo reads the ARIA attributes of the same element, so markup can supply the
			// name, description and role.
			this.CustomInfo = new DxHtmlCustomInfo(Element);
			this.ChildElements = new List<DxHtmlElementBase>();
			Transform = transform;
		}

		public override Rectangle ClientBounds {
			get {
				if(Element == null)
					return Rectangle.Empty;
				Rectangle bounds = Element.ViewInfo.AbsoluteBounds;
				if(Transform == null) return bounds;
				return Transform(bounds);
			}
		}

		protected override ChildrenInfo GetChildrenInfo() {
			var childrenInfo = new ChildrenInfo();
			if(this.Element == null)
				return childrenInfo;
			this.ChildElements.Clear();
			GetChildElements(this.Element);

			// Only the count is reported here; the wrappers themselves are created later from
			// ChildElements.
			childrenInfo["children"] = this.ChildElements.Count;
			return childrenInfo;
		}
		/// <summary>
		/// Depth-first walk. An accessible child is added and its own subtree is left to that
		/// child's wrapper, while a non-accessible child is looked through. For example, a div
		/// without an id that wraps two img elements contributes both images directly.
		/// </summary>
		void GetChildElements(DxHtmlElementBase element) {
			for(int i = 0; i < element.ChildNodes.Count; i++) {
				DxHtmlElementBase child = element.ChildNodes[i] as DxHtmlElementBase;
				if(child != null) {
					if(IsAccessible(child))
						this.ChildElements.Add(child);
					else
						GetChildElements(child);
				}
			}
		}
		protected bool IsAccessible(DxHtmlElementBase element) {
			// Hidden elements are not exposed themselves, but GetChildElements still descends into
			// their children.
			if(!element.ViewInfo.IsDisplayed || !element.ViewInfo.IsVisible)
				return false;
			return element is DxHtmlRootElement || element is DxHtmlAnchorElement || element is DxHtmlImageElement
				|| element is DxHtmlInputElement || element is DxHtmlOrderedListCore || element is DxHtmlParagraphElement
				|| ((element is DxHtmlTextElementBase) && (element as DxHtmlTextElementBase).NodeType != DxHtmlNodeType.Element) 
				|| (element is DxHtmlElement && ((!string.IsNullOrEmpty((element as DxHtmlElement).Id))
					|| ((element as DxHtmlElement).GetAttribute("aria-label") != null)
					|| ((element as DxHtmlElement).GetAttribute("role") != null)));
		}
		/// <summary>
		/// True for nodes that are neither comments nor elements.
		/// </summary>
		protected bool IsAccessible(DxHtmlNode node) {
			return node.NodeType != DxHtmlNodeType.Comment && node.NodeType != DxHtmlNodeType.Element;
		}
		protected override void OnChildrenCountChanged() {
			base.OnChildrenCountChanged();
			if(this.ChildElements != null) {
				foreach(DxHtmlElementBase element in ChildElements) {
					base.AddChild(CreateDxHtmlAccessible(element, Transform));
				}
			}
		}

		/// <summary>
		/// Checks run from specific types to the DxHtmlElement catch-all, so an element that
		/// matches several checks gets the first matching wrapper; any other element type yields
		/// null.
		/// </summary>
		static BaseAccessible CreateDxHtmlAccessible(DxHtmlElementBase element, Func<Rectangle, Rectangle> transform = null) {
			if(element is DxHtmlRootElement) return new DxHtmlRootElementAccessible(element as DxHtmlRootElement, transform);
			if(element is DxHtmlAnchorElement) return new DxHtmlAnchorElementAccessible(element as DxHtmlAnchorElement, transform);
			if(element is DxHtmlImageElement) return new DxHtmlImageElementAccessible(element as DxHtmlImageElement, transform);
			if(element is DxHtmlInputElement) return new DxHtmlInputElementAccessible(element as DxHtmlInputElement, transform);
			if(element is DxHtmlOrderedListCore) return new DxHtmlListElementAccessible(element as DxHtmlOrderedListCore, transform);
			if(element is DxHtmlParagraphElement) return new DxHtmlParagraphElementAccessible(element as DxHtmlParagraphElement, transform);
			if(element is DxHtmlTextElement) return new DxHtmlTextElementAccessible(element as DxHtmlTextElement, transform);
			if(element is DxHtmlElement) return new DxHtmlElementAccessible(element as DxHtmlElement, transform);
			return null;
		}

		public static BaseAccessible CreateDxHtmlAccessible(IDxHtmlClient htmlClient, Func<Rectangle, Rectangle> transform = null) {
			return CreateDxHtmlAccessible(htmlClient.Element, transform);
		}

		protected override AccessibleStates GetState() {
			AccessibleStates state = base.GetState();
			if(this.Element == null)
				return state;
			if(this.Element.IsFocusable)
				state |= AccessibleStates.Focusable;
			// Focused is added only when this element is the root's active element.
			if(this.Element == this.Element.RootElement.ActiveElement)
				state |= AccessibleStates.Focused;
			return state;
		}
		protected override string GetName() {
			if(Element == null) return string.Empty;
			return Element.Id;
		}
		protected override string GetAutomationId() {
			if(!string.IsNullOrEmpty(Element?.Id))
				return Element.Id;
			return base.GetAutomationId();
		}
		/// <summary>
		/// Elements without an id get role None, and elements with an id get Pane.
		/// </summary>
		protected override AccessibleRole GetRole() {
			AccessibleRole role = AccessibleRole.None;
			if(Element == null) return role;
			if(!String.IsNullOrEmpty(Element.Id))
				role = AccessibleRole.Pane; 
			return role;
		}

		public override void Dispose() {
			base.Dispose();
			// Clearing the references makes later calls return empty bounds, no children and role
			// None through the null checks.
			this.Element = null;
			this.ChildElements = null;
		}
		protected override object GetPatternProvider(AutomationPattern pattern) {
			// Returns this wrapper for Invoke, so invoking it runs DoDefaultAction below.
			if(pattern == AutomationPattern.Invoke) return this;
			return base.GetPatternProvider(pattern);
		}
		protected override string GetDefaultAction() {
			return "Press";
		}
		protected override void DoDefaultAction() {
			if(Element == null) return;
			// Activation is routed through the root's callback as if the element had been clicked.
			Element.RootElement.Callback.OnClick(Element);
		}
	}
	/// <summary>
	/// Wrapper for the document root. It reports role Document and has no default action, so
	/// invoking it does nothing.
	/// </summary>
	public class DxHtmlRootElementAccessible : DxHtmlBaseAccessible {
		public DxHtmlRootElementAccessible(DxHtmlRootElement element, Func<Rectangle, Rectangle> transform = null) : base(element, transform) {
			
		}
		protected override AccessibleRole GetRole() {
			if(this.Element == null)
				return AccessibleRole.None;
			return AccessibleRole.Document;
		}

		protected override string GetDefaultAction() {
			return null;
		}
		protected override void DoDefaultAction() {
			
		}		
	}
	public class DxHtmlElementAccessible : DxHtmlBaseAccessible {
		public DxHtmlElementAccessible(DxHtmlElement element, Func<Rectangle, Rectangle> transform = null) : base(element, transform) {
		}
		/// <summary>
		/// The reverse of the base rule: an element with an id gets Default, and one without gets
		/// Pane.
		/// </summary>
		protected override AccessibleRole GetRole() {
			AccessibleRole role = AccessibleRole.None;
			if(this.Element == null) return role;
			if(!String.IsNullOrEmpty(this.Element.Id))
				return AccessibleRole.Default;
			return AccessibleRole.Pane;
		}
	}
	public class DxHtmlAnchorElementAccessible : DxHtmlBaseAccessible {
		DxHtmlAnchorElement AnchorElement { get { return base.Element as DxHtmlAnchorElement; } }
		Func<Rectangle, Rectangle> Transform;
		public DxHtmlAnchorElementAccessible(DxHtmlAnchorElement element, Func<Rectangle, Rectangle> transform = null) : base(element, transform) {
			this.Transform = transform;
			
		}

		/// <summary>
		/// Bounds come from a hit test at the anchor's location, using the combined bounds of its
		/// containing element rather than the anchor's own bounds.
		/// </summary>
		public override Rectangle ClientBounds {
			get {
				if(((DxHtmlElementBase)AnchorElement)?.ViewInfo == null)
					return Rectangle.Empty;
				DxHtmlHitInfo info = new DxHtmlHitInfo(Element.RootElement, Element, this.AnchorElement.ViewInfo.Location);
				Rectangle bounds = info.ContainerElementBoundsCombined;
				if(Transform == null) return bounds;
				return Transform(bounds);
			}
		}

		protected override AccessibleRole GetRole() {
			return AccessibleRole.Link;
		}
		protected override string GetName() {
			string name = string.Empty;
			// The name is the text of the first child when that child is a text element, such as
			// "Help" for an anchor whose content is Help; otherwise the id is used.
			if(this.AnchorElement != null && this.AnchorElement.ChildNodes.Count > 0) {
				DxHtmlTextElement element = this.AnchorElement.ChildNodes[0] as DxHtmlTextElement;
				if(element != null)
					name = element.Text;
			}
			if(string.IsNullOrEmpty(name))
				name = this.Element?.Id;
			return name;
		}
	}

	public class DxHtmlImageElementAccessible : DxHtmlBaseAccessible {
		DxHtmlImageElement ImageElement { get { return base.Element as DxHtmlImageElement; } }
		public DxHtmlImageElementAccessible(DxHtmlImageElement element, Func<Rectangle, Rectangle> transform = null) : base(element, transform) {
		}

		protected override AccessibleRole GetRole() {
			return AccessibleRole.Graphic;
		}

		/// <summary>
		/// Uses the alt text and falls back to the id.
		/// </summary>
		protected override string GetName() {
			string name = this.ImageElement?.Alt;
			if(string.IsNullOrEmpty(name))
				name = this.Element?.Id;
			return name;
		}
	}
	public class DxHtmlInputElementAccessible : DxHtmlBaseAccessible {
		DxHtmlInputElement InputElement { get { return base.Element as DxHtmlInputElement; } }
		public DxHtmlInputElementAccessible(DxHtmlInputElement element, Func<Rectangle, Rectangle> transform = null) : base(element, transform) {
		}
		/// <summary>
		/// Reports one "edit" child only when the input hosts a real control through
		/// DxHtmlControlWrapper.
		/// </summary>
		protected override ChildrenInfo GetChildrenInfo() {
			var childrenInfo = new ChildrenInfo();
			if(this.InputElement == null)
				return childrenInfo;
			var control = this.InputElement.InputControl as Internal.DxHtmlControlWrapper;
			if(control != null && control.Control != null)
				childrenInfo["edit"] = 1;
			return childrenInfo;
		}
		protected override void OnChildrenCountChanged() {
			base.OnChildrenCountChanged();
			if(InputElement == null) return;
			var control = this.InputElement.InputControl as Internal.DxHtmlControlWrapper;
			if(control != null && control.Control != null) {
				// The hosted control is exposed through its own standard accessibility object.
				base.AddChild(new StandardAccessible(control.Control));
				return;
			}
		}
		protected override string GetName() {
			string name = this.InputElement?.Alt;
			if(string.IsNullOrEmpty(name))
				name = this.Element?.Id;
			return name;
		}
	}
	public class DxHtmlListElementAccessible : DxHtmlBaseAccessible {
		public DxHtmlListElementAccessible(DxHtmlOrderedListCore element, Func<Rectangle, Rectangle> transform = null) : base(element, transform) {
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.List;
		}
	}
	public class DxHtmlParagraphElementAccessible : DxHtmlBaseAccessible {
		DxHtmlParagraphElement ParagraphElement { get { return base.Element as DxHtmlParagraphElement; } }
		public DxHtmlParagraphElementAccessible(DxHtmlParagraphElement element, Func<Rectangle, Rectangle> transform = null) : base(element, transform) {
		}

		protected override AccessibleRole GetRole() {
			return AccessibleRole.StaticText;
		}
	}
	/// <summary>
	/// Wraps a text element directly on BaseAccessible, so it has no children and no ARIA custom
	/// info, and its name is the rendered text.
	/// </summary>
	public class DxHtmlTextElementAccessible: BaseAccessible {
		DxHtmlTextElement Element;
		Func<Rectangle, Rectangle> Transform;
		Html.ViewInfo.DxHtmlTextElementInfo ViewInfo { get { return (Html.ViewInfo.DxHtmlTextElementInfo)Element?.ViewInfo; } }
		public DxHtmlTextElementAccessible(DxHtmlTextElement element, Func<Rectangle, Rectangle> transform = null) {
			this.Element = element;
			this.Transform = transform;
		}
		/// <summary>
		/// Uses the same hit-test approach as the anchor wrapper.
		/// </summary>
		public override Rectangle ClientBounds {
			get {
				if(this.ViewInfo == null)
					return Rectangle.Empty;
				DxHtmlHitInfo info = new DxHtmlHitInfo(Element.RootElement, Element, this.ViewInfo.Location);
				Rectangle bounds = info.ContainerElementBoundsCombined;
				if(Transform != null) return Transform(info.ContainerElementBoundsCombined);
				return bounds;
			}
		}
		protected override AccessibleRole GetRole() {
			return AccessibleRole.StaticText;
		}
		protected override string GetName() {
			if(this.ViewInfo == null) return null;
			return this.ViewInfo.Text;
		}
		public override void Dispose() {
			base.Dispose();
			this.Element = null;
		}
	}
}
