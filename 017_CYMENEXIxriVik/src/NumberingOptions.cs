/*
 * Holds four list-capability settings for numbering, each starting at Default; a setter that
 * changes a value raises a change notification carrying the old and new values. The public
 * Bulleted, Simple and MultiLevel getters pass through GetCapabilityObsoleteProperty, so an
 * AnyType other than Enabled or Default overrides all three. The Allowed flags then count Default
 * and Enabled as permitted. CopyFrom writes the fields directly without notifications, while
 * Assign goes through the setters and so notifies for each changed value.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik {
	#region NumberingOptions
	[ComVisible(true)]
	public class NumberingOptions : RichEditNotificationOptions {
		#region fields
		DocumentCapability bulleted = DocumentCapability.Default;
		DocumentCapability simple = DocumentCapability.Default;
		DocumentCapability multiLevel = DocumentCapability.Default;
		DocumentCapability anyType = DocumentCapability.Default;
		#endregion
		#region properties
		[DescriptionAttribute("Gets or sets the availability of operations with bulleted lists in the document.")]
		[DefaultValueAttribute(DocumentCapability.Default)]
		[NotifyParentPropertyAttribute(true)]
		public virtual DocumentCapability Bulleted {
			get { return GetCapabilityObsoleteProperty(bulleted); }
			// Returns early on an unchanged value so no notification fires. The previous value is
			// captured before the field is overwritten so OnChanged receives both.
			set {
				if (bulleted == value)
					return;
				DocumentCapability prevValue = bulleted;
				bulleted = value;
				OnChanged("Bulleted", prevValue, value);
			}
		}
		[DescriptionAttribute("Gets or sets the availability of operations with simple numbered lists in the document.")]
		[DefaultValueAttribute(DocumentCapability.Default)]
		[NotifyParentPropertyAttribute(true)]
		public virtual DocumentCapability Simple {
			get { return GetCapabilityObsoleteProperty(simple); }
			set {
				if (simple == value)
					return;
				DocumentCapability prevValue = simple;
				simple = value;
				OnChanged("Simple", prevValue, value);
			}
		}
		[DescriptionAttribute("Gets or sets the availability of operations with multilevel lists in the document.")]
		[DefaultValueAttribute(DocumentCapability.Default)]
		[NotifyParentPropertyAttribute(true)]
		public virtual DocumentCapability MultiLevel {
			get { return GetCapabilityObsoleteProperty(multiLevel); }
			set {
				if (multiLevel == value)
					return;
				DocumentCapability prevValue = multiLevel;
				multiLevel = value;
				OnChanged("MultiLevel", prevValue, value);
			}
		}
		[DescriptionAttribute("")]
		[DefaultValueAttribute(DocumentCapability.Default)]
		[NotifyParentPropertyAttribute(true)]
		internal virtual DocumentCapability AnyType {
			// Returns the raw field, unlike the three public getters, because it is the value they
			// consult.
			get { return anyType; }
			set {
				if (anyType == value)
					return;
				DocumentCapability prevValue = anyType;
				anyType = value;
				OnChanged("AnyType", prevValue, value);
			}
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool BulletedAllowed {
			get { return IsAllowed(Bulleted); }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool SimpleAllowed {
			get { return IsAllowed(Simple); }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool MultiLevelAllowed {
			get { return IsAllowed(MultiLevel); }
		}
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		internal bool AnyTypeAllowed {
			get { return IsAllowed(AnyType); }
		}
		#endregion
		/// <summary>
		/// Default counts as allowed, so an untouched option permits its operations; any value
		/// other than Default or Enabled denies them.
		/// </summary>
		bool IsAllowed(DocumentCapability option) {
			return (option == DocumentCapability.Default) || (option == DocumentCapability.Enabled);
		}
		/// <summary>
		/// With AnyType at Enabled or Default, the stored capability is returned as is. With any
		/// other AnyType value, that value replaces the stored capability for every public list
		/// kind.
		/// </summary>
		DocumentCapability GetCapabilityObsoleteProperty(DocumentCapability capability) {
			if (AnyType == DocumentCapability.Enabled || AnyType == DocumentCapability.Default) return capability;
			return AnyType;
		}
		/// <summary>
		/// Reads through the source's public getters, so an overriding AnyType is baked into the
		/// copied bulleted, simple and multiLevel fields.
		/// </summary>
		public void CopyFrom(NumberingOptions numberingOptions) {
			this.bulleted = numberingOptions.Bulleted;
			this.simple = numberingOptions.Simple;
			this.multiLevel = numberingOptions.MultiLevel;
			this.anyType = numberingOptions.AnyType;
		}
		protected internal override void ResetCore() {
			bulleted = DocumentCapability.Default;
			multiLevel = DocumentCapability.Default;
			simple = DocumentCapability.Default;
			anyType = DocumentCapability.Default;
		}
		/// <summary>
		/// AnyType is assigned last, but the three earlier reads already reflect the source's
		/// AnyType override through its getters.
		/// </summary>
		public override void Assign(CYMENEX.Utils.Controls.BaseOptions options) {
			base.Assign(options);
			NumberingOptions engineOptions = options as NumberingOptions;
			if (engineOptions != null) {
				Bulleted = engineOptions.Bulleted;
				MultiLevel = engineOptions.MultiLevel;
				Simple = engineOptions.Simple;
				AnyType = engineOptions.AnyType;
			}
		}
	}
	#endregion
}
