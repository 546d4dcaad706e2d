/*
 * Reads a signature's Object element. Manifest and QualifyingProperties go to ManifestDestination
 * and QualifyingPropertiesDestination, and SignatureProperties is followed through
 * SignatureProperty to SignatureInfoV1 and SignatureInfoV2. Those two map each known child element
 * name to a small leaf destination built with a setter lambda. The leaf converts the element text
 * to the setter's type and then calls the setter on Importer.SignatureInfo. All of these leaves
 * write into that one SignatureInfo object, a repeated element overwrites the earlier value, and
 * parsing never throws on bad text: numbers fall back to 0, GUIDs to Guid.Empty and dates to
 * DateTime.MinValue.
 */
using System;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Utils;

namespace CYMENEX.Office.DigitalSignatures.Internal {
	#region SignatureObjectDestination
	/// <summary>
	/// Stateless router for an Object element with three child routes; it creates a new destination
	/// for each child it meets.
	/// </summary>
	public class SignatureObjectDestination : ElementDestination<DigitalSignatureImporter> {
		static readonly ElementHandlerTable<DigitalSignatureImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<DigitalSignatureImporter> CreateElementHandlerTable() {
			ElementHandlerTable<DigitalSignatureImporter> result = new ElementHandlerTable<DigitalSignatureImporter>();
			result.Add("Manifest", OnManifest);
			result.Add("SignatureProperties", OnSignatureProperties);
			result.Add("QualifyingProperties", OnQualifyingProperties);
			return result;
		}
		public SignatureObjectDestination(DigitalSignatureImporter importer)
			: base(importer) {
		}
		protected override ElementHandlerTable<DigitalSignatureImporter> ElementHandlerTable { get { return handlerTable; } }
		#region Handlers
		protected static Destination OnManifest(DigitalSignatureImporter importer, XmlReader reader) {
			return new ManifestDestination(importer);
		}
		protected static Destination OnSignatureProperties(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignaturePropertiesDestination(importer);
		}
		protected static Destination OnQualifyingProperties(DigitalSignatureImporter importer, XmlReader reader) {
			return new QualifyingPropertiesDestination(importer);
		}
		#endregion
	}
	#endregion
	#region SignaturePropertiesDestination
	/// <summary>
	/// Stateless step between SignatureProperties and each SignatureProperty it contains.
	/// </summary>
	public class SignaturePropertiesDestination : ElementDestination<DigitalSignatureImporter> {
		static readonly ElementHandlerTable<DigitalSignatureImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<DigitalSignatureImporter> CreateElementHandlerTable() {
			ElementHandlerTable<DigitalSignatureImporter> result = new ElementHandlerTable<DigitalSignatureImporter>();
			result.Add("SignatureProperty", OnSignatureProperty);
			return result;
		}
		public SignaturePropertiesDestination(DigitalSignatureImporter importer)
			: base(importer) {
		}
		protected override ElementHandlerTable<DigitalSignatureImporter> ElementHandlerTable { get { return handlerTable; } }
		#region Handlers
		protected static Destination OnSignatureProperty(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignaturePropertyDestination(importer);
		}
		#endregion
	}
	#endregion
	#region SignaturePropertyDestination
	/// <summary>
	/// Chooses between the two info layouts; both of them write into the same
	/// Importer.SignatureInfo, so V1 and V2 can appear in either order.
	/// </summary>
	public class SignaturePropertyDestination : ElementDestination<DigitalSignatureImporter> {
		static readonly ElementHandlerTable<DigitalSignatureImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<DigitalSignatureImporter> CreateElementHandlerTable() {
			ElementHandlerTable<DigitalSignatureImporter> result = new ElementHandlerTable<DigitalSignatureImporter>();
			result.Add("SignatureInfoV1", OnSignatureInfoV1);
			result.Add("SignatureInfoV2", OnSignatureInfoV2);
			return result;
		}
		public SignaturePropertyDestination(DigitalSignatureImporter importer)
			: base(importer) {
		}
		protected override ElementHandlerTable<DigitalSignatureImporter> ElementHandlerTable { get { return handlerTable; } }
		#region Handlers
		protected static Destination OnSignatureInfoV1(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignatureInfoV1Destination(importer);
		}
		protected static Destination OnSignatureInfoV2(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignatureInfoV2Destination(importer);
		}
		#endregion
	}
	#endregion
	#region SignatureInfoV1Destination
	/// <summary>
	/// Registers fifteen child names. Eight are read as strings, six as integers (Monitors, both
	/// resolutions, ColorDepth, SignatureProviderDetails and SignatureType) and SignatureProviderId
	/// as a GUID. The leaf type chosen decides how bad text is handled.
	/// </summary>
	public class SignatureInfoV1Destination : ElementDestination<DigitalSignatureImporter> {
		static readonly ElementHandlerTable<DigitalSignatureImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<DigitalSignatureImporter> CreateElementHandlerTable() {
			ElementHandlerTable<DigitalSignatureImporter> result = new ElementHandlerTable<DigitalSignatureImporter>();
			// Element names do not always match the property they set: SetupID sets SetupId,
			// SignatureText sets Text, WindowsVersion sets OSVersion and Monitors sets
			// MonitorCount. When tracing a value, follow the lambda and not the key.
			result.Add("SetupID", OnSetupId);
			result.Add("SignatureText", OnSignatureText);
			result.Add("SignatureImage", OnSignatureImage);
			result.Add("SignatureComments", OnSignatureComments);
			result.Add("WindowsVersion", OnWindowsVersion);
			result.Add("OfficeVersion", OnOfficeVersion);
			result.Add("ApplicationVersion", OnApplicationVersion);
			result.Add("Monitors", OnMonitors);
			result.Add("HorizontalResolution", OnHorizontalResolution);
			result.Add("VerticalResolution", OnVerticalResolution);
			result.Add("ColorDepth", OnColorDepth);
			result.Add("SignatureProviderId", OnSignatureProviderId);
			result.Add("SignatureProviderUrl", OnSignatureProviderUrl);
			result.Add("SignatureProviderDetails", OnSignatureProviderDetails);
			result.Add("SignatureType", OnSignatureType);
			return result;
		}
		public SignatureInfoV1Destination(DigitalSignatureImporter importer)
			: base(importer) {
		}
		protected override ElementHandlerTable<DigitalSignatureImporter> ElementHandlerTable { get { return handlerTable; } }
		#region Handlers
		protected static Destination OnSetupId(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignatureInfoStringPropertyValueDestination(importer, (info, value) => info.SetupId = value);
		}
		protected static Destination OnSignatureText(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignatureInfoStringPropertyValueDestination(importer, (info, value) => info.Text = value);
		}
		protected static Destination OnSignatureImage(DigitalSignatureImporter importer, XmlReader reader) {
			// The image text is stored as the raw string, with no decoding at this point.
			return new SignatureInfoStringPropertyValueDestination(importer, (info, value) => info.SignatureImage = value);
		}
		protected static Destination OnSignatureComments(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignatureInfoStringPropertyValueDestination(importer, (info, value) => info.Comments = value);
		}
		protected static Destination OnWindowsVersion(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignatureInfoStringPropertyValueDestination(importer, (info, value) => info.OSVersion = value);
		}
		protected static Destination OnOfficeVersion(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignatureInfoStringPropertyValueDestination(importer, (info, value) => info.OfficeVersion = value);
		}
		protected static Destination OnApplicationVersion(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignatureInfoStringPropertyValueDestination(importer, (info, value) => info.ApplicationVersion = value);
		}
		protected static Destination OnMonitors(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignatureInfoIntegerPropertyValueDestination(importer, (info, value) => info.MonitorCount = value);
		}
		protected static Destination OnHorizontalResolution(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignatureInfoIntegerPropertyValueDestination(importer, (info, value) => info.HorizontalResolution = value);
		}
		protected static Destination OnVerticalResolution(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignatureInfoIntegerPropertyValueDestination(importer, (info, value) => info.VerticalResolution = value);
		}
		protected static Destination OnColorDepth(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignatureInfoIntegerPropertyValueDestination(importer, (info, value) => info.ColorDepth = value);
		}
		protected static Destination OnSignatureProviderId(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignatureInfoGuidPropertyValueDestination(importer, (info, value) => info.SignatureProviderId = value);
		}
		protected static Destination OnSignatureProviderUrl(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignatureInfoStringPropertyValueDestination(importer, (info, value) => info.SignatureProviderUrl = value);
		}
		protected static Destination OnSignatureProviderDetails(DigitalSignatureImporter importer, XmlReader reader) {
			// A C# cast from int to an enum does not check the value, so any parsed number,
			// including the 0 that bad text falls back to, is stored as SignatureProviderFlags.
			return new SignatureInfoIntegerPropertyValueDestination(importer, (info, value) => info.SignatureProviderDetails = (SignatureProviderFlags)value);
		}
		protected static Destination OnSignatureType(DigitalSignatureImporter importer, XmlReader reader) {
			// The same unchecked cast applies here: for example, 99 is stored as a SignatureType
			// even if no member has that value.
			return new SignatureInfoIntegerPropertyValueDestination(importer, (info, value) => info.SignatureType = (SignatureType)value);
		}
		#endregion
	}
	#endregion
	#region SignatureInfoPropertyValueDestination
	/// <summary>
	/// Holds the setter that the typed subclasses call after converting the text. The action is
	/// checked with Guard.ArgumentNotNull before being stored, and it is read-only afterwards.
	/// </summary>
	public abstract class SignatureInfoPropertyValueDestination<TValue> : LeafElementDestination<DigitalSignatureImporter> {
		public SignatureInfoPropertyValueDestination(DigitalSignatureImporter importer, Action<SignatureInfo, TValue> action)
			: base(importer) {
			Guard.ArgumentNotNull(action, nameof(action));
			Action = action;
		}
		public Action<SignatureInfo, TValue> Action { get; }
	}
	#endregion
	#region SignatureInfoStringPropertyValueDestination
	public class SignatureInfoStringPropertyValueDestination : SignatureInfoPropertyValueDestination<string> {
		public SignatureInfoStringPropertyValueDestination(DigitalSignatureImporter importer, Action<SignatureInfo, string> action)
			: base(importer, action) {
		}
		/// <summary>
		/// Passes the text through unchanged, with no trimming or decoding.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			string value = reader.Value;
			Action(Importer.SignatureInfo, value);
			return true;
		}
	}
	#endregion
	#region SignatureInfoIntegerPropertyValueDestination
	public class SignatureInfoIntegerPropertyValueDestination : SignatureInfoPropertyValueDestination<int> {
		public SignatureInfoIntegerPropertyValueDestination(DigitalSignatureImporter importer, Action<SignatureInfo, int> action)
			: base(importer, action) {
		}
		/// <summary>
		/// int.TryParse here uses NumberStyles.Integer and the current culture, so " 1024 " gives
		/// 1024 and "-3" gives -3, while "1,024", "2.0" and "3000000000" (overflow) all give 0. A
		/// stored 0 cannot be told apart from a literal "0".
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			string value = reader.Value;
			int number;
			if(!int.TryParse(value, out number))
				number = 0;
			Action(Importer.SignatureInfo, number);
			return true;
		}
	}
	#endregion
	#region SignatureInfoGuidPropertyValueDestination
	public class SignatureInfoGuidPropertyValueDestination : SignatureInfoPropertyValueDestination<Guid> {
		public SignatureInfoGuidPropertyValueDestination(DigitalSignatureImporter importer,  Action<SignatureInfo, Guid> action)
			: base(importer, action) {
		}
		/// <summary>
		/// Guid.TryParse accepts the usual layouts, for example with or without hyphens or braces;
		/// any other text gives Guid.Empty.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			string value = reader.Value;
			Guid guid;
			if(!Guid.TryParse(value, out guid))
				guid = Guid.Empty;
			Action(Importer.SignatureInfo, guid);
			return true;
		}
	}
	#endregion
	#region SignatureInfoUtcDateTimePropertyValueDestination
	public class SignatureInfoUtcDateTimePropertyValueDestination : SignatureInfoPropertyValueDestination<DateTime> {
		public SignatureInfoUtcDateTimePropertyValueDestination(DigitalSignatureImporter importer, Action<SignatureInfo, DateTime> action)
			: base(importer, action) {
		}
		/// <summary>
		/// The invariant culture makes the result independent of machine settings. With
		/// AssumeUniversal and AdjustToUniversal, text without an offset is read as UTC, and text
		/// with an offset is converted, so 12:00 at +02:00 becomes 10:00 with Kind Utc. Unparsable
		/// text gives DateTime.MinValue.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			string value = reader.Value;
			DateTime date;
			if(!DateTime.TryParse(value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal, out date))
				date = DateTime.MinValue;
			Action(Importer.SignatureInfo, date);
			return true;
		}
	}
	#endregion
	#region SignatureInfoV2Destination
	/// <summary>
	/// Handles only the two address fields, and writes them into the same SignatureInfo object that
	/// SignatureInfoV1Destination fills.
	/// </summary>
	public class SignatureInfoV2Destination : ElementDestination<DigitalSignatureImporter> {
		static readonly ElementHandlerTable<DigitalSignatureImporter> handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable<DigitalSignatureImporter> CreateElementHandlerTable() {
			ElementHandlerTable<DigitalSignatureImporter> result = new ElementHandlerTable<DigitalSignatureImporter>();
			result.Add("Address1", OnAddress1);
			result.Add("Address2", OnAddress2);
			return result;
		}
		public SignatureInfoV2Destination(DigitalSignatureImporter importer)
			: base(importer) {
		}
		protected override ElementHandlerTable<DigitalSignatureImporter> ElementHandlerTable { get { return handlerTable; } }
		#region Handlers
		protected static Destination OnAddress1(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignatureInfoStringPropertyValueDestination(importer, (info, value) => info.Address1 = value);
		}
		protected static Destination OnAddress2(DigitalSignatureImporter importer, XmlReader reader) {
			return new SignatureInfoStringPropertyValueDestination(importer, (info, value) => info.Address2 = value);
		}
		#endregion
	}
	#endregion
}
