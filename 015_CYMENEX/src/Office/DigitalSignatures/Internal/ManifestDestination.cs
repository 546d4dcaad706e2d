/*
 * Reads the Reference entries of a signature manifest into DigitalSignaturePackageReferenceItem
 * objects. ManifestDestination creates one item per Reference element and adds it to
 * importer.PackageReferences at once. It then hands that same item to a ReferenceDestination,
 * which fills Uri and PackageFileName from the URI attribute and passes the item to the
 * destinations for DigestMethod, DigestValue and Transforms. Those children each set a different
 * field of the shared item, so their order does not matter, but a repeated child overwrites the
 * earlier value. The child handlers find their ReferenceDestination through
 * importer.PeekDestination, so that destination must be the current one when they run.
 */
using System.Collections.Generic;
using System.Xml;
using CYMENEX.Office;

namespace CYMENEX.Office.DigitalSignatures.Internal {
	#region ManifestDestination
	/// <summary>
	/// Routes each Reference child of a manifest to its own ReferenceDestination; the handler table
	/// is static, so all instances share it.
	/// </summary>
	public class ManifestDestination : ElementDestination<DigitalSignatureImporter> {
		static readonly ElementHandlerTable<DigitalSignatureImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<DigitalSignatureImporter> CreateElementHandlerTable() {
			ElementHandlerTable<DigitalSignatureImporter> result = new ElementHandlerTable<DigitalSignatureImporter>();
			result.Add("Reference", OnReference);
			return result;
		}
		public ManifestDestination(DigitalSignatureImporter importer)
			: base(importer) {
		}
		protected override ElementHandlerTable<DigitalSignatureImporter> ElementHandlerTable { get { return handlerTable; } }
		#region Handlers
		/// <summary>
		/// The item joins the importer's list before any of its children are read and is then
		/// filled in place. Two Reference elements give two separate items, with no merging by URI.
		/// </summary>
		protected static Destination OnReference(DigitalSignatureImporter importer, XmlReader reader) {
			DigitalSignaturePackageReferenceItem reference = new DigitalSignaturePackageReferenceItem();
			importer.PackageReferences.Add(reference);
			return new ReferenceDestination(importer, reference);
		}
		#endregion
	}
	#endregion
	#region ReferenceDestination
	/// <summary>
	/// Fills one package reference item from a Reference element: the attributes are read on open
	/// and the child elements are dispatched to leaf or list destinations that write into the same
	/// item.
	/// </summary>
	public class ReferenceDestination : ElementDestination<DigitalSignatureImporter> {
		#region Static Members
		static readonly ElementHandlerTable<DigitalSignatureImporter> handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// Maps escaped text to the single character it stands for; DecodeUri applies it. It has 37
		/// entries: 32 numeric ones for codes 0 to 31 plus five named entities.
		/// </summary>
		static readonly Dictionary<string, char> xmlCharsOffice2003XMLReplacementDecodeTable = CreateVariableOffice2003XMLReplacementDecodeTable();
		static ElementHandlerTable<DigitalSignatureImporter> CreateElementHandlerTable() {
			ElementHandlerTable<DigitalSignatureImporter> result = new ElementHandlerTable<DigitalSignatureImporter>();
			result.Add("DigestMethod", OnDigestMethod);
			result.Add("DigestValue", OnDigestValue);
			result.Add("Transforms", OnTransforms);
			return result;
		}
		static Dictionary<string, char> CreateVariableOffice2003XMLReplacementDecodeTable() {
			Dictionary<string, char> result = new Dictionary<string, char>();
			// Covers "&#0;" through "&#31;"; for example "&#9;" maps to a tab.
			for(char c = '\x00'; c <= 31; c++)
				result.Add(string.Format("&#{0};", (int)c), c);
			// The numeric keys are plain decimal with no padding or hex form, so only spellings
			// like "&#10;" are decoded; "&#010;" or "&#xA;" stay in the string unchanged.
			result.Add("&quot;", '"');
			result.Add("&apos;", '\'');
			result.Add("&amp;", '&');
			result.Add("&lt;", '<');
			result.Add("&gt;", '>');
			return result;
		}
		#endregion
		#region Fields
		/// <summary>
		/// The item that is created and listed by ManifestDestination.OnReference; this class and
		/// its children only fill it.
		/// </summary>
		readonly DigitalSignaturePackageReferenceItem reference;
		#endregion
		public ReferenceDestination(DigitalSignatureImporter importer, DigitalSignaturePackageReferenceItem reference)
			: base(importer) {
			this.reference = reference;
		}
		protected override ElementHandlerTable<DigitalSignatureImporter> ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// For a URI such as "/word/document.xml?ContentType=text/xml", Uri keeps the whole decoded
		/// string while PackageFileName becomes "/word/document.xml", the part before the first
		/// '?'. A missing URI attribute gives null, and DecodeUri's first Replace call then throws
		/// NullReferenceException.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			string uri = DecodeUri(reader.GetAttribute("URI"));
			reference.Uri = uri;
			int positionOfSeparator = uri.IndexOf('?');
			if(positionOfSeparator < 0)
				reference.PackageFileName = uri;
			else
				reference.PackageFileName = uri.Substring(0, positionOfSeparator);
		}
		/// <summary>
		/// Runs every table entry over the value as a plain string replacement, each pass working
		/// on the result of the previous one; for example "a&amp;lt;b&amp;amp;c" comes out as
		/// "a&lt;b&amp;c".
		/// </summary>
		string DecodeUri(string value) {
			foreach(string key in xmlCharsOffice2003XMLReplacementDecodeTable.Keys) {
				string newValue = new string(xmlCharsOffice2003XMLReplacementDecodeTable[key], 1);
				value = value.Replace(key, newValue);
			}
			return value;
		}
		/// <summary>
		/// The handlers below call this while their Reference element is being read, so the top
		/// destination is expected to be this ReferenceDestination; any other type on top makes the
		/// cast throw InvalidCastException.
		/// </summary>
		static ReferenceDestination GetThis(DigitalSignatureImporter importer)	 {
			return (ReferenceDestination)importer.PeekDestination();
		}
		#region Handlers
		protected static Destination OnDigestMethod(DigitalSignatureImporter importer, XmlReader reader) {
			return new DigestMethodDestination(importer, GetThis(importer).reference);
		}
		protected static Destination OnDigestValue(DigitalSignatureImporter importer, XmlReader reader) {
			return new DigestValueDestination(importer, GetThis(importer).reference);
		}
		protected static Destination OnTransforms(DigitalSignatureImporter importer, XmlReader reader) {
			DigitalSignaturePackageReferenceItem reference = GetThis(importer).reference;
			// A fresh list is assigned before TransformsDestination fills it, so a second
			// Transforms element inside the same Reference replaces the entries of the first
			// rather than adding to them.
			reference.Transforms = new List<XmlTransformInfo>();
			return new TransformsDestination(importer, reference.Transforms);
		}
		#endregion
	}
	#endregion
	#region DigestMethodDestination
	/// <summary>
	/// Leaf that reads only the start tag and stores the Algorithm attribute;
	/// XmlReader.GetAttribute returns null when the attribute is absent, so DigestMethod can end up
	/// null.
	/// </summary>
	public class DigestMethodDestination : LeafElementDestination<DigitalSignatureImporter> {
		readonly DigitalSignaturePackageReferenceItem reference;
		public DigestMethodDestination(DigitalSignatureImporter importer, DigitalSignaturePackageReferenceItem reference)
			: base(importer) {
			this.reference = reference;
		}
		public override void ProcessElementOpen(XmlReader reader) {
			reference.DigestMethod = reader.GetAttribute("Algorithm");
		}
	}
	#endregion
	#region DigestValueDestination
	public class DigestValueDestination : LeafElementDestination<DigitalSignatureImporter> {
		readonly DigitalSignaturePackageReferenceItem reference;
		public DigestValueDestination(DigitalSignatureImporter importer, DigitalSignaturePackageReferenceItem reference)
			: base(importer) {
			this.reference = reference;
		}
		/// <summary>
		/// Stores the element text as it stands, without base64 decoding; every call assigns rather
		/// than appends, so only the last text seen is kept.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			reference.DigestValue = reader.Value;
			return true;
		}
	}
	#endregion
}
