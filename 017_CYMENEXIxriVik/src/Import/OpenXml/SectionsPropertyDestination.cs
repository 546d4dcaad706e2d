/*
 * Reads form field property elements and section footnote settings during WordprocessingML import.
 * Each form field destination handles one element when it opens. It reads that element's
 * attributes in the importer's WordprocessingML namespace and writes them into the
 * FormFieldPropertiesInfo it was constructed with. The footnote destination only builds the
 * placement and numbering format destinations its base class asks for.
 */
using CYMENEX.Office;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Export;
using CYMENEX.IxriVik.Model;
using System;
using CYMENEX.Office.Numbering;
using CYMENEX.Data;
using System.Xml;
using CYMENEX.IxriVik.Utils;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Internal;
using CYMENEX.Office.NumberConverters;
using CYMENEX.IxriVik.Import.OpenXml;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region FormFieldPropertyStatusBarTextDestination
	public class FormFieldPropertyStatusBarTextDestination : FormFieldPropertyDestination {
		public FormFieldPropertyStatusBarTextDestination(WordProcessingMLBaseImporter importer, FormFieldPropertiesInfo formFieldProperties)
			: base(importer, formFieldProperties) {
		}
		/// <summary>
		/// The type attribute picks automatic or custom status text; any other value, or no
		/// attribute, leaves StatusTextType unchanged. The text in val is applied only when it is
		/// non-empty, whatever type says.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			string type = reader.GetAttribute("type", Importer.WordProcessingNamespaceConst);
			switch (type) {
				case "autoText":
					FormFieldProperties.StatusTextType = FormFieldTextType.Auto;
					break;
				case "text":
					FormFieldProperties.StatusTextType = FormFieldTextType.Custom;
					break;
			}
			string val = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			if (!string.IsNullOrEmpty(val))
				FormFieldProperties.StatusText = val;
		}
	}
	#endregion
	#region FormFieldPropertyTextInputMaxLengthDestination
	public class FormFieldPropertyTextInputMaxLengthDestination : FormFieldPropertyDestination {
		public FormFieldPropertyTextInputMaxLengthDestination(WordProcessingMLBaseImporter importer, FormFieldPropertiesInfo formFieldProperties)
			: base(importer, formFieldProperties) {
		}
		/// <summary>
		/// A missing or non-numeric val fails TryParse, so MaxLength keeps its previous value. For
		/// example, val="abc" changes nothing, while val="25" sets MaxLength to 25.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			string val = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			int maxLength;
			if (int.TryParse(val, out maxLength))
				FormFieldProperties.TextInput.MaxLength = maxLength;
		}
	}
	#endregion
	#region FormFieldPropertyEnabledDestination
	public class FormFieldPropertyEnabledDestination : FormFieldPropertyDestination {
		public FormFieldPropertyEnabledDestination(WordProcessingMLBaseImporter importer, FormFieldPropertiesInfo formFieldProperties)
			: base(importer, formFieldProperties) {
		}
		/// <summary>
		/// An element with no val, or an empty one, sets Enabled to true. Any other value goes
		/// through the importer's boolean conversion.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			string val = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			if (!string.IsNullOrEmpty(val))
				FormFieldProperties.Enabled = Importer.ConvertToBool(val);
			else
				FormFieldProperties.Enabled = true; ;
		}
	}
	#endregion
	#region FormFieldPropertyCalculateFieldsDestination
	public class FormFieldPropertyCalculateFieldsDestination : FormFieldPropertyDestination {
		public FormFieldPropertyCalculateFieldsDestination(WordProcessingMLBaseImporter importer, FormFieldPropertiesInfo formFieldProperties)
			: base(importer, formFieldProperties) {
		}
		/// <summary>
		/// Follows the same rule as the enabled element: an absent or empty val turns
		/// CalculateOnExit on.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			string val = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			if (!string.IsNullOrEmpty(val))
				FormFieldProperties.CalculateOnExit = Importer.ConvertToBool(val);
			else
				FormFieldProperties.CalculateOnExit = true; ;
		}
	}
	#endregion

	#region SectionLevelFootNotePropertiesDestination
	/// <summary>
	/// Both child destinations write into the same SectionNoteSettings passed to the constructor.
	/// </summary>
	public class SectionLevelFootNotePropertiesDestination : FootNotePropertiesDestinationBase {
		public SectionLevelFootNotePropertiesDestination(WordProcessingMLBaseImporter importer, SectionNoteSettings footNote)
			: base(importer, footNote) {
		}
		protected internal override Destination CreatePlacementDestination(WordProcessingMLBaseImporter importer) {
			// The placement destination is given bottom-of-page as its position and false as its
			// last argument.
			return new FootNotePlacementDestination(importer, FootNote, NotePosition.BottomOfPage, false);
		}
		protected internal override Destination CreateNumberingFormatDestination(WordProcessingMLBaseImporter importer) {
			// The numbering format destination is given Decimal as its format.
			return new FootNoteNumberingFormatDestination(importer, FootNote, NumberingFormat.Decimal);
		}
	}
	#endregion
}
