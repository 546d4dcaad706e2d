/*
 * Abstract base for ruler settings that keeps one visibility value and reports each change through
 * OnChanged with the old and new value. ResetCore sets it back to Auto, and concrete rulers derive
 * from this class.
 */
using CYMENEX.Utils.Serializing;
using CYMENEX.Data;
using CYMENEX.Office.Core;
using CYMENEX.Pdf.Core;
using CYMENEX.Printing.Core;
using CYMENEX.Drawing;
using System.ComponentModel;
using System.Runtime.InteropServices;
namespace CYMENEX.IxriVik {
	#region RulerOptions
	[
	ComVisible(true),
	]
	public abstract class RulerOptions : RichEditNotificationOptions {
		#region Fields
		const RichEditRulerVisibility defaultVisibility = RichEditRulerVisibility.Auto;
		RichEditRulerVisibility visibility;
		#endregion
		#region Properties
		[DefaultValue(RichEditRulerVisibility.Auto)]
		[Description("Gets or sets whether the ruler is shown.")]
		[NotifyParentProperty(true)]
		[XtraSerializableProperty]
		public virtual RichEditRulerVisibility Visibility {
			get { return visibility; }
			set {
				if (visibility == value) return;
				RichEditRulerVisibility prevVisibility = visibility; 
				visibility = value;
				OnChanged("Visibility", prevVisibility, value);
			}
		}
		#endregion
		protected internal override void ResetCore() {
			Visibility = RichEditRulerVisibility.Auto;
		}
	}
	#endregion
}
