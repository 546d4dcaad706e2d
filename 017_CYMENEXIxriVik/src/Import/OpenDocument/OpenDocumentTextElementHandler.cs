/*
 * Supplies the base classes that turn elements of an OpenDocument text stream into importer
 * destinations, plus leaf destinations for bookmarks and document metadata. Every
 * ElementDestination resolves a child element by its local name in the table its subclass returns,
 * then calls the matching static factory with the importer. Leaf destinations return the shared
 * empty table, so none of their children are resolved. State flows through the importer: bookmarks
 * collect in its Bookmarks dictionary keyed by name, and metadata destinations write text into the
 * document model's DocumentProperties and CustomProperties as it is read.
 */
using System;
using System.Xml;
using System.Collections.Generic;

using CYMENEX.Office;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenDocument {
	#region ElementHandlerTable
	public class ElementHandlerTable : Dictionary<string, ElementHandler> {
		/// <summary>
		/// One instance is shared by every leaf destination, so anything added to it would become a
		/// handler for all of them.
		/// </summary>
		static readonly ElementHandlerTable empty = new ElementHandlerTable();
		public static ElementHandlerTable Empty { get { return empty; } }
	}
	#endregion

	#region ElementDestination
	public abstract class ElementDestination : Destination {
		protected ElementDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}

		/// <summary>
		/// Hides the base property with the concrete importer type; the constructor only accepts an
		/// OpenDocumentTextImporter, which keeps this cast valid.
		/// </summary>
		internal virtual new OpenDocumentTextImporter Importer { get { return (OpenDocumentTextImporter)base.Importer; } }

		internal CYMENEX.IxriVik.Model.DocumentModel DocumentModel {
			get { return Importer.DocumentModel; }
		}

		protected internal CYMENEX.Office.UnitsConverter UnitsConverter {
			get {
				return Importer.UnitsConverter;
			}
		}

		#region UnitsConvertValues
		/// <summary>
		/// Both conversions go through the importer's UnitsConverter, so the results depend on the
		/// units that converter is set up for.
		/// </summary>
		internal int GetIntegerDocumentValue(CYMENEX.Office.Utils.ValueInfo valueInfo) {
			return CYMENEX.IxriVik.Export.OpenDocument.ImportHelper.GetIntegerDocumentValue(valueInfo, UnitsConverter);
		}
		internal int GetPositiveIntegerDocumentValue(CYMENEX.Office.Utils.ValueInfo valueInfo) {
			// Drops the sign, so a value that converts to -720 yields 720.
			return Math.Abs(GetIntegerDocumentValue(valueInfo));
		}
		internal float GetFloatDocumentValue(CYMENEX.Office.Utils.ValueInfo valueInfo) {
			return CYMENEX.IxriVik.Export.OpenDocument.ImportHelper.GetFloatDocumentValue(valueInfo, UnitsConverter);
		}
		#endregion

		/// <summary>
		/// A whitespace node is reported for processing only when it is exactly one space and the
		/// importer's current destination is a span, which keeps a single space between inline
		/// elements; all other whitespace is not.
		/// </summary>
		public override bool ShouldProcessWhitespaces(XmlReader reader) {
			bool isWhitespace = reader.NodeType == XmlNodeType.Whitespace;
			if (!isWhitespace)
				return false;
			return Importer.PeekDestination() is SpanDestination && reader.Value == " ";
		}
		/// <summary>
		/// Lookup uses the local name only, so the namespace prefix plays no part; an unknown name
		/// yields null instead of a destination.
		/// </summary>
		protected override Destination ProcessCurrentElement(XmlReader reader) {
			string elementName = reader.LocalName;
			ElementHandler handler;
			if (ElementHandlerTable.TryGetValue(elementName, out handler))
				return handler(Importer, reader);
			else
				return null;
		}
		/// <summary>
		/// Each concrete destination returns the table of child handlers it accepts, and
		/// ProcessCurrentElement consults it for every child element.
		/// </summary>
		protected internal abstract ElementHandlerTable ElementHandlerTable { get; }
		/// <summary>
		/// Open, close and text handling do nothing here; subclasses override only the steps they
		/// need.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
		}
		public override void ProcessElementClose(XmlReader reader) {
		}
		public override bool ProcessText(XmlReader reader) {
			return true;
		}
	}
	#endregion

	#region LeafElementDestination
	public abstract class LeafElementDestination : ElementDestination {
		protected LeafElementDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return ElementHandlerTable.Empty; } }
	}
	#endregion

	#region EmptyDestianation
	/// <summary>
	/// Accepts an element and ignores its content: it has no child handlers and keeps the no-op
	/// open, close and text handling.
	/// </summary>
	public class EmptyDestianation : LeafElementDestination {
		public EmptyDestianation(OpenDocumentTextImporter importer)
			: base(importer) {
		}
	}
	#endregion

	#region BookmarkElementDestinationBase
	public abstract class BookmarkElementDestinationBase : LeafElementDestination {
		protected BookmarkElementDestinationBase(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Start, end and collapsed bookmark elements with the same trimmed name share one
		/// ImportBookmarkInfo. The first element seen creates and registers it, and later ones only
		/// set their own position on it.
		/// </summary>
		public override void ProcessElementOpen(XmlReader reader) {
			string name = CYMENEX.IxriVik.Export.OpenDocument.ImportHelper.GetTextStringAttribute(reader, "name");
			if (!String.IsNullOrEmpty(name)) {
				name = name.Trim();
			}
			IxriVik.Internal.ImportBookmarkInfo bookmark;
			if (!Importer.Bookmarks.TryGetValue(name, out bookmark)) {
				bookmark = new IxriVik.Internal.ImportBookmarkInfo();
				bookmark.Name = name;
				Importer.Bookmarks.Add(name, bookmark);
			}
			AssignBookmarkPosition(bookmark);
		}
		protected internal abstract void AssignBookmarkPosition(IxriVik.Internal.ImportBookmarkInfo bookmark);
	}
	#endregion

	#region BookmarkElementDestination
	public class BookmarkElementDestination : BookmarkElementDestinationBase {
		public BookmarkElementDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}

		/// <summary>
		/// A single bookmark element marks a point, so start and end both take the current log
		/// position.
		/// </summary>
		protected internal override void AssignBookmarkPosition(IxriVik.Internal.ImportBookmarkInfo bookmark) {
			bookmark.Start = Importer.InputPosition.LogPosition;
			bookmark.End = Importer.InputPosition.LogPosition;
		}
	}
	#endregion

	#region BookmarkStartElementDestination
	public class BookmarkStartElementDestination : BookmarkElementDestinationBase {
		public BookmarkStartElementDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		protected internal override void AssignBookmarkPosition(IxriVik.Internal.ImportBookmarkInfo bookmark) {
			bookmark.Start = Importer.InputPosition.LogPosition;
		}
	}
	#endregion

	#region BookmarkEndElementDestination
	public class BookmarkEndElementDestination : BookmarkElementDestinationBase {
		public BookmarkEndElementDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		protected internal override void AssignBookmarkPosition(IxriVik.Internal.ImportBookmarkInfo bookmark) {
			bookmark.End = Importer.InputPosition.LogPosition;
		}
	}
	#endregion

	#region DestinationDocumentProperties
	public class DestinationDocumentProperties : LeafElementDestination {
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();

		/// <summary>
		/// Keys are the local names of metadata elements; for example, creator fills
		/// LastModifiedBy, initial-creator fills Creator, and date fills Modified.
		/// </summary>
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("creation-date", OnCreated);
			result.Add("description", OnDescription);
			result.Add("initial-creator", OnCreator);
			result.Add("keyword", OnKeywords);
			result.Add("creator", OnLastModifiedBy);
			result.Add("print-date", OnLastPrinted);
			result.Add("date", OnModified);
			result.Add("editing-cycles", OnRevision);
			result.Add("subject", OnSubject);
			result.Add("title", OnTitle);
			result.Add("template", OnTemplate);
			result.Add("generator", OnGenerator);
			result.Add("user-defined", OnUserDefined);
			return result;
		}

		/// <summary>
		/// Date properties are overwritten by each matching element, because
		/// GetDateTimeDocumentPropertyDestination does not check the current value passed to it.
		/// </summary>
		protected static Destination OnCreated(OpenDocumentTextImporter importer, System.Xml.XmlReader reader) {
			return GetDateTimeDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Created = value, importer.DocumentModel.DocumentProperties.Created);
		}
		protected static Destination OnDescription(OpenDocumentTextImporter importer, System.Xml.XmlReader reader) {
			return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Description = value, importer.DocumentModel.DocumentProperties.Description);
		}
		protected static Destination OnCreator(OpenDocumentTextImporter importer, System.Xml.XmlReader reader) {
			return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Creator = value, importer.DocumentModel.DocumentProperties.Creator);
		}
		protected static Destination OnKeywords(OpenDocumentTextImporter importer, System.Xml.XmlReader reader) {
			return new KeywordsDocumentPropertyDestination(importer);
		}
		protected static Destination OnLastModifiedBy(OpenDocumentTextImporter importer, System.Xml.XmlReader reader) {
			return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.LastModifiedBy = value, importer.DocumentModel.DocumentProperties.LastModifiedBy);
		}
		protected static Destination OnLastPrinted(OpenDocumentTextImporter importer, System.Xml.XmlReader reader) {
			return GetDateTimeDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.LastPrinted = value, importer.DocumentModel.DocumentProperties.LastPrinted);
		}
		protected static Destination OnModified(OpenDocumentTextImporter importer, System.Xml.XmlReader reader) {
			return GetDateTimeDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Modified = value, importer.DocumentModel.DocumentProperties.Modified);
		}
		/// <summary>
		/// Per-instance flag, so only the first editing-cycles element under this metadata element
		/// sets the revision.
		/// </summary>
		bool shouldProcessRevision = true;
		protected static Destination OnRevision(OpenDocumentTextImporter importer, System.Xml.XmlReader reader) {
			// The handler is static, so it reaches the flag through the importer's current
			// destination, and this cast requires that destination to be the
			// DestinationDocumentProperties that owns the table.
			DestinationDocumentProperties thisDestination = (DestinationDocumentProperties)importer.PeekDestination();
			if (!thisDestination.shouldProcessRevision)
				return null;
			thisDestination.shouldProcessRevision = false;
			return new RevisionDocumentPropertyDestination(importer);
		}
		protected static Destination OnSubject(OpenDocumentTextImporter importer, System.Xml.XmlReader reader) {
			return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Subject = value, importer.DocumentModel.DocumentProperties.Subject);
		}
		protected static Destination OnTitle(OpenDocumentTextImporter importer, System.Xml.XmlReader reader) {
			return GetStringDocumentPropertyDestination(importer, value => importer.DocumentModel.DocumentProperties.Title = value, importer.DocumentModel.DocumentProperties.Title);
		}
		/// <summary>
		/// Filled only while Application is still null, through ApplyGeneratorValue.
		/// </summary>
		protected static Destination OnGenerator(OpenDocumentTextImporter importer, System.Xml.XmlReader reader) {
			return GetStringDocumentPropertyDestination(importer, value => ApplyGeneratorValue(importer.DocumentModel.DocumentProperties, value), importer.DocumentModel.DocumentProperties.Application);
		}
		/// <summary>
		/// Application and AppVersion are set together, and only when the generator text parses;
		/// otherwise both keep their values.
		/// </summary>
		static void ApplyGeneratorValue(DocumentProperties properties, string value) {
			DocumentGeneratorInfo info = DocumentGeneratorInfo.TryParse(value);
			if (info == null)
				return;
			properties.Application = info.Application;
			properties.AppVersion = info.AppVersion;
		}
		protected static Destination OnTemplate(OpenDocumentTextImporter importer, System.Xml.XmlReader reader) {
			// The first template wins: once Template is set, later template elements get no
			// destination.
			if (importer.DocumentModel.DocumentProperties.Template != null)
				return null;
			return new TemplateDocumentPropertyDestination(importer);
		}
		/// <summary>
		/// Each user-defined element gets its own destination, so name and type state is never
		/// shared between properties.
		/// </summary>
		protected static Destination OnUserDefined(OpenDocumentTextImporter importer, System.Xml.XmlReader reader) {
			return new CustomPropertiesDestination(importer);
		}

		/// <summary>
		/// If the current value is not null, the element gets no destination, so a property that
		/// already has text keeps it.
		/// </summary>
		protected static Destination GetStringDocumentPropertyDestination(OpenDocumentTextImporter importer, Action<string> setFieldValue, string value) {
			if (value != null)
				return null;
			return new StringDocumentPropertyDestination(importer, setFieldValue);
		}

		protected static Destination GetDateTimeDocumentPropertyDestination(OpenDocumentTextImporter importer, Action<DateTime> setFieldValue, DateTime value) {
			return new DateTimeDocumentPropertyDestination(importer, setFieldValue);
		}
		public DestinationDocumentProperties(OpenDocumentTextImporter importer)
			: base(importer) {
		}

		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
	}
	#endregion

	#region DocumentPropertyDestination
	public abstract class DocumentPropertyDestination<T> : LeafElementDestination {
		/// <summary>
		/// Callback that writes a parsed value into one property of the document model; subclasses
		/// call it from ProcessText.
		/// </summary>
		readonly Action<T> setFieldValue;
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			return result;
		}
		public DocumentPropertyDestination(OpenDocumentTextImporter importer, Action<T> setFieldValue)
			: base(importer) {
				this.setFieldValue = setFieldValue;
		}
		protected Action<T> SetFieldValue {
			get { return setFieldValue; }
		}
	}
	#endregion

	#region StringDocumentPropertyDestination
	public class StringDocumentPropertyDestination : DocumentPropertyDestination<string> {
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			return result;
		}
		public StringDocumentPropertyDestination(OpenDocumentTextImporter importer, Action<string> setFieldValue)
			: base(importer, setFieldValue) {
		}
		/// <summary>
		/// Each text node calls the setter, so when one element holds several text nodes, the last
		/// one wins.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			SetFieldValue(reader.Value);
			return true;
		}
	}
	#endregion

	#region KeywordsDocumentPropertyDestination
	public class KeywordsDocumentPropertyDestination : LeafElementDestination
	{
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			return result;
		}
		public KeywordsDocumentPropertyDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Appends each text node to the keyword list with a comma, leaving the comma out when the
		/// list is empty: existing draft plus text legal gives draft,legal.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			string separator = ",";
			if (string.IsNullOrEmpty(Importer.DocumentModel.DocumentProperties.Keywords))
				separator = string.Empty;
			Importer.DocumentModel.DocumentProperties.Keywords += separator + reader.Value;
			return true;
		}
	}
	#endregion

	#region DateTimeDocumentPropertyDestination
	public class DateTimeDocumentPropertyDestination : DocumentPropertyDestination<DateTime> {
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			return result;
		}
		public DateTimeDocumentPropertyDestination(OpenDocumentTextImporter importer, Action<DateTime> setFieldValue)
			: base(importer, setFieldValue) {
		}
		/// <summary>
		/// Text is parsed with the invariant culture. Dates not after MinDocumentPropertiesDate are
		/// raised to that minimum, and text that does not parse leaves the property unchanged. The
		/// else pairs with the inner if.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			DateTime result;
			if (DateTime.TryParse(reader.Value, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out result))
				if (result > DocumentProperties.MinDocumentPropertiesDate)
					SetFieldValue(result);
				else
					SetFieldValue(DocumentProperties.MinDocumentPropertiesDate);
			return true;
		}
	}
	#endregion

	#region CYMENEX.IxriVik.Import.OpenDocument.RevisionDocumentPropertyDestination
	public class RevisionDocumentPropertyDestination : LeafElementDestination {
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			return result;
		}
		public RevisionDocumentPropertyDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		/// <summary>
		/// Convert.ToUInt32 throws on negative, non-numeric or too-large text, and that exception
		/// is passed to the document model's RaiseInvalidFormatException.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			try {
				Importer.DocumentModel.DocumentProperties.Revision = (int)System.Convert.ToUInt32(reader.Value);
			}
			catch (System.Exception ex) {
				Importer.DocumentModel.RaiseInvalidFormatException(ex);
			}
			return true;
		}
	}
	#endregion

	#region TemplateDocumentPropertyDestination
	public class TemplateDocumentPropertyDestination : LeafElementDestination {
		const string hrefAttribute = "xlink:href";
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			return result;
		}
		public TemplateDocumentPropertyDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}

		public override void ProcessElementOpen(XmlReader reader) {
			// Reads the xlink:href attribute by its qualified name and stores the value as
			// written, or null when the attribute is absent.
			Importer.DocumentModel.DocumentProperties.Template = reader.GetAttribute(hrefAttribute);
		}
	}
	#endregion

	#region CustomPropertiesDestination
	public class CustomPropertiesDestination : LeafElementDestination {
		const string stringType = "string";
		const string dateType = "date";
		const string floatType = "float";
		const string booleanType = "boolean";
		const string nameAttribute = "meta:name";
		const string typeAttribute = "meta:value-type";

		/// <summary>
		/// Name and value type come from the element's attributes on open, and the text and close
		/// steps that follow read them.
		/// </summary>
		string name;
		string type;

		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			return result;
		}
		public CustomPropertiesDestination(OpenDocumentTextImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			this.name = reader.GetAttribute(nameAttribute);
			this.type = reader.GetAttribute(typeAttribute);
			base.ProcessElementOpen(reader);
		}
		/// <summary>
		/// A property already present under this name is kept; otherwise the text is converted by
		/// type and added only when the conversion gives a non-empty value.
		/// </summary>
		public override bool ProcessText(XmlReader reader) {
			if (DocumentModel.CustomProperties[this.name] != null)
				return true;
			CYMENEX.IxriVik.Model.CustomPropertyValue value = GetCustomPropertyValue(reader.Value);
			if (!value.IsEmpty)
				DocumentModel.CustomProperties.AddInternal(new IxriVik.Model.CustomProperty(value), name);
			return true;
		}

		/// <summary>
		/// An element of string or missing type that produced no property, such as one with no
		/// text, still gets a property holding a null string.
		/// </summary>
		public override void ProcessElementClose(XmlReader reader) {
			if (DocumentModel.CustomProperties[this.name] == null &&
				(type == stringType || String.IsNullOrEmpty(type)))
				DocumentModel.CustomProperties[this.name] = new IxriVik.Model.CustomProperty((IxriVik.Model.CustomPropertyValue)(string)null);
			base.ProcessElementClose(reader);
		}

		/// <summary>
		/// Maps the meta value type to a conversion. No type or string keeps the text; date and
		/// float parse with the invariant culture, so 2.5 becomes the double 2.5; boolean accepts
		/// exactly true or false. Any failure or other type gives an empty CustomPropertyValue, and
		/// an empty type string is not the null case, so it falls through to that empty value.
		/// </summary>
		protected internal CYMENEX.IxriVik.Model.CustomPropertyValue GetCustomPropertyValue(string readerValue) {
			switch (type) {
				case null:
				case stringType:
					return readerValue;
				case dateType:
					DateTime dateResult;
					if (DateTime.TryParse(readerValue, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dateResult))
						return dateResult;
					break;
				case floatType:
					double valueResult;
					if (Double.TryParse(readerValue, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out valueResult))
						return valueResult;
					break;
				case booleanType:
					if (readerValue == "true")
						return true;
					if (readerValue == "false")
						return false;
					break;
			}
			return new CYMENEX.IxriVik.Model.CustomPropertyValue();
		}
	}
	#endregion
}
