/*
 * Reads the section properties stored in a section revision into section objects supplied by the
 * caller rather than into the section being imported. A static table maps child element names to
 * static handlers. Each handler finds the active destination through PeekDestination and wraps the
 * matching settings object in a FormatChange destination. Those subclasses only override the
 * property their base destination writes to, so the parsing logic is shared and the results land
 * in the revision's objects.
 */
#region Using Directives

using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.OpenXml;
using System.Xml;
using CYMENEX.Office;

#endregion

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region RevisionSectionPropertiesDestination
	public class RevisionSectionPropertiesDestination : ElementDestination {
		/// <summary>
		/// Built once and shared by every instance; because the handlers are static, they reach
		/// instance data only through GetThis.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		#region Handlers
		/// <summary>
		/// Twelve element names are mapped; paperSrc, textDirection, vAlign, type and titlePg all
		/// write into the same SectionGeneralSettings object.
		/// </summary>
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("cols", OnColumns);
			result.Add("lnNumType", OnLineNumbering);
			result.Add("pgNumType", OnPageNumbering);
			result.Add("paperSrc", OnPaperSource);
			result.Add("pgMar", OnMargins);
			result.Add("pgSz", OnPageSize);
			result.Add("textDirection", OnTextDirectionOpenXml);
			result.Add("vAlign", OnVerticalAlignment);
			result.Add("type", OnSectionStartType);
			result.Add("titlePg", OnSectionDifferentFirstPage);
			result.Add("footnotePr", OnFootNoteProperties);
			result.Add("endnotePr", OnEndNoteProperties);
			return result;
		}
		static RevisionSectionPropertiesDestination GetThis(WordProcessingMLBaseImporter importer) {
			// The cast relies on this destination being on top of the importer's destination stack
			// when one of its handlers runs.
			return (RevisionSectionPropertiesDestination)importer.PeekDestination();
		}
		static Destination OnColumns(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// Each handler creates a new child destination per element, bound to the settings
			// object given to this destination's constructor.
			return new FormatChangeSectionColumnsDestination(importer, GetThis(importer).SectionColumns);
		}
		static Destination OnLineNumbering(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FormatChangeSectionLineNumberingDestination(importer, GetThis(importer).SectionLineNumbering);
		}
		static Destination OnPageNumbering(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FormatChangeSectionPageNumberingDestination(importer, GetThis(importer).SectionPageNumbering);
		}
		static Destination OnPaperSource(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// Paper source shares the general settings object with text direction, vertical
			// alignment, start type and different first page.
			return new FormatChangeSectionPaperSourceDestination(importer, GetThis(importer).SectionGeneralSettings);
		}
		static Destination OnMargins(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FormatChangeSectionMarginsDestination(importer, GetThis(importer).SectionMargins);
		}
		static Destination OnPageSize(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FormatChangeSectionPageSizeDestination(importer, GetThis(importer).SectionPage);
		}
		static Destination OnTextDirectionOpenXml(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FormatChangeSectionTextDirectionDestination(importer, GetThis(importer).SectionGeneralSettings);
		}
		static Destination OnVerticalAlignment(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FormatChangeSectionVerticalAlignmentDestination(importer, GetThis(importer).SectionGeneralSettings);
		}
		static Destination OnSectionStartType(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FormatChangeSectionStartTypeDestination(importer, GetThis(importer).SectionGeneralSettings);
		}
		static Destination OnSectionDifferentFirstPage(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new FormatChangeSectionDifferentFirstPageDestination(importer, GetThis(importer).SectionGeneralSettings);
		}
		static Destination OnFootNoteProperties(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// Footnote and endnote settings use the SectionLevel note destinations directly, with
			// no FormatChange wrapper, passing the supplied SectionNoteSettings.
			return new SectionLevelFootNotePropertiesDestination(importer, GetThis(importer).SectionFootNote);
		}
		static Destination OnEndNoteProperties(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new SectionLevelEndNotePropertiesDestination(importer, GetThis(importer).SectionEndNote);
		}
		#endregion
		/// <summary>
		/// The objects are stored as given, without null checks; they are shared with the caller,
		/// who reads the parsed revision values from them afterwards.
		/// </summary>
		public RevisionSectionPropertiesDestination(WordProcessingMLBaseImporter importer,
			 SectionColumns columns,
			 SectionLineNumbering lineNumbering,
			 SectionPageNumbering pageNumbering,
			 SectionGeneralSettings settings,
			 SectionMargins margins,
			 SectionPage sectionPage,
			 SectionNoteSettings footNote,
			 SectionNoteSettings endNote
		)
			: base(importer) {
			this.SectionColumns = columns;
			this.SectionLineNumbering = lineNumbering;
			this.SectionPageNumbering = pageNumbering;
			this.SectionGeneralSettings = settings;
			this.SectionMargins = margins;
			this.SectionPage = sectionPage;
			this.SectionFootNote = footNote;
			this.SectionEndNote = endNote;
		}
		/// <summary>
		/// Get-only properties, set once in the constructor, so the targets cannot change while
		/// elements are parsed.
		/// </summary>
		public SectionColumns SectionColumns { get; }
		public SectionLineNumbering SectionLineNumbering { get; }
		public SectionPageNumbering SectionPageNumbering { get; }
		public SectionGeneralSettings SectionGeneralSettings { get; }
		public SectionMargins SectionMargins { get; }
		public SectionPage SectionPage { get; }
		public SectionNoteSettings SectionFootNote { get; }
		public SectionNoteSettings SectionEndNote { get; }
		/// <summary>
		/// Returns the shared static table, so all instances dispatch the same element names to the
		/// same handlers.
		/// </summary>
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion
	#region FormatChangeSectionColumnsDestination
	/// <summary>
	/// Replaces the Columns target of ColumnsDestination, so the inherited cols parsing fills the
	/// revision's columns object.
	/// </summary>
	public class FormatChangeSectionColumnsDestination : ColumnsDestination {
		readonly SectionColumns columns;
		public FormatChangeSectionColumnsDestination(WordProcessingMLBaseImporter importer, SectionColumns columns)
			: base(importer) {
			this.columns = columns;
		}
		protected override SectionColumns Columns { get { return columns; } }
	}
	#endregion
	#region FormatChangeSectionLineNumberingDestination
	/// <summary>
	/// Sends the inherited lnNumType parsing to the revision's line numbering object.
	/// </summary>
	public class FormatChangeSectionLineNumberingDestination : SectionLineNumberingDestination {
		readonly SectionLineNumbering lineNumbering;
		public FormatChangeSectionLineNumberingDestination(WordProcessingMLBaseImporter importer, SectionLineNumbering lineNumbering)
			: base(importer) {
			this.lineNumbering = lineNumbering;
		}
		protected override SectionLineNumbering LineNumbering { get { return lineNumbering; } }
	}
	#endregion
	#region FormatChangeSectionPageNumberingDestination
	/// <summary>
	/// Sends the inherited pgNumType parsing to the revision's page numbering object.
	/// </summary>
	public class FormatChangeSectionPageNumberingDestination : SectionPageNumberingDestination {
		readonly SectionPageNumbering pageNumbering;
		public FormatChangeSectionPageNumberingDestination(WordProcessingMLBaseImporter importer, SectionPageNumbering pageNumbering)
			: base(importer) {
			this.pageNumbering = pageNumbering;
		}
		protected override SectionPageNumbering PageNumbering { get { return pageNumbering; } }
	}
	#endregion
	#region FormatChangeSectionPaperSourceDestination
	/// <summary>
	/// Paper source values go into the shared general settings object passed in by
	/// RevisionSectionPropertiesDestination.
	/// </summary>
	public class FormatChangeSectionPaperSourceDestination : SectionPaperSourceDestination {
		readonly SectionGeneralSettings settings;
		public FormatChangeSectionPaperSourceDestination(WordProcessingMLBaseImporter importer, SectionGeneralSettings settings)
			: base(importer) {
			this.settings = settings;
		}
		protected override SectionGeneralSettings Settings { get { return settings; } }
	}
	#endregion
	#region FormatChangeSectionMarginsDestination
	/// <summary>
	/// Sends the inherited pgMar parsing to the revision's margins object.
	/// </summary>
	public class FormatChangeSectionMarginsDestination : SectionMarginsDestination {
		readonly SectionMargins margins;
		public FormatChangeSectionMarginsDestination(WordProcessingMLBaseImporter importer, SectionMargins margins)
			: base(importer) {
			this.margins = margins;
		}
		protected override SectionMargins Margins { get { return margins; } }
	}
	#endregion
	#region FormatChangeSectionPageSizeDestination
	/// <summary>
	/// Page size values go to the revision's SectionPage.
	/// </summary>
	public class FormatChangeSectionPageSizeDestination : SectionPageSizeDestination {
		readonly SectionPage sectionPage;
		public FormatChangeSectionPageSizeDestination(WordProcessingMLBaseImporter importer, SectionPage sectionPage)
			: base(importer) {
			this.sectionPage = sectionPage;
		}
		protected override SectionPage SectionPage { get { return sectionPage; } }
	}
	#endregion
	#region FormatChangeSectionTextDirectionDestination
	/// <summary>
	/// Text direction is stored in the shared general settings object through the overridden
	/// GeneralSettings property.
	/// </summary>
	public class FormatChangeSectionTextDirectionDestination : SectionTextDirectionDestination {
		readonly SectionGeneralSettings generalSettings;
		public FormatChangeSectionTextDirectionDestination(WordProcessingMLBaseImporter importer, SectionGeneralSettings generalSettings)
			: base(importer) {
			this.generalSettings = generalSettings;
		}
		protected override SectionGeneralSettings GeneralSettings { get { return generalSettings; } }
	}
	#endregion
	#region FormatChangeSectionVerticalAlignmentDestination
	/// <summary>
	/// Vertical alignment is stored in the same shared general settings object.
	/// </summary>
	public class FormatChangeSectionVerticalAlignmentDestination : SectionVerticalAlignmentDestination {
		readonly SectionGeneralSettings generalSettings;
		public FormatChangeSectionVerticalAlignmentDestination(WordProcessingMLBaseImporter importer, SectionGeneralSettings generalSettings)
			: base(importer) {
			this.generalSettings = generalSettings;
		}
		protected override SectionGeneralSettings GeneralSettings { get { return generalSettings; } }
	}
	#endregion
	#region FormatChangeSectionStartTypeDestination
	/// <summary>
	/// The section start type also lands in the shared general settings object.
	/// </summary>
	public class FormatChangeSectionStartTypeDestination : SectionStartTypeDestination {
		readonly SectionGeneralSettings generalSettings;
		public FormatChangeSectionStartTypeDestination(WordProcessingMLBaseImporter importer, SectionGeneralSettings generalSettings)
			: base(importer) {
			this.generalSettings = generalSettings;
		}
		protected override SectionGeneralSettings GeneralSettings { get { return generalSettings; } }
	}
	#endregion
	#region FormatChangeSectionDifferentFirstPageDestination
	/// <summary>
	/// The title page flag is the fifth value written into the shared general settings object.
	/// </summary>
	public class FormatChangeSectionDifferentFirstPageDestination : SectionDifferentFirstPageDestination {
		readonly SectionGeneralSettings generalSettings;
		public FormatChangeSectionDifferentFirstPageDestination(WordProcessingMLBaseImporter importer, SectionGeneralSettings generalSettings)
			: base(importer) {
			this.generalSettings = generalSettings;
		}
		protected override SectionGeneralSettings GeneralSettings { get { return generalSettings; } }
	}
	#endregion
}
