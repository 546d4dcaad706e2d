/*
 * Keeps a context item's placement as two parts, a panel and a position within it, and reports
 * each real change to the owning item through OnItemChanged with the property name, old value and
 * new value. The Alignment getter combines the pair into one ContextItemAlignment value, and
 * CheckAlignment splits such a value back into the pair. CheckAlignment assigns Position before
 * Panel, so the owner can be notified twice and briefly sees the new position with the old panel.
 * Top and Near are the defaults shared by the constructor, the DefaultValue attributes,
 * ShouldSerialize and Reset.
 */
using System.Drawing.Design;
using System.ComponentModel;
using CYMENEX.Utils.Serializing;
using System.Security.Permissions;
using CYMENEX.Utils.Controls;
using CYMENEX.XtraEditors;
namespace CYMENEX.Utils {
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class ContextItemAlignmentOptions : BaseOptions {
		/// <summary>
		/// Item notified on each change; it must be non-null before a setter receives a different
		/// value, because the setters call it without a check.
		/// </summary>
		private readonly ContextItem owner;
		private ContextItemPanel panel;
		private ContextItemPosition position;
		public ContextItemAlignmentOptions(ContextItem owner) : this(owner, ContextItemPanel.Top, ContextItemPosition.Near) { }
		/// <summary>
		/// Fields are assigned directly, so construction raises no change notification.
		/// </summary>
		public ContextItemAlignmentOptions(ContextItem owner, ContextItemPanel panel, ContextItemPosition position) {
			this.owner = owner;
			this.panel = panel;
			this.position = position;
		}
		[DXCategory("Layout"), Description(""), DefaultValue(ContextItemPanel.Top), XtraSerializableProperty,
		Editor("CYMENEX.XtraEditors.Design.ContextButtonsAlignmentUITypeEditor, CYMENEX.XtraEditors.Design, Culture=neutral", typeof(UITypeEditor))]
		public ContextItemPanel Panel {
			get { return panel; }
			set {
				// Assigning the current value returns early, so the owner hears only about real
				// changes.
				if (Panel == value) return;
				ContextItemPanel oldPanel = Panel;
				panel = value;
				Owner.OnItemChanged("Panel", oldPanel, Panel);
			}
		}
		[DXCategory("Layout"), Description(""), DefaultValue(ContextItemPosition.Near), XtraSerializableProperty]
		public ContextItemPosition Position {
			get { return position; }
			set {
				if (Position == value) return;
				ContextItemPosition oldPosition = Position;
				position = value;
				Owner.OnItemChanged("Position", oldPosition, Position);
			}
		}
		/// <summary>
		/// For example, NearBottom gives Position Far and Panel Left, and the Alignment getter maps
		/// Left with Far back to NearBottom.
		/// </summary>
		protected internal void CheckAlignment(ContextItemAlignment alignment) {
			Position = GetPositionByAlignment(alignment);
			Panel = GetPanelByAlignment(alignment);
		}
		/// <summary>
		/// The panel picks a group of three results and the position picks one inside it; for the
		/// Left and Right panels, Near, Center and Far become top, centre and bottom.
		/// </summary>
		protected internal ContextItemAlignment Alignment {
			get {
				switch(Panel) {
					case ContextItemPanel.Top:
						if(Position == ContextItemPosition.Near) return ContextItemAlignment.TopNear;
						else if(Position == ContextItemPosition.Center) return ContextItemAlignment.MiddleTop;
						else if(Position == ContextItemPosition.Far) return ContextItemAlignment.TopFar;
						break;
					case ContextItemPanel.Bottom:
						if(Position == ContextItemPosition.Near) return ContextItemAlignment.BottomNear;
						else if(Position == ContextItemPosition.Center) return ContextItemAlignment.MiddleBottom;
						else if(Position == ContextItemPosition.Far) return ContextItemAlignment.BottomFar;
						break;
					case ContextItemPanel.Center:
						if(Position == ContextItemPosition.Near) return ContextItemAlignment.CenterNear;
						else if(Position == ContextItemPosition.Center) return ContextItemAlignment.Center;
						else if(Position == ContextItemPosition.Far) return ContextItemAlignment.CenterFar;
						break;
					case ContextItemPanel.Left:
						if(Position == ContextItemPosition.Near) return ContextItemAlignment.NearTop;
						else if(Position == ContextItemPosition.Center) return ContextItemAlignment.NearCenter;
						else if(Position == ContextItemPosition.Far) return ContextItemAlignment.NearBottom;
						break;
					case ContextItemPanel.Right:
						if(Position == ContextItemPosition.Near) return ContextItemAlignment.FarTop;
						else if(Position == ContextItemPosition.Center) return ContextItemAlignment.FarCenter;
						else if(Position == ContextItemPosition.Far) return ContextItemAlignment.FarBottom;
						break;
				}
				// Reached when Panel or Position holds a value outside the listed enum members.
				return ContextItemAlignment.NearTop;
			}
		}
		/// <summary>
		/// Unlisted alignments, such as CenterNear, Center and CenterFar, fall through to the
		/// Center panel.
		/// </summary>
		private ContextItemPanel GetPanelByAlignment(ContextItemAlignment alignment) {
			switch(alignment) {
				case ContextItemAlignment.TopNear:
				case ContextItemAlignment.TopFar:
				case ContextItemAlignment.MiddleTop:
					return ContextItemPanel.Top;
				case ContextItemAlignment.BottomNear:
				case ContextItemAlignment.BottomFar:
				case ContextItemAlignment.MiddleBottom:
					return ContextItemPanel.Bottom;
				case ContextItemAlignment.NearBottom:
				case ContextItemAlignment.NearTop:
				case ContextItemAlignment.NearCenter:
					return ContextItemPanel.Left;
				case ContextItemAlignment.FarBottom:
				case ContextItemAlignment.FarTop:
				case ContextItemAlignment.FarCenter:
					return ContextItemPanel.Right;
			}
			return ContextItemPanel.Center;
		}
		/// <summary>
		/// Middle and centre alignments such as MiddleTop or NearCenter are not listed and fall
		/// through to the Center position.
		/// </summary>
		private ContextItemPosition GetPositionByAlignment(ContextItemAlignment alignment) {
			switch(alignment) {
				case ContextItemAlignment.TopNear:
				case ContextItemAlignment.BottomNear:
				case ContextItemAlignment.NearTop:
				case ContextItemAlignment.FarTop:
				case ContextItemAlignment.CenterNear:
					return ContextItemPosition.Near;
				case ContextItemAlignment.TopFar:
				case ContextItemAlignment.BottomFar:
				case ContextItemAlignment.NearBottom:
				case ContextItemAlignment.FarBottom:
				case ContextItemAlignment.CenterFar:
					return ContextItemPosition.Far;
			}
			return ContextItemPosition.Center;
		}
		/// <summary>
		/// True only when the options differ from the Top and Near defaults, so default placement
		/// is not written out.
		/// </summary>
		protected internal bool ShouldSerialize() {
			if(Panel != ContextItemPanel.Top) return true;
			if(Position != ContextItemPosition.Near) return true;
			return false;
		}
		/// <summary>
		/// Goes through the property setters, so each value that differs from its default still
		/// notifies the owner.
		/// </summary>
		public override void Reset() {
			Panel = ContextItemPanel.Top;
			Position = ContextItemPosition.Near;
		}
		protected ContextItem Owner { get { return owner; } }
	}
}
