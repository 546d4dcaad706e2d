/*
 * Turns the keywords of an RTF shape-properties group into entries in an RtfShapePropertiesInfo,
 * and reads the nested property values: plain text, integers, pictures, hyperlinks, binary blobs
 * and HSV colour descriptions. Each destination keeps one static keyword table that maps a keyword
 * to a static handler. A handler finds the active destination by casting importer.Destination,
 * then either records a property or sets importer.Destination to a new destination for a nested
 * group. When a nested group closes, NestedGroupFinished on the parent copies the child's result
 * into its own state. Clones share buffers or info objects with the originals, so text stays in
 * one place across RTF state copies.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using CYMENEX.IxriVik.Export.Rtf;

namespace CYMENEX.IxriVik.Import.Rtf {
	#region ShapePropertiesDestinationBase (abstract class)
	/// <summary>
	/// Base destination for a shape's property group. Every keyword handler writes into the one
	/// RtfShapePropertiesInfo this instance holds, and a nested "sp" group writes into the same
	/// instance. Bare text characters are dropped, so only keywords and nested groups add data.
	/// </summary>
	public abstract class ShapePropertiesDestinationBase : DestinationBase {
		/// <summary>
		/// Stored as the value of flag properties such as locked, ignore-legacy-position and the
		/// internal is-shape marker, so a flag is either absent or 1.
		/// </summary>
		public const int TrueIntValue = 1;
		public const int DistanceFromText = 114305;
		/// <summary>
		/// Readonly, but the instance can come from the caller, so the same info object may be
		/// filled by several destinations.
		/// </summary>
		readonly RtfShapePropertiesInfo properties;
		/// <summary>
		/// Built once by the static initializer of keywordHT. Each keyword maps to one handler, and
		/// ProcessKeywordCore only dispatches keywords found here.
		/// </summary>
		internal static KeywordTranslatorTable CreateKeywordTable() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add(RtfDrawingKeywords.ShapeLeft, OnShapeLeftKeyword);
			result.Add(RtfDrawingKeywords.ShapeTop, OnShapeTopKeyword);
			result.Add(RtfDrawingKeywords.ShapeBottom, OnShapeBottomKeyword);
			result.Add(RtfDrawingKeywords.ShapeRight, OnShapeRightKeyword);
			result.Add(RtfDrawingKeywords.ShapeLid, OnShapeId);
			result.Add(RtfDrawingKeywords.ShapeZOrder, OnShapeZOrderKeyword);
			result.Add(RtfDrawingKeywords.ShapeLegacyHorizontalPositionTypePage, OnShapeHorizontalPositionTypePageKeyword);
			result.Add(RtfDrawingKeywords.ShapeLegacyHorizontalPositionTypeMargin, OnShapeHorizontalPositionTypeMarginKeyword);
			result.Add(RtfDrawingKeywords.ShapeLegacyHorizontalPositionTypeColumn, OnShapeHorizontalPositionTypeColumnKeyword);
			result.Add(RtfDrawingKeywords.ShapeIgnoreLegacyHorizontalPositionType, OnShapeHorizontalPositionTypeIgnoreKeyword);
			result.Add(RtfDrawingKeywords.ShapeLegacyVerticalPositionTypePage, OnShapeVerticalPositionTypePageKeyword);
			result.Add(RtfDrawingKeywords.ShapeLegacyVerticalPositionTypeMargin, OnShapeVerticalPositionTypeMarginKeyword);
			result.Add(RtfDrawingKeywords.ShapeLegacyVerticalPositionTypeParagraph, OnShapeVerticalPositionTypeParagraphKeyword);
			result.Add(RtfDrawingKeywords.ShapeIgnoreLegacyVerticalPositionType, OnShapeVerticalPositionTypeIgnoreKeyword);
			result.Add(RtfDrawingKeywords.ShapeWrapTextType, OnShapeWrapTextTypeKeyword);
			result.Add(RtfDrawingKeywords.ShapeWrapTextSide, OnShapeWrapTextSideKeyword);
			result.Add(RtfDrawingKeywords.ShapeWrapTextTypeZOrder, OnShapeWrapTextTypeZOrderKeyword);
			result.Add(RtfDrawingKeywords.ShapeLocked, OnShapeLockedKeyword);
			result.Add(RtfDrawingKeywords.ShapeText, OnShapeTextKeyword);
			// A nested property group gets a ShapePropertyDestination that receives this
			// destination's own properties object, so values parsed there land in the same info.
			result.Add("sp", OnShapePropertyKeyword);
			// The shape result group is handed to a SkipDestination, so its content adds nothing
			// to the shape properties.
			result.Add("shprslt", OnShapeResultKeyword);
			result.Add("bin", OnBinKeyword);
			return result;
		}
		/// <summary>
		/// The handler is registered, so ProcessKeywordCore reports the keyword as handled, yet no
		/// property is stored.
		/// </summary>
		static void OnShapeId(RtfImporter importer, int parameterValue, bool hasParameter) {
		}
		/// <summary>
		/// Creates a text box bound to the document model, stores it under the ShapeText key and
		/// flags the object as a shape. It then sends the following group content into the text
		/// box's Content through a ShapeTextDestination.
		/// </summary>
		static void OnShapeTextKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			ShapePropertiesDestinationBase destination = GetThis(importer);
			CYMENEX.IxriVik.Model.ShapeTextBox textBox = new CYMENEX.IxriVik.Model.ShapeTextBox(importer.DocumentModel, null);
			destination.ShapeProperties.AddProperty<CYMENEX.IxriVik.Model.ShapeTextBox>(RtfDrawingKeywords.ShapeText, textBox);
			destination.MarkAsShape();
			// The destination is read by GetThis before this switch. After it,
			// importer.Destination is the text destination, and GetThis would fail for this group
			// until the text group ends.
			importer.Destination = new ShapeTextDestination(importer, textBox.Content);
		}
		/// <summary>
		/// GetThis must run before the assignment, since it reads the current destination that this
		/// line replaces.
		/// </summary>
		static void OnShapePropertyKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new ShapePropertyDestination(importer, GetThis(importer).properties);
		}
		static void OnShapeResultKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new SkipDestination(importer);
		}
		/// <summary>
		/// Takes no parameter: the keyword alone stores the flag value 1.
		/// </summary>
		static void OnShapeLockedKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetThis(importer).ShapeProperties.AddProperty(RtfDrawingKeywords.ShapeLocked, TrueIntValue);
		}
		/// <summary>
		/// Without a numeric parameter nothing is stored, so an earlier wrap-side value stays.
		/// </summary>
		static void OnShapeWrapTextSideKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			if (hasParameter)
				GetThis(importer).ShapeProperties.AddProperty(RtfDrawingKeywords.ShapeWrapTextSide, parameterValue);
		}
		/// <summary>
		/// The z-order value is stored only while a wrap type of None is already recorded, so
		/// keyword order matters: if it comes before the wrap-type keyword, or the wrap type is
		/// anything else, it is dropped.
		/// </summary>
		static void OnShapeWrapTextTypeZOrderKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			if (hasParameter) {
				ShapePropertiesDestinationBase destination = GetThis(importer);
				int? wrapTextType = destination.ShapeProperties.GetNullableIntProperty(RtfDrawingKeywords.ShapeWrapTextType);
				if (wrapTextType.HasValue && wrapTextType.Value == (int)CYMENEX.IxriVik.Model.DrawingObjectTextWrapType.None)
					destination.ShapeProperties.AddProperty(RtfDrawingKeywords.ShapeWrapTextTypeZOrder, parameterValue);
			}
		}
		/// <summary>
		/// Unmapped parameters store nothing, so an earlier wrap type stays.
		/// </summary>
		static void OnShapeWrapTextTypeKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			// A keyword without a parameter is ignored, leaving any earlier wrap type in place.
			if (hasParameter) {
				CYMENEX.IxriVik.Model.DrawingObjectTextWrapType parameterValueToText = ConvertDrawingObjectTextWrapType(parameterValue);
				// A result of None is ambiguous: either the parameter is the table value for None,
				// or nothing matched. ContainsValue tells them apart. For example, a parameter
				// that no table entry holds converts to None, ContainsValue is false, and the
				// handler returns without storing anything.
				if (parameterValueToText == CYMENEX.IxriVik.Model.DrawingObjectTextWrapType.None && !RtfDrawingKeywords.DrawingObjectTextWrapTypeTable.Value.ContainsValue(parameterValue))
					return;
				GetThis(importer).ShapeProperties.AddProperty(RtfDrawingKeywords.ShapeWrapTextType, (int)parameterValueToText);
			}
		}
		/// <summary>
		/// Does a reverse lookup in DrawingObjectTextWrapTypeTable by scanning every key and
		/// comparing its int value with the parameter. It falls back to None when nothing matches.
		/// </summary>
		static CYMENEX.IxriVik.Model.DrawingObjectTextWrapType ConvertDrawingObjectTextWrapType(int parameterValue) {
			CYMENEX.IxriVik.Model.DrawingObjectTextWrapType result = CYMENEX.IxriVik.Model.DrawingObjectTextWrapType.None;
			Dictionary<CYMENEX.IxriVik.Model.DrawingObjectTextWrapType, int>.KeyCollection keys = RtfDrawingKeywords.DrawingObjectTextWrapTypeTable.Value.Keys;
			// The loop doesn't stop at the first match, so if two keys share one value, the key
			// enumerated last wins.
			foreach (CYMENEX.IxriVik.Model.DrawingObjectTextWrapType drawingObjectTextWrapType in keys) {
				if (parameterValue == RtfDrawingKeywords.DrawingObjectTextWrapTypeTable.Value[drawingObjectTextWrapType])
					result = drawingObjectTextWrapType;
			}
			return result;
		}
		/// <summary>
		/// The legacy page, margin and column keywords all write one internal horizontal-alignment
		/// property, so the last of them in the group decides the value.
		/// </summary>
		static void OnShapeHorizontalPositionTypePageKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			SetDrawingObjectHorizontalPositionType(GetThis(importer).ShapeProperties, CYMENEX.IxriVik.Model.DrawingObjectHorizontalPositionType.Page);
		}
		static void OnShapeHorizontalPositionTypeMarginKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			SetDrawingObjectHorizontalPositionType(GetThis(importer).ShapeProperties, CYMENEX.IxriVik.Model.DrawingObjectHorizontalPositionType.Margin);
		}
		static void OnShapeHorizontalPositionTypeColumnKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			SetDrawingObjectHorizontalPositionType(GetThis(importer).ShapeProperties, CYMENEX.IxriVik.Model.DrawingObjectHorizontalPositionType.Column);
		}
		/// <summary>
		/// The ignore flag is kept in a separate property from the alignment value, so the two can
		/// both be present.
		/// </summary>
		static void OnShapeHorizontalPositionTypeIgnoreKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetThis(importer).ShapeProperties.AddProperty(RtfDrawingKeywords.ShapeIgnoreLegacyHorizontalPositionType, TrueIntValue);
		}
		static void OnShapeVerticalPositionTypePageKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			SetDrawingObjectVerticalPositionType(GetThis(importer).ShapeProperties, CYMENEX.IxriVik.Model.DrawingObjectVerticalPositionType.Page);
		}
		static void OnShapeVerticalPositionTypeMarginKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			SetDrawingObjectVerticalPositionType(GetThis(importer).ShapeProperties, CYMENEX.IxriVik.Model.DrawingObjectVerticalPositionType.Margin);
		}
		static void OnShapeVerticalPositionTypeParagraphKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			SetDrawingObjectVerticalPositionType(GetThis(importer).ShapeProperties, CYMENEX.IxriVik.Model.DrawingObjectVerticalPositionType.Paragraph);
		}
		static void OnShapeVerticalPositionTypeIgnoreKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetThis(importer).ShapeProperties.AddProperty(RtfDrawingKeywords.ShapeIgnoreLegacyVerticalPositionType, TrueIntValue);
		}
		/// <summary>
		/// The four bound handlers ignore a keyword that has no parameter. With a parameter, they
		/// store the coordinate and flag the object as a shape through the instance methods below.
		/// </summary>
		static void OnShapeLeftKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			if (hasParameter)
				GetThis(importer).OnShapeLeftKeyword(parameterValue);
		}
		static void OnShapeTopKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			if (hasParameter)
				GetThis(importer).OnShapeTopKeyword(parameterValue);
		}
		static void OnShapeRightKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			if (hasParameter)
				GetThis(importer).OnShapeRightKeyword(parameterValue);
		}
		static void OnShapeBottomKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			if (hasParameter)
				GetThis(importer).OnShapeBottomKeyword(parameterValue);
		}
		/// <summary>
		/// Negative z-orders are clamped, so a parameter of -5 is stored as 0, while 7 stays 7.
		/// </summary>
		static void OnShapeZOrderKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			if (hasParameter)
				GetThis(importer).ShapeProperties.AddProperty(RtfDrawingKeywords.ShapeZOrder, Math.Max(0, parameterValue));
		}
		/// <summary>
		/// Relies on the importer's current destination being this type or a subclass. If it is
		/// not, the cast throws InvalidCastException.
		/// </summary>
		static ShapePropertiesDestinationBase GetThis(RtfImporter rtfImporter) {
			return (ShapePropertiesDestinationBase)rtfImporter.Destination;
		}
		/// <summary>
		/// Stores the enum as its int value under an internal key. Page, margin and paragraph
		/// overwrite each other because they share this key.
		/// </summary>
		static void SetDrawingObjectVerticalPositionType(RtfShapePropertiesInfo shapePropertiesInfo, CYMENEX.IxriVik.Model.DrawingObjectVerticalPositionType drawingObjectVerticalPositionType) {
			shapePropertiesInfo.AddProperty(RtfDrawingKeywords.DXInternalLegacyVerticalPositionAlignment, (int)drawingObjectVerticalPositionType);
		}
		static void SetDrawingObjectHorizontalPositionType(RtfShapePropertiesInfo shapePropertiesInfo, CYMENEX.IxriVik.Model.DrawingObjectHorizontalPositionType drawingObjectHorizontalPositionType) {
			shapePropertiesInfo.AddProperty(RtfDrawingKeywords.DXInternalLegacyHorizontalPositionAlignment, (int)drawingObjectHorizontalPositionType);
		}
		/// <summary>
		/// Starts with an empty, private property set.
		/// </summary>
		public ShapePropertiesDestinationBase(RtfImporter importer)
			: this(importer, new RtfShapePropertiesInfo()) {
		}
		/// <summary>
		/// Lets a caller supply an existing info object, so several destinations can fill one
		/// property set.
		/// </summary>
		public ShapePropertiesDestinationBase(RtfImporter importer, RtfShapePropertiesInfo properties)
			: base(importer) {
			this.properties = properties;
		}
		public RtfShapePropertiesInfo ShapeProperties { get { return properties; } }
		/// <summary>
		/// Static and shared by every instance and subclass that doesn't override KeywordHT, which
		/// keeps the table built only once.
		/// </summary>
		static readonly KeywordTranslatorTable keywordHT = CreateKeywordTable();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		/// <summary>
		/// No control-character table, and the two character overrides below do nothing, so text
		/// inside the group is dropped.
		/// </summary>
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		#region IRtfContentBuilderClient Members
		protected override void ProcessControlCharCore(char ch) {
		}
		protected override void ProcessCharCore(char ch) {
		}
		#endregion
		#region IKeywordHandlerAndTable members
		/// <summary>
		/// Looks up the keyword in the table of the runtime type and calls its handler with the
		/// importer. The handler then reaches this instance again through importer.Destination.
		/// </summary>
		protected override bool ProcessKeywordCore(string keyword, int parameterValue, bool hasParameter) {
			TranslateKeywordHandler handler;
			if (KeywordHT.TryGetValue(keyword, out handler)) {
				handler(Importer, parameterValue, hasParameter);
				return true;
			}
			// An unknown keyword is reported as not handled, and nothing is stored.
			return false;
		}
		#endregion
		/// <summary>
		/// Presence is tested with the nullable-int lookup of the same name, so the check succeeds
		/// whenever that lookup yields a value under this name.
		/// </summary>
		protected internal bool HasColorProperty(string name) {
			return ShapeProperties.GetNullableIntProperty(name).HasValue;
		}
		/// <summary>
		/// Returns the stored colour, or DXColor.Empty when the colour lookup yields null, so
		/// callers get a Color and never a null.
		/// </summary>
		protected internal System.Drawing.Color GetColorPropertyValue(string name) {
			Color? colorPropertyValue = ShapeProperties.GetNullableColorProperty(name);
			return (colorPropertyValue != null) ? colorPropertyValue.GetValueOrDefault() : CYMENEX.Utils.DXColor.Empty;
		}
		/// <summary>
		/// Each bound setter stores its coordinate and also sets the internal is-shape flag, so any
		/// one bound marks the object as a shape.
		/// </summary>
		void OnShapeLeftKeyword(int parameterValue) {
			ShapeProperties.AddProperty(RtfDrawingKeywords.ShapeLeft, parameterValue);
			MarkAsShape();
		}
		void OnShapeTopKeyword(int parameterValue) {
			ShapeProperties.AddProperty(RtfDrawingKeywords.ShapeTop, parameterValue);
			MarkAsShape();
		}
		void OnShapeRightKeyword(int parameterValue) {
			ShapeProperties.AddProperty(RtfDrawingKeywords.ShapeRight, parameterValue);
			MarkAsShape();
		}
		void OnShapeBottomKeyword(int parameterValue) {
			ShapeProperties.AddProperty(RtfDrawingKeywords.ShapeBottom, parameterValue);
			MarkAsShape();
		}
		/// <summary>
		/// Adding the flag again just stores 1 under the same key each time, so several bounds in
		/// one group leave a single marker.
		/// </summary>
		void MarkAsShape() {
			ShapeProperties.AddProperty(RtfDrawingKeywords.DXInternalIsShape, TrueIntValue);
		}
	}
	#endregion
	#region ShapePropertyValueDestination
	/// <summary>
	/// Collects the value part of a shape property. Plain text is buffered and parsed when the
	/// group is popped. The nested picture, hyperlink and blob groups switch to dedicated
	/// destinations, and their results are copied in NestedGroupFinished.
	/// </summary>
	public class ShapePropertyValueDestination : DestinationBase {
		static KeywordTranslatorTable CreateKeywordTable() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("pict", OnPictureKeyword);
			result.Add("hl", OnHyperlinkKeyword);
			result.Add("svb", OnBlobKeyword);
			return result;
		}
		static void OnPictureKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new PictureDestination(importer);
		}
		static void OnHyperlinkKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new ShapePropertyHyperlinkDestination(importer);
		}
		static void OnBlobKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new ShapePropertyBlobValueDestination(importer);
		}
		/// <summary>
		/// Clones share this StringBuilder, so text read under a copied RTF state goes into the
		/// same buffer as the original.
		/// </summary>
		StringBuilder buffer = new StringBuilder();
		public ShapePropertyValueDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		static readonly KeywordTranslatorTable keywordHT = CreateKeywordTable();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		/// <summary>
		/// Stays null if the group had neither text nor a recognised nested group.
		/// </summary>
		object value;
		public object Value { get { return value; } }
		protected override void ProcessCharCore(char ch) {
			buffer.Append(ch);
		}
		/// <summary>
		/// Empty text keeps the current value. Digits parse to an int: "250" becomes the boxed int
		/// 250. Text that is not an int, such as "12px" or a number beyond Int32 range, is kept as
		/// the raw string. Non-empty text replaces a value set earlier by NestedGroupFinished.
		/// </summary>
		public override void BeforePopRtfState() {
			string valueStr = buffer.ToString();
			if (String.IsNullOrEmpty(valueStr))
				return;
			int intValue;
			if (Int32.TryParse(valueStr, out intValue))
				value = intValue;
			else
				value = valueStr;
		}
		/// <summary>
		/// Chooses the result by the runtime type of the finished child: an image info for a
		/// picture, the HyperlinkInfo for a hyperlink, the raw value for a blob. A child of any
		/// other type leaves the value unchanged.
		/// </summary>
		public override void NestedGroupFinished(DestinationBase nestedDestination) {
			if (nestedDestination is PictureDestination)
				value = ((PictureDestination)nestedDestination).GetImageInfo();
			else if (nestedDestination is ShapePropertyHyperlinkDestination)
				value = ((ShapePropertyHyperlinkDestination)nestedDestination).HyperlinkInfo;
			else
				if (nestedDestination is ShapePropertyBlobValueDestination) {
				value = ((ShapePropertyBlobValueDestination)nestedDestination).Value;
			}
		}
		/// <summary>
		/// Only the buffer is carried over, not value, so a clone builds its value from the shared
		/// text.
		/// </summary>
		protected override DestinationBase CreateClone() {
			ShapePropertyValueDestination result = new ShapePropertyValueDestination(Importer);
			result.buffer = buffer;
			return result;
		}
	}
	/// <summary>
	/// Reads the group text as one Int32. If nothing is read, or the text does not parse, for
	/// example because it overflows, Value stays at its last setting, which is 0 for a new
	/// instance.
	/// </summary>
	public class ShapePropertyIntegerValueDestination : DestinationBase {
		int value;
		/// <summary>
		/// Starts as null. The first character gives a one-character string, because concatenation
		/// with null yields just that character.
		/// </summary>
		string strValue;
		public ShapePropertyIntegerValueDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		protected override KeywordTranslatorTable KeywordHT { get { return null; } }
		public int Value { get { return value; } }
		protected override void ProcessCharCore(char ch) {
			strValue += ch;
		}
		/// <summary>
		/// TryParse fails on a null string without throwing, so an empty group keeps the default
		/// value.
		/// </summary>
		public override void BeforePopRtfState() {
			int intValue;
			if (Int32.TryParse(strValue, out intValue))
				value = intValue;
		}
		/// <summary>
		/// The clone copies the parsed number but starts with its own empty text.
		/// </summary>
		protected override DestinationBase CreateClone() {
			ShapePropertyIntegerValueDestination result = new ShapePropertyIntegerValueDestination(Importer);
			result.value = value;
			return result;
		}
	}
	/// <summary>
	/// Collects the raw group text with no parsing and no trimming. Value is the empty string when
	/// the group has no characters.
	/// </summary>
	public class ShapePropertyStringValueDestination : DestinationBase {
		string value = string.Empty;
		public ShapePropertyStringValueDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		protected override KeywordTranslatorTable KeywordHT { get { return null; } }
		public string Value { get { return value; } }
		/// <summary>
		/// Concatenation makes a new string, so after cloning, the original and the copy add
		/// characters apart.
		/// </summary>
		protected override void ProcessCharCore(char ch) {
			value += ch;
		}
		protected override DestinationBase CreateClone() {
			ShapePropertyStringValueDestination result = new ShapePropertyStringValueDestination(Importer);
			result.value = this.value;
			return result;
		}
	}
	/// <summary>
	/// Reads a property value written as a hex stream. All decoding comes from
	/// HexStreamDestination. This class only makes sure clones keep this type.
	/// </summary>
	public class ShapePropertyBlobValueDestination : HexStreamDestination {
		public ShapePropertyBlobValueDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		protected internal override HexStreamDestination CreateEmptyClone() {
			return new ShapePropertyBlobValueDestination(Importer);
		}
	}
	/// <summary>
	/// Builds one HyperlinkInfo from nested groups: the location group fills Anchor, and the source
	/// group fills NavigateUri.
	/// </summary>
	public class ShapePropertyHyperlinkDestination : DestinationBase {
		static KeywordTranslatorTable CreateKeywordTable() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add("hlloc", OnLocationKeyword);
			result.Add("hlsrc", OnSourceKeyword);
			return result;
		}
		static void OnSourceKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new HyperlinkSourceValueDestination(importer);
		}
		static void OnLocationKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			importer.Destination = new HyperlinkLocationValueDestination(importer);
		}
		CYMENEX.IxriVik.Model.HyperlinkInfo hyperlinkInfo = new CYMENEX.IxriVik.Model.HyperlinkInfo();
		public ShapePropertyHyperlinkDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		static readonly KeywordTranslatorTable keywordHT = CreateKeywordTable();
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		public CYMENEX.IxriVik.Model.HyperlinkInfo HyperlinkInfo { get { return hyperlinkInfo; } }
		/// <summary>
		/// Runs as each child group closes. A repeated location or source group overwrites the
		/// earlier value, and other child types are ignored.
		/// </summary>
		public override void NestedGroupFinished(DestinationBase nestedDestination) {
			if (nestedDestination is HyperlinkLocationValueDestination)
				HyperlinkInfo.Anchor = ((HyperlinkLocationValueDestination)nestedDestination).Value;
			else if (nestedDestination is HyperlinkSourceValueDestination)
				HyperlinkInfo.NavigateUri = ((HyperlinkSourceValueDestination)nestedDestination).Value;
		}
		/// <summary>
		/// The clone shares the HyperlinkInfo instance, so fields set under any copy end up in the
		/// same object.
		/// </summary>
		protected override DestinationBase CreateClone() {
			ShapePropertyHyperlinkDestination result = new ShapePropertyHyperlinkDestination(Importer);
			result.hyperlinkInfo = hyperlinkInfo;
			return result;
		}
	}
	#region HyperlinkPropertyValueDestination (abstract class)
	/// <summary>
	/// Shared base for the hyperlink location and source groups. It gathers characters into one
	/// builder, and subclasses only decide which concrete type a clone has.
	/// </summary>
	public abstract class HyperlinkPropertyValueDestination : StringValueDestinationBase {
		StringBuilder value = new StringBuilder();
		protected HyperlinkPropertyValueDestination(RtfImporter impoorter)
			: base(impoorter) {
		}
		/// <summary>
		/// Trimmed on every read, so "  page2 " is returned as "page2", while the builder keeps the
		/// raw characters.
		/// </summary>
		public override string Value { get { return value.ToString().Trim(); } }
		protected override void ProcessCharCore(char ch) {
			value.Append(ch);
		}
		/// <summary>
		/// The clone gets the same StringBuilder, so text read under a copied state adds to one
		/// shared value.
		/// </summary>
		protected override DestinationBase CreateClone() {
			HyperlinkPropertyValueDestination result = CreateEmptyClone();
			result.value = value;
			return result;
		}
		/// <summary>
		/// Subclasses return a new instance of their own type, so NestedGroupFinished in the
		/// hyperlink destination can still tell location from source by type.
		/// </summary>
		protected abstract HyperlinkPropertyValueDestination CreateEmptyClone();
	}
	#endregion
	public class HyperlinkLocationValueDestination : HyperlinkPropertyValueDestination {
		public HyperlinkLocationValueDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override HyperlinkPropertyValueDestination CreateEmptyClone() {
			return new HyperlinkLocationValueDestination(Importer);
		}
	}
	public class HyperlinkSourceValueDestination : HyperlinkPropertyValueDestination {
		public HyperlinkSourceValueDestination(RtfImporter importer)
			: base(importer) {
		}
		protected override HyperlinkPropertyValueDestination CreateEmptyClone() {
			return new HyperlinkSourceValueDestination(Importer);
		}
	}
	#endregion
	#region HsvInfo
	/// <summary>
	/// Colour description read from an HSV property group. A null member means its keyword never
	/// appeared in the group.
	/// </summary>
	public class HsvInfo {
		public int? IntColor { get; set; }
		public CYMENEX.Office.Model.SchemeColorValues? SchemeColor { get; set; }
		public int? Tint { get; set; }
		public int? Shade { get; set; }
	}
	#endregion
	#region ShapePropertyHsvValueDestination
	/// <summary>
	/// Fills an HsvInfo from keywords: the accent keywords set SchemeColor, and the tint and shade
	/// keywords set their numbers when they have a parameter.
	/// </summary>
	public class ShapePropertyHsvValueDestination : DestinationBase {
		static KeywordTranslatorTable CreateKeywordTable() {
			KeywordTranslatorTable result = new KeywordTranslatorTable();
			result.Add(RtfDrawingKeywords.Accent1, OnAccentOneKeyword);
			result.Add(RtfDrawingKeywords.Accent2, OnAccentTwoKeyword);
			result.Add(RtfDrawingKeywords.Accent3, OnAccentThreeKeyword);
			result.Add(RtfDrawingKeywords.Accent4, OnAccentFourKeyword);
			result.Add(RtfDrawingKeywords.Accent5, OnAccentFiveKeyword);
			result.Add(RtfDrawingKeywords.Accent6, OnAccentSixKeyword);
			result.Add(RtfDrawingKeywords.Tint, OnTintKeyword);
			result.Add(RtfDrawingKeywords.Shade, OnShadeKeyword);
			return result;
		}
		static ShapePropertyHsvValueDestination GetThis(RtfImporter importer) {
			return (ShapePropertyHsvValueDestination)importer.Destination;
		}
		/// <summary>
		/// Each accent handler overwrites SchemeColor, so with several accent keywords in one
		/// group, the last one wins.
		/// </summary>
		static void OnAccentOneKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetThis(importer).HsvInfo.SchemeColor = CYMENEX.Office.Model.SchemeColorValues.Accent1;
		}
		static void OnAccentTwoKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetThis(importer).HsvInfo.SchemeColor = CYMENEX.Office.Model.SchemeColorValues.Accent2;
		}
		static void OnAccentThreeKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetThis(importer).HsvInfo.SchemeColor = CYMENEX.Office.Model.SchemeColorValues.Accent3;
		}
		static void OnAccentFourKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetThis(importer).HsvInfo.SchemeColor = CYMENEX.Office.Model.SchemeColorValues.Accent4;
		}
		static void OnAccentFiveKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetThis(importer).HsvInfo.SchemeColor = CYMENEX.Office.Model.SchemeColorValues.Accent5;
		}
		static void OnAccentSixKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			GetThis(importer).HsvInfo.SchemeColor = CYMENEX.Office.Model.SchemeColorValues.Accent6;
		}
		/// <summary>
		/// Tint and Shade are stored as given, with no range check. A keyword without a parameter
		/// leaves the earlier value in place.
		/// </summary>
		static void OnTintKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			if (hasParameter)
				GetThis(importer).HsvInfo.Tint = parameterValue;
		}
		static void OnShadeKeyword(RtfImporter importer, int parameterValue, bool hasParameter) {
			if (hasParameter)
				GetThis(importer).HsvInfo.Shade = parameterValue;
		}
		static readonly KeywordTranslatorTable keywordHT = CreateKeywordTable();
		/// <summary>
		/// Readonly reference, but it can come from the caller, so the object is filled in place
		/// and seen by whoever passed it.
		/// </summary>
		readonly HsvInfo hsvInfo;
		public ShapePropertyHsvValueDestination(RtfImporter importer)
			: this(importer, new HsvInfo()) {
		}
		public ShapePropertyHsvValueDestination(RtfImporter importer, HsvInfo hsvInfo)
			: base(importer) {
			this.hsvInfo = hsvInfo;
		}
		protected override ControlCharTranslatorTable ControlCharHT { get { return null; } }
		protected override KeywordTranslatorTable KeywordHT { get { return keywordHT; } }
		public HsvInfo HsvInfo { get { return hsvInfo; } }
		/// <summary>
		/// Passes the same HsvInfo to the clone, so keywords read under any copy fill one shared
		/// object.
		/// </summary>
		protected override DestinationBase CreateClone() {
			return new ShapePropertyHsvValueDestination(Importer, this.HsvInfo);
		}
	}
	#endregion
}
