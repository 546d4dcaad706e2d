/*
 * Handles the styles part by mapping docDefaults to DocumentDefaultsDestination and each style
 * element to StyleDestination, through a static handler table shared by all instances.
 */
#region Using Directives

using CYMENEX.Office;
using System.Xml;
using CYMENEX.IxriVik.Model;

#endregion
namespace CYMENEX.IxriVik.Import.OpenXml {
	public class StylesDestination : ElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("docDefaults", new ElementHandler(OnDocumentDefaults));
			result.Add("style", new ElementHandler(OnStyle));
			return result;
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }

		public StylesDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}

		static Destination OnDocumentDefaults(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new DocumentDefaultsDestination(importer);
		}
		/// <summary>
		/// A new StyleDestination is created for each style element, so no per-style state carries
		/// over.
		/// </summary>
		static Destination OnStyle(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new StyleDestination(importer);
		}
	}
}
