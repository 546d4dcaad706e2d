/*
 * Describes one choice in a radio group: a value, a caption, an enabled flag, an accessible name
 * and a free tag. Setting Value, Description, Enabled or AccessibleName to a different value
 * raises Changed, which an owning collection can subscribe to. Changing Tag raises nothing. Clone
 * copies all five fields into a new item that has no subscribers.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using CYMENEX.Utils;
using CYMENEX.Utils.Editors;

namespace CYMENEX.XtraEditors.Controls {
	[TypeConverter("CYMENEX.XtraEditors.Design.RadioGroupItemTypeConverter, CYMENEX.XtraEditors.Design, Culture=neutral")]
	public class RadioGroupItem : ICloneable {
		object _value;
		object _tag;
		string description;
		string accessibleName;
		bool enabled;
		public event EventHandler Changed;
		/// <summary>
		/// The default item has a null value and an empty caption, and it is enabled.
		/// </summary>
		public RadioGroupItem() : this((object)null, string.Empty, true) { }
		public RadioGroupItem(object value, [Localizable(true)]string description) : this(value, description, true) { }
		public RadioGroupItem(object value, [Localizable(true)]string description, bool enabled) : this(value, description, enabled, null) { }
		public RadioGroupItem(object value, [Localizable(true)]string description, bool enabled, object tag)
			: this(value, description, enabled, tag, null) {
		}
		public RadioGroupItem(object value, [Localizable(true)]string description, bool enabled, object tag, string accessibleName) {
			this._value = value;
			this._tag = tag;
			// The caption is never null: null becomes an empty string here and in the Description
			// setter.
			this.description = description == null ? string.Empty : description;
			this.enabled = enabled;
			this.accessibleName = accessibleName;
		}
		[Description("Gets or sets the value associated with the current item."), Editor(typeof(UIObjectEditor), typeof(UITypeEditor)), DXCategory("Data")]
		public virtual object Value {
			get { return _value; }
			set {
				// This compares object references, so two separately boxed equal values, such as
				// two boxed 1s, count as a change and raise Changed.
				if(Value == value) return;
				this._value = value;
				ItemChanged();
			}
		}
		[Description("Gets or sets the item’s caption."), Localizable(true), DXCategory("Appearance")]
		public virtual string Description {
			get { return description; }
			set {
				if(value == null) value = string.Empty;
				if(Description == value) return;
				description = value;
				ItemChanged();
			}
		}
		[DXCategory("Behavior"), Description("Gets or sets whether the item is enabled."), DefaultValue(true)]
		public virtual bool Enabled {
			get { return enabled; }
			set {
				if(Enabled == value) return;
				enabled = value;
				ItemChanged();
			}
		}
		[Description("Gets or sets the object’s name used by accessibility client applications."),
		DefaultValue(null), DXCategory("Accessibility"), Localizable(true)]
		public virtual string AccessibleName {
			get { return accessibleName; }
			set {
				if(AccessibleName == value) return;
				this.accessibleName = value;
				ItemChanged();
			}
		}
		[Description("Gets or sets an object that contains custom data for the current RadioGroupItem object."), DefaultValue(null), DXCategory("Data"), Editor(typeof(UIObjectEditor), typeof(UITypeEditor))]
		public virtual object Tag {
			get { return _tag; }
			// Tag has no change check or notification, so listeners never learn of Tag edits.
			set { _tag = value; }
		}
		public virtual object Clone() {
			return new RadioGroupItem(Value, Description, Enabled, Tag, AccessibleName);
		}
		protected virtual void ItemChanged() {
			if(Changed != null) Changed(this, EventArgs.Empty);
		}
		public override string ToString() {
			// With an empty caption this falls back to object.ToString, which gives the type name.
			if(Description != string.Empty) return Description;
			return base.ToString();
		}
	}
}
