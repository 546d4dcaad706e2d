/*
 * Holds two spreadsheet print settings on top of the workbook print options: whether the Ribbon
 * preview is used and which content is printed. Each setter returns early on an unchanged value,
 * so OnChanged is raised only for real changes. Reset and copy assign through these setters and
 * then defer to the base class for the inherited settings.
 */
using System.ComponentModel;
using System.Runtime.InteropServices;
using CYMENEX.Utils.Serializing;
namespace CYMENEX.SyvoRia {
	[ComVisible(true)]
	public class SpreadsheetPrintOptions : WorkbookPrintOptions {
		const bool defaultRibbonPreview = true;
#pragma warning disable IDE1006 // Naming Styles
		bool ribbonPreview;
		SpreadsheetPrintContent printContent;
		[Description("Gets or sets a value that specifies whether the Ribbon Print Preview window should be displayed instead of the standard Print Preview form with a Bar UI.")]
		[NotifyParentProperty(true)]
		[DefaultValue(defaultRibbonPreview)]
		[XtraSerializableProperty()]
		public bool RibbonPreview { get { return ribbonPreview; } set {
			// A bool can only change by flipping, so the old value passed to OnChanged is !value.
			if(RibbonPreview == value) return;
			ribbonPreview = value;
			OnChanged("RibbonPreview", !value, value);
		}
		}
		[Description("Specifies spreadsheet content to print/display within the Print Preview.")]
		[NotifyParentProperty(true)]
		[DefaultValue(SpreadsheetPrintContent.Default)]
		[XtraSerializableProperty()]
		public SpreadsheetPrintContent PrintContent {
			get { return printContent; }
			set {
				if(printContent == value) return;
				SpreadsheetPrintContent oldValue = printContent;
				printContent = value;
				OnChanged("PrintContent", oldValue, value);
			}
		}
		/// <summary>
		/// Default resolves to EntireWorkbook; any other value is returned as set.
		/// </summary>
		protected internal SpreadsheetPrintContent ActualPrintContent { get { return PrintContent == SpreadsheetPrintContent.Default ? SpreadsheetPrintContent.EntireWorkbook : PrintContent; } }
#pragma warning restore IDE1006 // Naming Styles
		/// <summary>
		/// Assigning through the properties raises OnChanged only for settings that actually differ
		/// from their defaults before the base settings are reset.
		/// </summary>
		protected internal override void ResetCore() {
			RibbonPreview = defaultRibbonPreview;
			PrintContent = SpreadsheetPrintContent.Default;
			base.ResetCore();
		}
		/// <summary>
		/// value must not be null, since its properties are read before base.CopyFrom; only
		/// differing settings raise OnChanged.
		/// </summary>
		protected internal void CopyFrom(SpreadsheetPrintOptions value) {
			RibbonPreview = value.RibbonPreview;
			PrintContent = value.PrintContent;
			base.CopyFrom(value);
		}
	}
}
