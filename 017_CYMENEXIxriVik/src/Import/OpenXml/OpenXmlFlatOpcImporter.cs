/*
 * Defines the flat OPC importers, which read a whole package from a single XML stream rather than
 * from a zipped container. FlatOpcImporter.GetPackageFiles checks that the root element is package
 * in the package namespace, then lets FlatOpcPackageDestination collect every part into a
 * PackageFileCollection. Both macro-enabled importers that derive from FlatOpcImporter add VBA
 * project import. The other variants differ from their base classes only in the options type they
 * take and the interface they implement.
 */
using System.Xml;
using System.IO;
using CYMENEX.Office.Export.XmlUtils;
using CYMENEX.Office.Export.OpenXml;
using CYMENEX.Printing.Preview;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Import.Doc;
using CYMENEX.Office.Model;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.API.Native.Implementation;
using CYMENEX.Office;
using CYMENEX.Office.Import;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.Office.Export;
using CYMENEX.Office.Localization;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.Printing;
using CYMENEX.Drawing;
using CYMENEX.Drawing.Imaging;
using CYMENEX.Data;
using CYMENEX.Drawing.Internal;
using CYMENEX.Office.AutoCorrect;
using CYMENEX.Office.AutoCorrect.Implementation;
using CYMENEX.Office.AutoCorrect.AutomaticFormatting;
using CYMENEX.Office.AutoCorrect.AutomaticFormatting.Implementation;

namespace CYMENEX.IxriVik.Import.OpenXml
{
	#region FlatOpcMacroEnabledTemplateImporter
	public class FlatOpcMacroEnabledTemplateImporter : FlatOpcImporter, IFlatOpcMacroEnabledTemplateImporter {
		public FlatOpcMacroEnabledTemplateImporter(DocumentModel documentModel, FlatOpcMacroEnabledTemplateDocumentImporterOptions options)
			: base(documentModel, options) {
		}
		protected internal override void ImportVbaProject() {
			base.ImportVbaProject(PackageFiles, DocumentRelations, DocumentRootFolder, null);
		}
	}
	#endregion
	#region FlatOpcMacroEnabledTemplateDocumentPropertiesOnlyImporter
	/// <summary>
	/// Derives from the properties-only importer and does not override ImportVbaProject, so the
	/// inherited behavior for that step applies.
	/// </summary>
	public class FlatOpcMacroEnabledTemplateDocumentPropertiesOnlyImporter : FlatOpcDocumentPropertiesOnlyImporter, IFlatOpcMacroEnabledTemplateImporter {
		public FlatOpcMacroEnabledTemplateDocumentPropertiesOnlyImporter(DocumentModel documentModel, FlatOpcMacroEnabledTemplateDocumentImporterOptions options)
			: base(documentModel, options) {
		}
	}
	#endregion
	#region FlatOpcMacroEnabledImporter
	public class FlatOpcMacroEnabledImporter : FlatOpcImporter, IFlatOpcMacroEnabledImporter {
		public FlatOpcMacroEnabledImporter(DocumentModel documentModel, FlatOpcMacroEnabledDocumentImporterOptions options)
			: base(documentModel, options) {
		}
		protected internal override void ImportVbaProject() {
			base.ImportVbaProject(PackageFiles, DocumentRelations, DocumentRootFolder, null);
		}
	}
	#endregion
	#region FlatOpcMacroEnabledDocumentPropertiesOnlyImporter
	/// <summary>
	/// As with the template case above, this macro-enabled properties-only importer keeps the
	/// inherited ImportVbaProject.
	/// </summary>
	public class FlatOpcMacroEnabledDocumentPropertiesOnlyImporter : FlatOpcDocumentPropertiesOnlyImporter, IFlatOpcMacroEnabledImporter {
		public FlatOpcMacroEnabledDocumentPropertiesOnlyImporter(DocumentModel documentModel, FlatOpcMacroEnabledDocumentImporterOptions options)
			: base(documentModel, options) {
		}
	}
	#endregion
	#region FlatOpcTemplateImporter
	public class FlatOpcTemplateImporter : FlatOpcImporter, IFlatOpcTemplateImporter {
		public FlatOpcTemplateImporter(DocumentModel documentModel, FlatOpcTemplateDocumentImporterOptions options)
			: base(documentModel, options) {
		}
	}
	#endregion
	#region FlatOpcTemplateDocumentPropertiesOnlyImporter
	public class FlatOpcTemplateDocumentPropertiesOnlyImporter : FlatOpcDocumentPropertiesOnlyImporter, IFlatOpcTemplateImporter {
		public FlatOpcTemplateDocumentPropertiesOnlyImporter(DocumentModel documentModel, FlatOpcTemplateDocumentImporterOptions options)
			: base(documentModel, options) {
		}
	}
	#endregion
	public class FlatOpcImporter : OpenXmlImporter, IFlatOpcImporter {
		/// <summary>
		/// The namespace checked for the root package element and for the name and contentType
		/// attributes on each part.
		/// </summary>
		public const string PackageNamespaceConst = "http://schemas.microsoft.com/office/2006/xmlPackage";
		public FlatOpcImporter(DocumentModel documentModel, FlatOpcDocumentImporterOptions options)
			: base(documentModel, options) {
		}
		/// <summary>
		/// Returns every part found under the package root. If the root is not package in this
		/// namespace, the exceptions helper is called before any part is read. The destination adds
		/// parts as they close, so the collection is complete only after ImportContent returns.
		/// </summary>
		protected internal override PackageFileCollection GetPackageFiles(Stream stream) {
			PackageFileCollection result = new PackageFileCollection();
			XmlReader source = CreateXmlReader(stream);
			if (!ReadToRootElement(source, "package", PackageNamespaceConst)) {
				Exceptions.ThrowUnsupportedFormatOrCorruptedFileException();
				return result;
			}
			ImportContent(source, new FlatOpcPackageDestination(this, result), string.Empty);
			return result;
		}
	}
}
