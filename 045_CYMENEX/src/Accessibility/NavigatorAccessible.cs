/*
 * Exposes a navigator control as a Client whose Value is the text from its view info. It has one
 * child for each standard button, followed by one for each custom button. Each
 * NavigatorButtonAccessible keeps the navigator and its button. It clicks through the navigator's
 * ButtonsCore.DoClick and takes its bounds from the button's view info. Its Invisible and
 * Unavailable states come from the button's Visible and ViewInfoEnabled flags.
 */
using System;
using System.Windows.Forms;
using CYMENEX.XtraEditors;
using System.Drawing;

namespace CYMENEX.Accessibility
{
	public class NavigatorAccessible : BaseControlAccessible
	{
		public NavigatorAccessible(CYMENEX.XtraEditors.NavigatorBase owner) : base(owner) { }

		public new CYMENEX.XtraEditors.NavigatorBase Control { get { return base.Control as CYMENEX.XtraEditors.NavigatorBase; } }

		public override string Value
		{
			get
			{
				return Control.ViewInfo.GetText();
			}
		}

		protected override ChildrenInfo GetChildrenInfo()
		{
			// The count is the sum of both collections, matching the children added in
			// OnChildrenCountChanged.
			return new ChildrenInfo(ChildType.Button, Control.ButtonsCore.ButtonCollection.Count + Control.ButtonsCore.CustomButtons.Count);
		}

		protected override void OnChildrenCountChanged()
		{
			// Standard buttons come first and custom buttons after them, and this order fixes each
			// child's index.
			foreach(NavigatorButtonBase item in Control.ButtonsCore.ButtonCollection)
			{
				AddChild(new NavigatorButtonAccessible(Control, item));
			}
			foreach(NavigatorButtonBase item in Control.ButtonsCore.CustomButtons)
			{
				AddChild(new NavigatorButtonAccessible(Control, item));
			}
		}

		protected override AccessibleRole GetRole()
		{
			return AccessibleRole.Client;
		}

		protected class NavigatorButtonAccessible : ButtonAccessible
		{
			private NavigatorBase owner;
			private NavigatorButtonBase button;

			public NavigatorButtonAccessible(CYMENEX.XtraEditors.NavigatorBase owner, CYMENEX.XtraEditors.NavigatorButtonBase button)
			{
				this.owner = owner;
				this.button = button;
			}
			/// <summary>
			/// The owner reported here is the button itself, not the navigator.
			/// </summary>
			public override object GetOwner()
			{
				return button;
			}

			CYMENEX.XtraEditors.NavigatorBase Owner { get { return owner; } }
			CYMENEX.XtraEditors.NavigatorButtonBase Button { get { return button; } }

			protected override void DoDefaultAction()
			{
				Owner.ButtonsCore.DoClick(button);
			}

			protected override string GetName()
			{
				// The name comes from the button's hint text and is null when there is no button.
				return button?.ViewInfoHint;
			}
			protected override string GetDefaultAction()
			{
				// There is no default action while the view info shows the button as disabled.
				if(!button.ViewInfoEnabled) return null;
				return base.GetDefaultAction();
			}
			protected override AccessibleStates GetState()
			{
				if(button == null) return AccessibleStates.Unavailable;
				else
				{
					AccessibleStates res = AccessibleStates.Default;
					if(!button.Visible)
						res |= AccessibleStates.Invisible;
					if(!button.ViewInfoEnabled)
						res |= AccessibleStates.Unavailable;
					return res;
				}
			}
			public override Rectangle ClientBounds
			{
				get
				{
					// Empty bounds are returned when there is no navigator or no view info for
					// this button.
					var res = Owner?.ButtonsCore.ViewInfo.GetButtonViewInfo(button);
					if(res == null)
						return Rectangle.Empty;
					return res.Bounds;
				}
			}
		}
	}
}
