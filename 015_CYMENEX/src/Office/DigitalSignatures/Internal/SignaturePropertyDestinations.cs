/*
 * Reads the signed signature properties of a signature into importer.SignatureInfo. Each container
 * destination owns a static table, built once per type, that maps child element names to factory
 * methods creating the child's destination. Leaf destinations then write text or attribute values
 * into SignatureInfo or its Policy object. The policy destinations all write into the existing
 * SignatureInfo.Policy, which nothing in this file creates, so it has to exist before a
 * SignaturePolicyIdentifier element is reached. Data flows from SignedSignatureProperties to
 * SignaturePolicyIdentifier, then to either SignaturePolicyImplied or SignaturePolicyId with its
 * SigPolicyId, SigPolicyHash and Transforms children.
 */
namespace CYMENEX.Office.DigitalSignatures.Internal {
	using System;
	using System.Xml;
	using CYMENEX.Office;
	public class SignedSignaturePropertiesDestination : ElementDestination<DigitalSignatureImporter> {
		/// <summary>
		/// Built once when the type is initialised and shared by every instance, so it may hold
		/// only name-to-factory mappings, never per-signature data.
		/// </summary>
		static readonly ElementHandlerTable<DigitalSignatureImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<DigitalSignatureImporter> CreateElementHandlerTable() {
			ElementHandlerTable<DigitalSignatureImporter> result = new ElementHandlerTable<DigitalSignatureImporter>();
			result.Add("SignatureProductionPlace", new ElementHandler<DigitalSignatureImporter>(OnSignatureProductionPlace));
			result.Add("SigningTime", new ElementHandler<DigitalSignatureImporter>(OnSigningTime));
			result.Add("SignerRole", new ElementHandler<DigitalSignatureImporter>(OnSignerRole));
			result.Add("SignaturePolicyIdentifier", new ElementHandler<DigitalSignatureImporter>(OnSignaturePolicyIdentifier));
			return result;
		}
		public SignedSignaturePropertiesDestination(DigitalSignatureImporter importer) : base(importer) {
		}

		protected override ElementHandlerTable<DigitalSignatureImporter> ElementHandlerTable { get { return handlerTable; } }

		protected static Destination OnSignatureProductionPlace(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignatureProductionPlaceDestination(importer);
		}
		protected static Destination OnSigningTime(DigitalSignatureImporter importer, XmlReader reader) {
			// Signing time gets a setter delegate rather than a dedicated destination, so the
			// general UTC date-time destination can be reused while only this lambda decides that
			// its value goes to SignatureInfo.Time.
			return new SignatureInfoUtcDateTimePropertyValueDestination(importer, delegate(SignatureInfo info, DateTime value) { info.Time = value; });
		}
		protected static Destination OnSignerRole(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignerRoleDestination(importer);
		}
		protected static Destination OnSignaturePolicyIdentifier(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignaturePolicyIdentifierDestination(importer);
		}
	}
	/// <summary>
	/// Chooses between an explicit policy (SignaturePolicyId) and an implied one
	/// (SignaturePolicyImplied); the two children set Policy.IsImplied to opposite values.
	/// </summary>
	public class SignaturePolicyIdentifierDestination : ElementDestination<DigitalSignatureImporter> {
		#region static
		static readonly ElementHandlerTable<DigitalSignatureImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<DigitalSignatureImporter> CreateElementHandlerTable() {
			ElementHandlerTable<DigitalSignatureImporter> result = new ElementHandlerTable<DigitalSignatureImporter>();
			result.Add("SignaturePolicyId", new ElementHandler<DigitalSignatureImporter>(OnSignaturePolicyId));
			result.Add("SignaturePolicyImplied", new ElementHandler<DigitalSignatureImporter>(OnSignaturePolicyImplied));
			return result;
		}
		#endregion
		public SignaturePolicyIdentifierDestination(DigitalSignatureImporter importer) : base(importer) {
		}
		protected override ElementHandlerTable<DigitalSignatureImporter> ElementHandlerTable { get { return handlerTable; } }

		protected static Destination OnSignaturePolicyImplied(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignaturePolicyImpliedDestination(importer);
		}
		protected static Destination OnSignaturePolicyId(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignaturePolicyIdDestination(importer);
		}
	}
	public class SignaturePolicyImpliedDestination : LeafElementDestination<DigitalSignatureImporter> {
		public SignaturePolicyImpliedDestination(DigitalSignatureImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// No text is read here; the element's presence alone marks the policy as implied.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			Importer.SignatureInfo.Policy.IsImplied = true;
		}
	}
	public class SignaturePolicyIdDestination : ElementDestination<DigitalSignatureImporter> {
		#region static
		static readonly ElementHandlerTable<DigitalSignatureImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<DigitalSignatureImporter> CreateElementHandlerTable() {
			ElementHandlerTable<DigitalSignatureImporter> result = new ElementHandlerTable<DigitalSignatureImporter>();
			result.Add("SigPolicyId", new ElementHandler<DigitalSignatureImporter>(OnSigPolicyId));
			result.Add("SigPolicyHash", new ElementHandler<DigitalSignatureImporter>(OnSigPolicyHash));
			result.Add("Transforms", new ElementHandler<DigitalSignatureImporter>(OnTransforms));
			return result;
		}
		#endregion
		public SignaturePolicyIdDestination(DigitalSignatureImporter importer) : base(importer) {
		}
		protected override ElementHandlerTable<DigitalSignatureImporter> ElementHandlerTable { get { return handlerTable; } }

