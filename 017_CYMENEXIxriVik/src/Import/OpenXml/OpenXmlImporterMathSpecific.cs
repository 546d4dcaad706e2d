/*
 * Reads the on/off and enumerated math run properties of an OpenXML document and stores each one
 * directly on the importer's current Position. Every destination class follows the same steps:
 * when its element opens, it reads the val attribute in the math namespace, writes one Position
 * field, and then hands the element to the base ElementDestination. Each class builds a static,
 * empty ElementHandlerTable once per type and returns it from its ElementHandlerTable override, so
 * none of them registers handlers for child elements.
 */
#region Using Directives

using System.Xml;
using System.Security.Cryptography;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Model.History;
using CYMENEX.Utils;
using CYMENEX.Office;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.Export.Rtf;
using CYMENEX.IxriVik.Export.OpenXml;

#endregion

namespace CYMENEX.IxriVik.Import.OpenXml {
	public class AlignmentRunMathProperties : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable();
		}
		public AlignmentRunMathProperties(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public override void ProcessElementOpen(XmlReader reader) {
			// A missing val attribute makes GetOnOffNullValue return null, and the ?? turns that
			// into true, so a bare element switches Alignment on; only an explicit off value
			// stores false.
			bool value = Importer.GetOnOffNullValue(reader,"val", Importer.WordProcessingMathNamespaceConst) ?? true;
			Importer.Position.Alignment = value;
			base.ProcessElementOpen(reader);
		}
	}
	public class BreakAtStartRunMathProperties : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable();
		}
		public BreakAtStartRunMathProperties(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public override void ProcessElementOpen(XmlReader reader) {
			bool value = Importer.GetOnOffNullValue(reader, "val", Importer.WordProcessingMathNamespaceConst) ?? true;
			// Same null-to-true rule: a bare element with no val sets BreakAtStart to true.
			Importer.Position.BreakAtStart = value;
			base.ProcessElementOpen(reader);
		}
	}
	public class LiteralRunMathProperties : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable();
		}
		public LiteralRunMathProperties(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public override void ProcessElementOpen(XmlReader reader) {
			bool value = Importer.GetOnOffNullValue(reader, "val", Importer.WordProcessingMathNamespaceConst) ?? true;
			Importer.Position.Literal = value;
			base.ProcessElementOpen(reader);
		}
	}
	public class ScriptTypeRunMathProperties : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable();
		}
		public ScriptTypeRunMathProperties(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public override void ProcessElementOpen(XmlReader reader) {
			string value = reader.GetAttribute("val", Importer.WordProcessingMathNamespaceConst);
			// An absent or empty val leaves ScriptType as it was; otherwise the text is matched
			// against the exporter's runScriptTypeTable, the same table used when writing, with
			// DoubleStruck supplied as the default.
			if (!string.IsNullOrEmpty(value))
				Importer.Position.ScriptType =  Importer.GetWpEnumValueCore<RunScriptType>(value, WordProcessingMLBaseExporter.runScriptTypeTable.Value, RunScriptType.DoubleStruck);
			base.ProcessElementOpen(reader);
		}
	}
	public class StyleTypeRunMathProperties : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			return new ElementHandlerTable();
		}
		public StyleTypeRunMathProperties(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		public override void ProcessElementOpen(XmlReader reader) {
			string value = reader.GetAttribute("val", Importer.WordProcessingMathNamespaceConst);
			// Mirrors the script-type case: no val keeps StyleType, and a value is looked up in
			// runStyleTypeTable with Italic supplied as the default.
			if (!string.IsNullOrEmpty(value))
				Importer.Position.StyleType = Importer.GetWpEnumValueCore<RunStyleType>(value, WordProcessingMLBaseExporter.runStyleTypeTable.Value, RunStyleType.Italic);
			base.ProcessElementOpen(reader);
		}
	}
}
