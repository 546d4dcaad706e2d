/*
 * Routes the QualifyingProperties branch of a signature object down to its CommitmentTypeId
 * elements. Each class here only maps child element names to handlers that build the next
 * destination and passes the importer along. None of them keeps state of its own, so any data is
 * stored by the destinations at the ends of the chain. The path runs from QualifyingProperties to
 * SignedProperties or UnsignedProperties, then from the signed part to SignedSignatureProperties
 * or SignedDataObjectProperties, then to CommitmentTypeIndication and finally to CommitmentTypeId.
 */
using System.Xml;
using CYMENEX.Office;

namespace CYMENEX.Office.DigitalSignatures.Internal {
	#region QualifyingPropertiesDestination
	/// <summary>
	/// Entry point of the branch, reached from SignatureObjectDestination.OnQualifyingProperties.
	/// </summary>
	public class QualifyingPropertiesDestination : ElementDestination<DigitalSignatureImporter> {
		static readonly ElementHandlerTable<DigitalSignatureImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<DigitalSignatureImporter> CreateElementHandlerTable() {
			ElementHandlerTable<DigitalSignatureImporter> result = new ElementHandlerTable<DigitalSignatureImporter>();
			result.Add("SignedProperties", OnSignedProperties);
			result.Add("UnsignedProperties", OnUnsignedProperties);
			return result;
		}
		public QualifyingPropertiesDestination(DigitalSignatureImporter importer)
			: base(importer) {
		}
		protected override ElementHandlerTable<DigitalSignatureImporter> ElementHandlerTable { get { return handlerTable; } }
		#region Handlers
		/// <summary>
		/// Every occurrence of a child element gets a new destination instance; the importer is the
		/// only object passed down.
		/// </summary>
		protected static Destination OnSignedProperties(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignedPropertiesDestination(importer);
		}
		protected static Destination OnUnsignedProperties(DigitalSignatureImporter importer, XmlReader reader) {
			return new UnsignedPropertiesDestination(importer);
		}
		#endregion
	}
	#endregion
	#region SignedPropertiesDestination
	/// <summary>
	/// Splits the signed part into signature-level properties and data-object properties; each kind
	/// has its own destination.
	/// </summary>
	public class SignedPropertiesDestination : ElementDestination<DigitalSignatureImporter> {
		static readonly ElementHandlerTable<DigitalSignatureImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<DigitalSignatureImporter> CreateElementHandlerTable() {
			ElementHandlerTable<DigitalSignatureImporter> result = new ElementHandlerTable<DigitalSignatureImporter>();
			result.Add("SignedSignatureProperties", OnSignedSignatureProperties);
			result.Add("SignedDataObjectProperties", OnSignedDataObjectProperties);
			return result;
		}
		public SignedPropertiesDestination(DigitalSignatureImporter importer)
			: base(importer) {
		}
		protected override ElementHandlerTable<DigitalSignatureImporter> ElementHandlerTable { get { return handlerTable; } }
		#region Handlers
		/// <summary>
		/// SignedSignaturePropertiesDestination receives only the importer, so whatever it reads
		/// has to be stored on the importer.
		/// </summary>
		protected static Destination OnSignedSignatureProperties(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignedSignaturePropertiesDestination(importer);
		}
		protected static Destination OnSignedDataObjectProperties(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignedDataObjectPropertiesDestination(importer);
		}
		#endregion
	}
	#endregion
	#region SignedDataObjectPropertiesDestination
	/// <summary>
	/// Holds nothing itself; it only leads on to CommitmentTypeIndication.
	/// </summary>
	public class SignedDataObjectPropertiesDestination : ElementDestination<DigitalSignatureImporter> {
		static readonly ElementHandlerTable<DigitalSignatureImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<DigitalSignatureImporter> CreateElementHandlerTable() {
			ElementHandlerTable<DigitalSignatureImporter> result = new ElementHandlerTable<DigitalSignatureImporter>();
			result.Add("CommitmentTypeIndication", OnCommitmentTypeIndication);
			return result;
		}
		public SignedDataObjectPropertiesDestination(DigitalSignatureImporter importer)
			: base(importer) {
		}
		protected override ElementHandlerTable<DigitalSignatureImporter> ElementHandlerTable { get { return handlerTable; } }
		#region Handlers
		/// <summary>
		/// A new CommitmentTypeIndicationDestination is made for each indication, so several
		/// indications are read one after another.
		/// </summary>
		protected static Destination OnCommitmentTypeIndication(DigitalSignatureImporter importer, XmlReader reader) {
			return new CommitmentTypeIndicationDestination(importer);
		}
		#endregion
	}
	#endregion
	#region CommitmentTypeIndicationDestination
	/// <summary>
	/// Last routing step of the branch: its single registered child, CommitmentTypeId, is handed to
	/// CommitmentTypeIdDestination.
	/// </summary>
	public class CommitmentTypeIndicationDestination : ElementDestination<DigitalSignatureImporter> {
		static readonly ElementHandlerTable<DigitalSignatureImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<DigitalSignatureImporter> CreateElementHandlerTable() {
			ElementHandlerTable<DigitalSignatureImporter> result = new ElementHandlerTable<DigitalSignatureImporter>();
			result.Add("CommitmentTypeId", OnCommitmentTypeId);
			return result;
		}
		public CommitmentTypeIndicationDestination(DigitalSignatureImporter importer)
			: base(importer) {
		}
		protected override ElementHandlerTable<DigitalSignatureImporter> ElementHandlerTable { get { return handlerTable; } }
		#region Handlers
		/// <summary>
		/// As in the other handlers, the reader is passed in but not used; the new destination
		/// reads the element itself.
		/// </summary>
		protected static Destination OnCommitmentTypeId(DigitalSignatureImporter importer, XmlReader reader) {
			return new CommitmentTypeIdDestination(importer);
		}
		#endregion
	}
	#endregion
}
