/*
 * Reads a commitment-type element of a signature into importer.SignatureInfo.CommitmentType. The
 * container destination resets that object when it is created. Its static table then hands the
 * Identifier and Description children to two leaf destinations, and each of those copies the
 * child's text into one field of the same object.
 */
namespace CYMENEX.Office.DigitalSignatures.Internal {
	using System;
	using System.Xml;
	using CYMENEX.Office;

	public class CommitmentTypeIdDestination : ElementDestination<DigitalSignatureImporter> {
		static readonly ElementHandlerTable<DigitalSignatureImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<DigitalSignatureImporter> CreateElementHandlerTable() {
			ElementHandlerTable<DigitalSignatureImporter> result = new ElementHandlerTable<DigitalSignatureImporter>();
			result.Add("Identifier", new ElementHandler<DigitalSignatureImporter>(OnIdentifier));
			result.Add("Description", new ElementHandler<DigitalSignatureImporter>(OnDescription));
			return result;
		}
		/// <summary>
		/// Replacing CommitmentType with an empty pair here means a missing Identifier or
		/// Description child leaves that field as an empty string rather than a value from an
		/// earlier read. The leaf destinations below also need this object to be non-null.
		/// </summary>
		public CommitmentTypeIdDestination(DigitalSignatureImporter importer) : base(importer) {
			importer.SignatureInfo.CommitmentType = new CommitmentType(String.Empty, String.Empty);
		}
		protected override ElementHandlerTable<DigitalSignatureImporter> ElementHandlerTable { get { return handlerTable; } }
		protected static Destination OnIdentifier(DigitalSignatureImporter importer, XmlReader reader) {
			return new CommitmentTypeIdentifierDestination(importer);
		}
		protected static Destination OnDescription(DigitalSignatureImporter importer, XmlReader reader) {
			return new CommitmentTypeDescriptionDestination(importer);
		}
	}
	public class CommitmentTypeIdentifierDestination : LeafElementDestination<DigitalSignatureImporter> {
		public CommitmentTypeIdentifierDestination(DigitalSignatureImporter importer) : base(importer) {
		}
		/// <summary>
		/// Each call overwrites Id with the current text, so a repeated Identifier element keeps
		/// only the last text read.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			Importer.SignatureInfo.CommitmentType.Id = reader.Value;
			return true;
		}
	}
	public class CommitmentTypeDescriptionDestination : LeafElementDestination<DigitalSignatureImporter> {
		public CommitmentTypeDescriptionDestination(DigitalSignatureImporter importer) : base(importer) {
		}
		public override bool ProcessText(XmlReader reader) {
			Importer.SignatureInfo.CommitmentType.Description = reader.Value;
			return true;
		}
	}
}
