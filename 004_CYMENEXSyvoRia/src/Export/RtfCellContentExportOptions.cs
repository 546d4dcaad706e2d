/*
 * Holds settings for exporting cell content to RTF. IgnoreDisplayFormat starts false, matching its
 * DefaultValue attribute.
 */
#region Using Directives
using System.ComponentModel;
#endregion
namespace CYMENEX.SyvoRia.Export {
	public class RtfCellContentExportOptions {
		#region Options
		[Description("Gets or sets whether to ignore the display format when exporting cell content to RTF.")]
		[DefaultValue(false)]
		public bool IgnoreDisplayFormat { get; set; } = false;
		#endregion
	}
}
