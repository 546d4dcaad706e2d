/*
 * Reads WordprocessingML section-property leaf elements into the section that the importer is
 * currently building. Each destination class handles one element. Its ProcessElementOpen reads
 * that element's attributes through the importer's helpers, converts lengths from twips to model
 * units, and writes the result into Importer.CurrentSection or into a column collection supplied
 * by the caller. The only shared state is what the importer exposes, so these destinations must
 * run while CurrentSection refers to the section being read. SeparatorDestination is the
 * exception: it inserts a separator run into the piece table at the importer's current position.
 */
using System;
using System.Globalization;
using System.Xml;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.Office.Core;
using CYMENEX.IxriVik.Fields;
using CYMENEX.Utils;
using CYMENEX.Drawing.Printing;
namespace CYMENEX.IxriVik.Import.OpenXml {
	#region ColumnDestination
	/// <summary>
	/// Appends one ColumnInfo per column element to a collection that the caller creates and keeps.
	/// </summary>
	public class ColumnDestination : LeafElementDestination {
		readonly ColumnInfoCollection columnInfos;
		public ColumnDestination(WordProcessingMLBaseImporter importer, ColumnInfoCollection columnInfos)
			: base(importer) {
			// A null collection is rejected here, so ProcessElementOpen can add to it without
			// checking.
			Guard.ArgumentNotNull(columnInfos, "columnInfos");
			this.columnInfos = columnInfos;
		}
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			ColumnInfo columnInfo = new ColumnInfo();
			// Int32.MinValue marks a missing "w" attribute. A missing, zero or negative width
			// skips the element, so the collection gains no entry for it.
			columnInfo.Width = Importer.GetWpSTIntegerValue(reader, "w", Int32.MinValue);
			if (columnInfo.Width <= 0)
				return; 
			columnInfo.Width = UnitConverter.TwipsToModelUnits(columnInfo.Width);
			columnInfo.Space = Importer.GetWpSTIntegerValue(reader, "space", Int32.MinValue);
			// Math.Max clamps the converted spacing to zero or more, so a negative result from a
			// missing or negative "space" attribute is stored as 0.
			columnInfo.Space = Math.Max(0, UnitConverter.TwipsToModelUnits(columnInfo.Space));
			columnInfos.Add(columnInfo);
		}
		#endregion
	}
	#endregion
	#region SectionPaperSourceDestination
	public class SectionPaperSourceDestination : LeafElementDestination {
		public SectionPaperSourceDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// This property is virtual, so a derived class can point the paper-source values at a
		/// different settings object.
		/// </summary>
		protected virtual SectionGeneralSettings Settings { get { return Importer.CurrentSection.GeneralSettings; } }
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			// Math.Max(1, …) turns a missing attribute (the Int32.MinValue sentinel), zero or a
			// negative value into 1. For example, first="0" stores 1. Both properties are written
			// on every element, even when only one attribute is present.
			Settings.FirstPagePaperSource = Math.Max(1, Importer.GetWpSTIntegerValue(reader, "first", Int32.MinValue));
			Settings.OtherPagePaperSource = Math.Max(1, Importer.GetWpSTIntegerValue(reader, "other", Int32.MinValue));
		}
		#endregion
	}
	#endregion
	#region SectionMarginsDestination
	public class SectionMarginsDestination : LeafElementDestination {
		public SectionMarginsDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected virtual SectionMargins Margins { get { return Importer.CurrentSection.Margins; } }
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			// Each margin is assigned only when its attribute is present, so absent attributes
			// leave the section's existing margins unchanged.
			int? value;
			value = ParseIntegerWithZeroAllowedValue(reader, "left", false);
			if (value != null) Margins.Left = value.Value;
			value = ParseIntegerWithZeroAllowedValue(reader, "right", false);
			if (value != null) Margins.Right = value.Value;
			value = ParseIntegerWithZeroAllowedValue(reader, "top", true);
			if (value != null) Margins.Top = value.Value;
			value = ParseIntegerWithZeroAllowedValue(reader, "bottom", true);
			if (value != null) Margins.Bottom = value.Value;
			value = ParseIntegerWithZeroAllowedValue(reader, "header", false);
			if (value != null) Margins.HeaderOffset = value.Value;
			value = ParseIntegerWithZeroAllowedValue(reader, "footer", false);
			if (value != null) Margins.FooterOffset = value.Value;
			value = ParseIntegerWithZeroAllowedValue(reader, "gutter", false);
			if (value != null) Margins.Gutter = value.Value;
		}
		/// <summary>
		/// Returns null when the attribute is absent. Otherwise it parses the text, passing 0 as
		/// GetIntegerValue's default, and converts twips to model units. Only top and bottom keep
		/// negative values: left="-720" becomes 0, while top="-720" keeps its sign after
		/// conversion.
		/// </summary>
		int? ParseIntegerWithZeroAllowedValue(XmlReader reader, string attributeName, bool mayBeNegative) {
			string attribute;
			attribute = Importer.ReadAttribute(reader, attributeName, Importer.WordProcessingNamespaceConst);
			if (attribute != null) {
				int result = Importer.GetIntegerValue(attribute, NumberStyles.Integer, 0);
				result = UnitConverter.TwipsToModelUnits(result);
				return mayBeNegative ? result : Math.Max(0, result);
			}
			return null;
		}
		#endregion
	}
	#endregion
	#region SectionPageSizeDestination
	public class SectionPageSizeDestination : LeafElementDestination {
		public SectionPageSizeDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected virtual SectionPage SectionPage { get { return Importer.CurrentSection.Page; } }
		#region ProcessElementOpen
		/// <summary>
		/// Builds a fresh PageInfo from the element. Width, height and paper code are set only when
		/// their attributes are present; otherwise the new PageInfo keeps its own values. The
		/// result is then validated and copied into the section page.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			PageInfo pageInfo;
			int value;
			pageInfo = new PageInfo();
			value = Importer.GetWpSTIntegerValue(reader, "w", Int32.MinValue);
			if (value != Int32.MinValue) {
				pageInfo.Width = UnitConverter.TwipsToModelUnits(value);
			}
			value = Importer.GetWpSTIntegerValue(reader, "h", Int32.MinValue);
			if (value != Int32.MinValue) {
				pageInfo.Height = UnitConverter.TwipsToModelUnits(value);
			}
			value = Importer.GetWpSTIntegerValue(reader, "code", Int32.MinValue);
			if (value != Int32.MinValue) {
				// The paper code is cast straight to DXPaperKind. ValidatePaperKind runs before
				// the copy.
				pageInfo.PaperKind = (DXPaperKind)value;
			}
			string orient = reader.GetAttribute("orient", Importer.WordProcessingNamespaceConst);
			// Only the exact string "landscape" sets landscape. A missing or different orient
			// value yields portrait.
			pageInfo.Landscape = orient == "landscape";
			pageInfo.ValidatePaperKind(DocumentModel.UnitConverter);
			SectionPage.CopyFrom(pageInfo);
		}
		#endregion
	}
	#endregion
	#region SectionFormProtectionDestination
	public class SectionFormProtectionDestination : LeafElementDestination {
		public SectionFormProtectionDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			// The "val" on/off attribute decides whether only form fields may be edited in this
			// section.
			Importer.CurrentSection.GeneralSettings.OnlyAllowEditingOfFormFields = Importer.GetWpSTOnOffValue(reader, "val");
		}
		#endregion
	}
	#endregion
	#region SectionGeneralSettingsnDestination
	/// <summary>
	/// Base class for the destinations that write to the current section's general settings. It
	/// exposes them through GeneralSettings and leaves ProcessElementOpen to the subclasses.
	/// </summary>
	public class SectionGeneralSettingsnDestination : LeafElementDestination {
		public SectionGeneralSettingsnDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected virtual SectionGeneralSettings GeneralSettings { get { return Importer.CurrentSection.GeneralSettings; } }
	}
	#endregion
	#region SectionTextDirectionDestination
	public class SectionTextDirectionDestination : SectionGeneralSettingsnDestination {
		public SectionTextDirectionDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			// The exporter's sectionTextDirectionTable maps the attribute text to the enum, so
			// import and export share one mapping. The last argument is the fallback value passed
			// to GetWpEnumValue.
			GeneralSettings.TextDirection = Importer.GetWpEnumValue<Office.TextDirection>(reader, "val", WordProcessingMLBaseExporter.sectionTextDirectionTable, Office.TextDirection.LeftToRightTopToBottom);
		}
		#endregion
	}
	#endregion
	#region SectionRightToLeftDestination
	public class SectionRightToLeftDestination : SectionGeneralSettingsnDestination {
		public SectionRightToLeftDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			GeneralSettings.RightToLeft = Importer.GetWpSTOnOffValue(reader, "val");
		}
		#endregion
	}
	#endregion
	#region SectionVerticalAlignmentDestination
	public class SectionVerticalAlignmentDestination : SectionGeneralSettingsnDestination {
		public SectionVerticalAlignmentDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			// Uses the exporter's verticalAlignmentTable, with Top passed as the fallback.
			GeneralSettings.VerticalTextAlignment = Importer.GetWpEnumValue<VerticalAlignment>(reader, "val", WordProcessingMLBaseExporter.verticalAlignmentTable, VerticalAlignment.Top);
		}
		#endregion
	}
	#endregion
	#region SectionStartTypeDestination
	public class SectionStartTypeDestination : SectionGeneralSettingsnDestination {
		public SectionStartTypeDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			// Uses the exporter's sectionStartTypeTable, with NextPage passed as the fallback.
			GeneralSettings.StartType = Importer.GetWpEnumValue<SectionStartType>(reader, "val", WordProcessingMLBaseExporter.sectionStartTypeTable, SectionStartType.NextPage);
		}
		#endregion
	}
	#endregion
	#region SectionDifferentFirstPageDestination
	public class SectionDifferentFirstPageDestination : SectionGeneralSettingsnDestination {
		public SectionDifferentFirstPageDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			GeneralSettings.DifferentFirstPage = Importer.GetWpSTOnOffValue(reader, "val");
		}
		#endregion
	}
	#endregion
	#region SectionFootNoteColumnsCountDestination
	public class SectionFootNoteColumnsCountDestination : LeafElementDestination {
		public SectionFootNoteColumnsCountDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected virtual SectionNoteSettings FootNote { get { return Importer.CurrentSection.Footnotes; } }
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			// A missing "val" gives a footnote column count of 1. Unlike the paper sources, the
			// value read is stored without clamping.
			FootNote.ColumnCount = Importer.GetWpSTIntegerValue(reader, "val", 1);
		}
		#endregion
	}
	#endregion
	#region SectionNoEndnoteDestination
	public class SectionNoEndnoteDestination : SectionGeneralSettingsnDestination {
		public SectionNoEndnoteDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			// The on/off "val" attribute sets whether endnotes are suppressed for this section.
			GeneralSettings.SuppressEndnotes = Importer.GetWpSTOnOffValue(reader, "val");
		}
		#endregion
	}
	#endregion
	#region SectionRtlGutterDestination
	public class SectionRtlGutterDestination : SectionGeneralSettingsnDestination {
		public SectionRtlGutterDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			// The element's presence alone sets right gutter alignment; no attribute is read.
			// Nothing in this class sets the alignment back to another value.
			Importer.CurrentSection.Margins.GutterAlignment = SectionGutterAlignment.Right;
		}
		#endregion
	}
	#endregion
	#region SeparatorDestination
	public class SeparatorDestination : ElementDestination {
		public SeparatorDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// The empty handler table means child elements of the separator are not dispatched to any
		/// destination.
		/// </summary>
		protected internal override ElementHandlerTable ElementHandlerTable { get { return ElementHandlerTable.Empty; } }
		#region ProcessElementOpen
		public override void ProcessElementOpen(XmlReader reader) {
			// A separator text run is inserted at the importer's current position as soon as the
			// element opens.
			Importer.PieceTable.InsertSeparatorTextRunCore(Importer.Position);
		}
		#endregion
	}
	#endregion
}
