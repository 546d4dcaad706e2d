/*
 * A sealed bread-crumb behavior whose constructor writes the edit control, the display and value
 * member names, and an events holder into its properties in one BeginUpdate/EndUpdate batch.
 * Create builds it through the shared behavior factory.
 */
using System;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;

namespace CYMENEX.XtraEditors.Behaviors {
	#region BreadCrumb
	public sealed class BreadCrumbBehavior : BreadCrumbBehaviorBase<IBreadCrumbBehaviorSource, BreadCrumbBehaviorProperties> {
		public BreadCrumbBehavior(Type breadCrumbBehaviorType, BreadCrumbEdit breadCrumb = null, string displayMember = "", string valueMember = "", BreadCrumbEvents events = null) : base(breadCrumbBehaviorType) {
			Properties.BeginUpdate();
			Properties.BreadCrumbControl = breadCrumb;
			Properties.DisplayMember = displayMember;
			Properties.ValueMember = valueMember;
			// A null events argument is replaced, so the add and remove of CustomItemContents on
			// the base class always reach a real holder.
			Properties.Events = events ?? new BreadCrumbEvents();
			Properties.EndUpdate();
		}
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Advanced)]		
		public static BreadCrumbBehavior Create(Type dragDropBehaviorSourceType, BreadCrumbEdit breadCrumb = null, string displayMember = "", string valueMember = "", BreadCrumbEvents events = null) {
			// The array lists the constructor's arguments after the type, in the same order.
			return (BreadCrumbBehavior)Utils.Behaviors.Behavior.Create(typeof(BreadCrumbBehavior), dragDropBehaviorSourceType, new object[] { breadCrumb, displayMember, valueMember, events });
		}
		BreadCrumbEdit BreadCrumb { get { return Properties.BreadCrumbControl; } } 
		protected override Utils.Behaviors.Behavior Clone() {
			// The clone keeps only the source type, so its properties take the constructor
			// defaults: no control, empty member names and a fresh events holder.
			return new BreadCrumbBehavior(BehaviorSourceType);
		}
		protected override Utils.Behaviors.BehaviorProperties CreateProperties() {
			return new BreadCrumbBehaviorProperties();
		}
	}
	#endregion
}