		/// <summary>
		/// Clearing IsImplied on open pairs with SignaturePolicyImpliedDestination: if both
		/// elements occur, whichever is opened last decides the flag.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			Importer.SignatureInfo.Policy.IsImplied = false;
		}
		protected static Destination OnSigPolicyId(DigitalSignatureImporter importer, XmlReader reader) {
			return new SigPolicyIdDestination(importer);
		}
		protected static Destination OnSigPolicyHash(DigitalSignatureImporter importer, XmlReader reader) {
			return new SigPolicyHashDestination(importer);
		}
		protected static Destination OnTransforms(DigitalSignatureImporter importer, XmlReader reader) {
			// The policy's Transformations list is handed to the transforms destination, so that
			// destination, not this class, decides what is added to it.
			return new SigPolicyTransformsDestination(importer, importer.SignatureInfo.Policy.Transformations);
		}
	}
	public class SigPolicyIdDestination : ElementDestination<DigitalSignatureImporter> {
		#region static
		static readonly ElementHandlerTable<DigitalSignatureImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<DigitalSignatureImporter> CreateElementHandlerTable() {
			ElementHandlerTable<DigitalSignatureImporter> result = new ElementHandlerTable<DigitalSignatureImporter>();
			// The same Identifier and Description names appear in CommitmentTypeIdDestination's
			// table. Because each destination has its own table, here they go to the policy fields
			// instead of the commitment type.
			result.Add("Identifier", new ElementHandler<DigitalSignatureImporter>(OnSigPolicyIdentifier));
			result.Add("Description", new ElementHandler<DigitalSignatureImporter>(OnSigPolicyDescription));
			return result;
		}
		#endregion
		public SigPolicyIdDestination(DigitalSignatureImporter importer) : base(importer) {
		}
		protected override ElementHandlerTable<DigitalSignatureImporter> ElementHandlerTable { get { return handlerTable; } }
		protected static Destination OnSigPolicyIdentifier(DigitalSignatureImporter importer, XmlReader reader) {
			return new SigPolicyIdentifierDestination(importer);
		}
		protected static Destination OnSigPolicyDescription(DigitalSignatureImporter importer, XmlReader reader) {
			return new OnSigPolicyDescriptionDestination(importer);
		}
	}
	public class SigPolicyIdentifierDestination : LeafElementDestination<DigitalSignatureImporter> {
		public SigPolicyIdentifierDestination(DigitalSignatureImporter importer) : base(importer) {
		}
		/// <summary>
		/// Each call overwrites Policy.Identifier, so only the last text seen is kept.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			Importer.SignatureInfo.Policy.Identifier = reader.Value;
			return true;
		}
	}
	public class OnSigPolicyDescriptionDestination : LeafElementDestination<DigitalSignatureImporter> {
		public OnSigPolicyDescriptionDestination(DigitalSignatureImporter importer) : base(importer) {
		}
		/// <summary>
		/// Follows the same overwrite rule as the identifier, applied to Policy.Description.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			Importer.SignatureInfo.Policy.Description = reader.Value;
			return true;
		}
	}
	/// <summary>
	/// Routes the DigestMethod and DigestValue children of the policy hash to separate
	/// destinations; this class itself stores nothing.
	/// </summary>
	public class SigPolicyHashDestination : ElementDestination<DigitalSignatureImporter> {
		#region static
		static readonly ElementHandlerTable<DigitalSignatureImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<DigitalSignatureImporter> CreateElementHandlerTable() {
			ElementHandlerTable<DigitalSignatureImporter> result = new ElementHandlerTable<DigitalSignatureImporter>();
			result.Add("DigestMethod", new ElementHandler<DigitalSignatureImporter>(OnSigPolicyHashDigestMethod));
			result.Add("DigestValue", new ElementHandler<DigitalSignatureImporter>(OnSigPolicyHashDigestValue));
			return result;
		}
		#endregion
		public SigPolicyHashDestination(DigitalSignatureImporter importer) : base(importer) {
		}
		protected override ElementHandlerTable<DigitalSignatureImporter> ElementHandlerTable { get { return handlerTable; } }

		protected static Destination OnSigPolicyHashDigestMethod(DigitalSignatureImporter importer, XmlReader reader) {
			return new SigPolicyHashDigestMethodDestination(importer);
		}
		protected static Destination OnSigPolicyHashDigestValue(DigitalSignatureImporter importer, XmlReader reader) {
			return new SigPolicyHashDigestValueDestination(importer);
		}
	}
	public class SigPolicyHashDigestMethodDestination : LeafElementDestination<DigitalSignatureImporter> {
		public SigPolicyHashDigestMethodDestination(DigitalSignatureImporter importer) : base(importer) {
		}
		/// <summary>
		/// GetAttribute returns null when Algorithm is absent, and that null goes to
		/// XAdESHelper.GetHashAlgorithmType unchanged. Whatever that call returns replaces any
		/// DigestMethod set earlier.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			string algorithm = reader.GetAttribute("Algorithm");
			Importer.SignatureInfo.Policy.DigestMethod = XAdESHelper.GetHashAlgorithmType(algorithm);
		}
	}
	/// <summary>
	/// Appends the Algorithm attribute of one transform element to the list passed to its
	/// constructor. The list is held by reference, not built here, so each addition is visible to
	/// whoever supplied it.
	/// </summary>
	public class SigPolicyTransformDestination : LeafElementDestination<DigitalSignatureImporter> {
		readonly System.Collections.Generic.IList<string> transforms;
		public SigPolicyTransformDestination(DigitalSignatureImporter importer, System.Collections.Generic.IList<string> transforms) : base(importer) {
			this.transforms = transforms;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			string algorithm = reader.GetAttribute("Algorithm");
			// A missing or empty Algorithm attribute is skipped rather than added, and the code
			// makes no check for duplicates.
			if (!string.IsNullOrEmpty(algorithm))
				transforms.Add(algorithm);
		}
	}
}
