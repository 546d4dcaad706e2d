/*
 * Builds read-only snapshots of a section's settings for the public API.
 * NativeReadOnlySectionsProperties reads the general settings itself and creates one snapshot
 * object each for margins, page, page numbering, line numbering, footnotes and endnotes. All
 * values are therefore fixed at construction, and later section edits are not reflected. Lengths
 * pass through UnitConverter.FromUnits, while model enums are cast to the API enums.
 */
using CYMENEX.Drawing.Printing;
using CYMENEX.Office.API.Internal;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.IxriVik.Utils;

namespace CYMENEX.IxriVik.API.Native.Implementation {
	#region NativeReadOnlySectionsProperties
	class NativeReadOnlySectionsProperties : ReadOnlySectionsProperties {
		readonly bool differentFirstPage;
		readonly int firstPageTray;
		readonly int otherPagesTray;
		readonly SectionStartType startType;
		readonly NativeReadOnlySectionLineNumbering lineNumbering;
		readonly NativeReadOnlySectionMargins margins;
		readonly NativeReadOnlySectionPage page;
		readonly NativeReadOnlySectionPageNumbering pageNumbering;
		readonly NativeReadOnlyFootnoteOptions footnoteOptions;
		readonly NativeReadOnlyEndnoteOptions endnoteOptions;
		/// <summary>
		/// The unit converter goes only to the children that report lengths; page numbering and
		/// note options hold only numbers and enums.
		/// </summary>
		internal NativeReadOnlySectionsProperties(Section section, UnitConverter unitConverter) {
			this.differentFirstPage = section.GeneralSettings.DifferentFirstPage;
			this.margins = new NativeReadOnlySectionMargins(section, unitConverter);
			this.page = new NativeReadOnlySectionPage(section, unitConverter);
			this.pageNumbering = new NativeReadOnlySectionPageNumbering(section);
			// Enum casts map by underlying number, so each API enum must keep the same values as
			// its model counterpart.
			this.startType = (SectionStartType)section.GeneralSettings.StartType;
			this.lineNumbering = new NativeReadOnlySectionLineNumbering(section, unitConverter);
			// Paper source trays are passed through as raw integers, without conversion.
			this.firstPageTray = section.GeneralSettings.FirstPagePaperSource;
			this.otherPagesTray = section.GeneralSettings.OtherPagePaperSource;
			this.footnoteOptions = new NativeReadOnlyFootnoteOptions(section);
			this.endnoteOptions = new NativeReadOnlyEndnoteOptions(section);
		}
		public bool DifferentFirstPage { get { return differentFirstPage; } }
		public int FirstPageTray { get { return firstPageTray; } }
		public ReadOnlySectionLineNumbering LineNumbering { get { return lineNumbering; } }
		public ReadOnlySectionMargins Margins { get { return margins; } }
		public int OtherPagesTray { get { return otherPagesTray; } }
		public ReadOnlySectionPage Page { get { return page; } }
		public ReadOnlySectionPageNumbering PageNumbering { get { return pageNumbering; } }
		public SectionStartType StartType { get { return startType; } }
		public ReadOnlyFootnoteOptions FootnoteOptions { get { return footnoteOptions; } }
		public ReadOnlyEndnoteOptions EndnoteOptions { get { return endnoteOptions; } }
	}
	#endregion
	#region NativeReadOnlySectionMargins
	/// <summary>
	/// Every margin distance, including the gutter and the header and footer offsets, is converted;
	/// the gutter position is an enum cast.
	/// </summary>
	class NativeReadOnlySectionMargins : ReadOnlySectionMargins {
		readonly float top;
		readonly float left;
		readonly float right;
		readonly float bottom;
		readonly float gutter;
		readonly GutterPosition gutterPosition;
		readonly float headerOffset;
		readonly float footerOffset;
		internal NativeReadOnlySectionMargins(Section section, UnitConverter unitConverter) {
			this.top = unitConverter.FromUnits(section.Margins.Top);
			this.left = unitConverter.FromUnits(section.Margins.Left);
			this.right = unitConverter.FromUnits(section.Margins.Right);
			this.bottom = unitConverter.FromUnits(section.Margins.Bottom);
			this.gutter = unitConverter.FromUnits(section.Margins.Gutter);
			this.gutterPosition = (GutterPosition)section.Margins.GutterAlignment;
			this.headerOffset = unitConverter.FromUnits(section.Margins.HeaderOffset);
			this.footerOffset = unitConverter.FromUnits(section.Margins.FooterOffset);
		}
		public float Top { get { return top; } }
		public float Left { get { return left; } }
		public float Right { get { return right; } }
		public float Bottom { get { return bottom; } }
		public float Gutter { get { return gutter; } }
		public GutterPosition GutterPosition { get { return gutterPosition; } }
		public float HeaderOffset { get { return headerOffset; } }
		public float FooterOffset { get { return footerOffset; } }
	}
	#endregion
	#region NativeReadOnlySectionPage
	class NativeReadOnlySectionPage : ReadOnlySectionPage {
		readonly float width;
		readonly float height;
		readonly DXPaperKind paperKind;
		readonly bool landscape;
		internal NativeReadOnlySectionPage(Section section, UnitConverter unitConverter) {
			// Width and height are swapped for landscape pages, so they describe the page as
			// oriented: a model page 8 wide and 11 high in landscape reports Width = FromUnits(11)
			// and Height = FromUnits(8).
			this.width = section.Page.Landscape ? unitConverter.FromUnits(section.Page.Height) : unitConverter.FromUnits(section.Page.Width);
			this.height = section.Page.Landscape ? unitConverter.FromUnits(section.Page.Width) : unitConverter.FromUnits(section.Page.Height);
			// Paper kind and the landscape flag are kept unconverted.
			this.paperKind = section.Page.PaperKind;
			this.landscape = section.Page.Landscape;
		}
		public float Width { get { return width; } }
		public float Height { get { return height; } }
		public DXPaperKind PaperKind { get { return paperKind; } }
		public bool Landscape { get { return landscape; } }
	}
	#endregion
	#region NativeReadOnlySectionPageNumbering
	class NativeReadOnlySectionPageNumbering : ReadOnlySectionPageNumbering {
		readonly int firstPageNumber;
		readonly bool continueNumbering;
		readonly NumberingFormat numberingFormat;
		internal NativeReadOnlySectionPageNumbering(Section section) {
			this.firstPageNumber = section.PageNumbering.FirstPageNumber;
			this.continueNumbering = section.PageNumbering.ContinueNumbering;
			this.numberingFormat = section.PageNumbering.NumberingFormat;
		}
		public int FirstPageNumber { get { return firstPageNumber; } }
		public bool ContinueNumbering { get { return continueNumbering; } }
		public NumberingFormat NumberingFormat { get { return numberingFormat; } }
	}
	#endregion
	#region NativeReadOnlySectionLineNumbering
	/// <summary>
	/// Only Distance is a length and gets converted; Start and CountBy come from the model's
	/// starting line number and step.
	/// </summary>
	class NativeReadOnlySectionLineNumbering : ReadOnlySectionLineNumbering {
		readonly int start;
		readonly int countBy;
		readonly LineNumberingRestart restartType;
		readonly float distance;
		internal NativeReadOnlySectionLineNumbering(Section section, UnitConverter unitConverter) {
			this.distance = unitConverter.FromUnits(section.LineNumbering.Distance);
			this.start = section.LineNumbering.StartingLineNumber;
			this.countBy = section.LineNumbering.Step;
			this.restartType = (LineNumberingRestart)section.LineNumbering.NumberingRestartType;
		}
		public int Start { get { return start; } }
		public int CountBy { get { return countBy; } }
		public LineNumberingRestart RestartType { get { return restartType; } }
		public float Distance { get { return distance; } }
	}
	#endregion
	#region NativeReadOnlyFootnoteOptions
	/// <summary>
	/// Get-only auto-properties, each assigned once in the constructor.
	/// </summary>
	class NativeReadOnlyFootnoteOptions : ReadOnlyFootnoteOptions {
		internal NativeReadOnlyFootnoteOptions(Section section) {
			this.ColumnCount = section.Footnotes.ColumnCount;
			this.NumberingFormat = section.Footnotes.NumberingFormat;
			this.Position = (FootnotePosition)section.Footnotes.Position;
			this.RestartType = (NoteRestartType)section.Footnotes.NumberingRestartType;
			this.StartNumber = section.Footnotes.StartingNumber;
		}
		public int ColumnCount { get; }
		public NumberingFormat NumberingFormat { get; }
		public FootnotePosition Position { get; }
		public NoteRestartType RestartType { get; }
		public int StartNumber { get; }
	}
	#endregion
	#region NativeReadOnlyEndnoteOptions
	/// <summary>
	/// Unlike the footnote options, no column count or position is copied for endnotes.
	/// </summary>
	class NativeReadOnlyEndnoteOptions : ReadOnlyEndnoteOptions {
		internal NativeReadOnlyEndnoteOptions(Section section) {
			this.NumberingFormat = section.Endnotes.NumberingFormat;
			this.RestartType = (NoteRestartType)section.Endnotes.NumberingRestartType;
			this.StartNumber = section.Endnotes.StartingNumber;
		}
		public NumberingFormat NumberingFormat { get; }
		public NoteRestartType RestartType { get; }
		public int StartNumber { get; }
	}
	#endregion
}
