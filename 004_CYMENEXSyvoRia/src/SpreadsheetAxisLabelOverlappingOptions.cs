using System.ComponentModel;
using System.Runtime.InteropServices;

namespace CYMENEX.SyvoRia;
/// <summary>
/// Defines options used when overlap resolution algorithms are applied to adjacent axis labels. 
/// </summary>
[ComVisible(true)]
public class SpreadsheetAxisLabelOverlappingOptions : SpreadsheetNotificationOptions {
	bool allowHide;
	bool allowRotate;
	bool allowStagger;
	int minIndent;
	/// <summary>
	/// Gets or sets a value indicating whether to hide axis labels when resolving overlapping labels.
	/// </summary>
	/// <value>
	/// <b>true</b> to hide an axis label; otherwise, <b>false</b>.
	/// </value>
	[
	Description("Gets or sets a value indicating whether to hide axis labels when resolving overlapping labels."),
	DefaultValue(true)        ,
	NotifyParentProperty(true)
    ]
	public bool AllowHide {
		get { return allowHide; }
		set {
			// Equal assignments return early, so listeners only hear about real changes.
			if(allowHide == value) return;
			allowHide = value;
			// The value just changed, so the previous value is always the negation of the new one.
			OnChanged<bool>("AllowHide", !value, value);
		}
	}
	/// <summary>
	/// Gets or sets a value indicating whether to rotate axis labels when resolving overlapping labels.
	/// </summary>
	/// <value>
	/// <b>true</b> to rotate a axis label; otherwise, <b>false</b>.
	/// </value>
	[
	Description("Gets or sets a value indicating whether to rotate axis labels when resolving overlapping labels."),
	DefaultValue(true)        ,
	NotifyParentProperty(true)
    ]
	public bool AllowRotate {
		get { return allowRotate; }
		set {
			if(allowRotate == value) return;
			allowRotate = value;
			OnChanged<bool>("AllowRotate", !value, value);
		}
	}
	/// <summary>
	/// Gets or sets a value indicating whether to stagger axis labels when resolving overlapping labels.
	/// </summary>
	/// <value>
	/// <b>true</b> to stagger an axis label; otherwise, <b>false</b>.
	/// </value>
	[
	Description("Gets or sets a value indicating whether to stagger axis labels when resolving overlapping labels."),
	DefaultValue(true)        ,
	NotifyParentProperty(true)
    ]
	public bool AllowStagger {
		get { return allowStagger; }
		set {
			if(allowStagger == value) return;
			allowStagger = value;
			OnChanged<bool>("AllowStagger", !value, value);
		}
	}
	/// <summary>
	/// Gets or sets the minimum indent between adjacent axis labels when an overlap resolution algorithm is applied to them.
	/// </summary>
	/// <value>The minimum indent.</value>
	[
	Description("Gets or sets the minimum indent between adjacent axis labels when an overlap resolution algorithm is applied to them."),
	DefaultValue(5) ,
	NotifyParentProperty(true)
    ]
	public int MinIndent {
		get { return minIndent; }
		set {
			if(minIndent == value) return;
			// The old value is saved before the field is overwritten, since an int's previous
			// value cannot be derived from the new one.
			int prevValue = minIndent;
			minIndent = value;
			OnChanged<int>("MinIndent", prevValue, value);
		}
	}
	protected internal override void ResetCore() {
		// Assigning through the properties rather than the fields raises a notification for each
		// option that differs from its default.
		AllowHide = true;
		AllowRotate = true;
		AllowStagger = true;
		MinIndent = 5;
	}
	protected internal void CopyFrom(SpreadsheetAxisLabelOverlappingOptions value) {
		// Fields are written directly, so copying raises no change notifications; a null source
		// throws.
		allowHide = value.AllowHide;
		allowRotate = value.AllowRotate;
		allowStagger = value.AllowStagger;
		minIndent = value.MinIndent;
	}
}
