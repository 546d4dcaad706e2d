/*
 * Reads text form field properties from WordprocessingML child elements into the
 * FormFieldPropertiesInfo passed in. The name, entry macro and exit macro destinations each copy
 * the val attribute, read in the WordprocessingML namespace, only when it is non-empty, so a
 * missing or empty attribute keeps the earlier value. The help text destination also maps its type
 * attribute to the kind of help text.
 */
using System;
using System.Xml;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.Office;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Model;
using CYMENEX.Office.IxriVik.Import.Html;
using CYMENEX.IxriVik.API.Internal;
using CYMENEX.Utils;
using CYMENEX.IxriVik.API.Internal.BackCompat;
using CYMENEX.Office.Forms.Import;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Import.OpenXml;
using CYMENEX.IxriVik.API.Layout;
using CYMENEX.IxriVik.Model.Internal;

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class FormFieldPropertyNameDestination : FormFieldPropertyDestination {
		public FormFieldPropertyNameDestination(WordProcessingMLBaseImporter importer, FormFieldPropertiesInfo formFieldProperties)
			: base(importer, formFieldProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// GetAttribute with a namespace matches only the attribute in that namespace; a val
			// attribute without it is not read.
			string val = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			if (!String.IsNullOrEmpty(val))
				FormFieldProperties.Name = val;
		}
	}
	#region FormFieldPropertyEntryMacroDestination
	public class FormFieldPropertyEntryMacroDestination : FormFieldPropertyDestination {
		public FormFieldPropertyEntryMacroDestination(WordProcessingMLBaseImporter importer, FormFieldPropertiesInfo formFieldProperties)
			: base(importer, formFieldProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string val = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			if (!String.IsNullOrEmpty(val))
				FormFieldProperties.EntryMacro = val;
		}
	}
	#endregion
	#region FormFieldPropertyOnExitMacroDestination
	public class FormFieldPropertyOnExitMacroDestination : FormFieldPropertyDestination {
		public FormFieldPropertyOnExitMacroDestination(WordProcessingMLBaseImporter importer, FormFieldPropertiesInfo formFieldProperties)
			: base(importer, formFieldProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string val = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			if (!String.IsNullOrEmpty(val))
				FormFieldProperties.ExitMacro = val;
		}
	}
	#endregion
	#region FormFieldPropertyHelpTextDestination
	public class FormFieldPropertyHelpTextDestination : FormFieldPropertyDestination {
		public FormFieldPropertyHelpTextDestination(WordProcessingMLBaseImporter importer, FormFieldPropertiesInfo formFieldProperties) : base(importer, formFieldProperties) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string typeValue = reader.GetAttribute("type", Importer.WordProcessingNamespaceConst);
			// autoText selects Auto and text selects Custom; any other or missing type, including
			// a null typeValue, leaves HelpTextType unchanged.
			switch(typeValue) {
				case "autoText":
					FormFieldProperties.HelpTextType = FormFieldTextType.Auto;
					break;
				case "text":
					FormFieldProperties.HelpTextType = FormFieldTextType.Custom;
					break;
				default:
					break;
			}
			// The text is read independently of the type, so a val without a recognized type still
			// sets HelpText.
			string val = reader.GetAttribute("val", Importer.WordProcessingNamespaceConst);
			if (!String.IsNullOrEmpty(val))
				FormFieldProperties.HelpText = val;
		}
	}
	#endregion;
}
