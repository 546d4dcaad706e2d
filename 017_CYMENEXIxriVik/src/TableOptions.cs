/*
 * Holds whether grid lines are shown for table cells that have no borders, as one enum value that
 * defaults to Auto. The setter reports each actual change through OnChanged, and ResetCore sets
 * the value back to Auto.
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
	#region TableOptions
	[
	ComVisible(true),
	]
	public class TableOptions : RichEditNotificationOptions {
		#region Fields
		const RichEditTableGridLinesVisibility defaultGridLinesVisibility = RichEditTableGridLinesVisibility.Auto;
		#endregion
		RichEditTableGridLinesVisibility gridLines;
		#region Properties
		[DefaultValue(RichEditTableGridLinesVisibility.Auto)]
		[Description("Gets or sets whether the boundaries of cells without borders applied, are visible.")]
		[NotifyParentProperty(true)]
		[XtraSerializableProperty]
		public RichEditTableGridLinesVisibility GridLines {
			get { return gridLines; }
			set {
				// Equal assignments return early, so repeated resets raise no notifications.
				if (gridLines == value) return;
				RichEditTableGridLinesVisibility prevGridLinesVisibility = gridLines; 
				gridLines = value;
				OnChanged("GridLines", prevGridLinesVisibility, value);
			}
		}
		#endregion
		protected internal override void ResetCore() {
			GridLines = RichEditTableGridLinesVisibility.Auto;
		}
	}
	#endregion
}
