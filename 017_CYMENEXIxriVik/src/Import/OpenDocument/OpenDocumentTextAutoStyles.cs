/*
 * Holds the lookup tables and records built while reading automatic styles. Each dictionary maps a
 * style name string to the formatting or layout data read for that style, so content read later
 * can resolve its style name through the matching table. Paragraph entries extend character
 * entries with paragraph formatting, tab, break and master page data, and section entries carry
 * columns and side margins.
 */
using System;
using System.Collections.Generic;

using CYMENEX.Utils;
using CYMENEX.IxriVik.Internal;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenDocument {
	#region ParagraphAutoStyles
	public class ParagraphAutoStyles : Dictionary<String, ParagraphAutoStyleInfo> { }
	#endregion

	#region ParagraphAutoStyleInfo
	public class ParagraphAutoStyleInfo : CharacterAutoStyleInfo {
		readonly ParagraphFormattingBase paragraphFormatting;
			 
		TabFormattingInfo tabs;		
		ParagraphBreaksInfo breaks;
		/// <summary>
		/// Starts as an empty string, not null, and stays that way when no master page is assigned.
		/// </summary>
		string masterPageName = String.Empty;

		public ParagraphAutoStyleInfo(ParagraphFormattingBase paragraphFormatting, CharacterFormattingBase charaterFormatting, string parent)
			: base(charaterFormatting, parent) {
			// Paragraph formatting is required here, unlike tabs and breaks, which stay null until
			// they are set.
			Guard.ArgumentNotNull(paragraphFormatting, "paragraphFormatting");
			this.paragraphFormatting = paragraphFormatting;
		}

		public ParagraphFormattingBase ParagraphFormatting { get { return paragraphFormatting; } }
		public TabFormattingInfo Tabs { get { return tabs; } set { tabs = value; } }
		public ParagraphBreaksInfo Breaks { get { return breaks; } set { breaks = value; } }
		public string MasterPageName { get { return masterPageName; } set { masterPageName = value; } }
	}
	#endregion

	#region FrameAutoStyles
	public class FrameAutoStyles : Dictionary<String, DrawingObjectImportInfo> {	  }
	#endregion

	#region CharacterAutoStyles
	public class CharacterAutoStyles : Dictionary<String, CharacterAutoStyleInfo> { }
	#endregion

	#region SectionAutoStyles

	public class SectionAutoStyles : Dictionary<String, SectionStyleInfo> { }


	public class SectionStyleInfo {
		readonly ColumnStyles columns;
		int leftMargin;
		int rightMargin;

		public SectionStyleInfo() {
			// The column collection is created once and can only be filled, not replaced; both
			// margins start at zero.
			this.columns = new ColumnStyles();
		}

		public ColumnStyles Columns { get { return columns; } }
		public int LeftMargin { get { return leftMargin; } set { leftMargin = value; } }
		public int RightMargin { get { return rightMargin; } set { rightMargin = value; } }
	}
	#endregion

	#region TableAutoStyles
	public class TableAutoStyles : Dictionary<String, TablePropertiesInfo> { }
	#endregion

	#region TableColumnAutoStyles
	public class TableColumnAutoStyles : Dictionary<String, TableColumnWidthInfo> { }
	#endregion

	#region TableRowsAutoStyles
	public class TableRowsAutoStyles : Dictionary<String, TableRowInfo> { }
	#endregion

	#region TableCellsAutoStyles
	public class TableCellsAutoStyles : Dictionary<String, TableCellProperties> { }
	#endregion
}
