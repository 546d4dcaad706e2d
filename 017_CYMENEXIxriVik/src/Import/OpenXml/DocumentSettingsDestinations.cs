/*
 * Translates the children of a WordprocessingML settings part into the document model, with one
 * destination class per element. Each class reads that element's attributes and writes the result
 * into DocumentSettings, CompatibilitySettings, MathSettings, Variables or other model properties.
 * Leaf destinations do all their work in ProcessElementOpen. The container destinations map child
 * element names to static handlers through a handler table built once per type; a handler either
 * returns a further destination or applies the setting itself and returns an EmptyDestination.
 * Missing, empty or unparseable values mostly leave the current model value in place, while
 * repeated elements overwrite earlier ones.
 */
using System;
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Import;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.Export.OpenXml;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Import.OpenXml {
	#region HyphenationZoneDestination
	/// <summary>
	/// Sets the hyphenation zone from the element's integer val attribute, keeping the value as
	/// read with no unit conversion.
	/// </summary>
	public class HyphenationZoneDestination : LeafElementDestination {
		public HyphenationZoneDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			// Int32.MinValue is passed as the last argument, so it can be told apart from any real
			// width.
			int intAttrVal = Importer.GetWpSTIntegerValue(reader, "val", Int32.MinValue);
			// Any negative result, including Int32.MinValue, leaves HyphenationZone unchanged;
			// zero is accepted and stored.
			if (intAttrVal >= 0)
				Importer.DocumentModel.DocumentSettings.HyphenationZone = intAttrVal;
		}
	}
	#endregion
	#region DoNotHyphenateCaps
	/// <summary>
	/// Maps an element that switches caps hyphenation off onto a model property that states the
	/// opposite.
	/// </summary>
	public class DoNotHyphenateCaps : LeafElementDestination {
		public DoNotHyphenateCaps(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			base.ProcessElementOpen(reader);
			// The on/off value is negated, so val="true" stores HyphenateCaps = false and
			// val="false" stores HyphenateCaps = true.
			Importer.DocumentModel.DocumentSettings.HyphenateCaps = !Importer.GetWpSTOnOffValue(reader, "val", true);
		}
	}
	#endregion
	#region DocumentSettingsAutoHyphenationDestination
	/// <summary>
	/// Turns automatic hyphenation of the whole document on or off from the element's on/off val,
	/// with true passed as the helper's last argument.
	/// </summary>
	public class DocumentSettingsAutoHyphenationDestination : LeafElementDestination {
		public DocumentSettingsAutoHyphenationDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			Importer.DocumentModel.DocumentSettings.HyphenateDocument = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
	}
	#endregion
	#region DocumentSettingsDefaultTabStopDestination
	/// <summary>
	/// Reads the default tab stop width, which the file gives in twips, and stores it in model
	/// units.
	/// </summary>
	public class DocumentSettingsDefaultTabStopDestination : LeafElementDestination {
		public DocumentSettingsDefaultTabStopDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			int intDefaultTabWidth = Importer.GetWpSTIntegerValue(reader, "val", Int32.MinValue);
			// Negative widths, including the Int32.MinValue passed to the reader, keep the
			// existing DefaultTabWidth. For example, val="720" (half an inch in twips) is
			// converted through UnitConverter.TwipsToModelUnits and stored.
			if (intDefaultTabWidth >= 0)
				Importer.DocumentModel.DocumentSettings.DefaultTabWidth = UnitConverter.TwipsToModelUnits(intDefaultTabWidth);
		}
	}
	#endregion
	#region DocumentSettingsEmbedFontsDestination
	/// <summary>
	/// Decides whether fonts are embedded, treating an element without a usable on/off val as
	/// switched on.
	/// </summary>
	public class DocumentSettingsEmbedFontsDestination : LeafElementDestination {
		public DocumentSettingsEmbedFontsDestination(WordProcessingMLBaseImporter importer)
			: base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			// The nullable reader separates an explicit off from an absent value, which the plain
			// boolean reader used elsewhere cannot do.
			bool? onOffValue = Importer.GetWpSTOnOffNullValue(reader, "val");
			// An explicit false stores false; a null result stores true, so the presence of the
			// element alone turns font embedding on.
			if (onOffValue != null)
				Importer.DocumentModel.DocumentSettings.EmbedFonts = onOffValue.Value;
			else
				Importer.DocumentModel.DocumentSettings.EmbedFonts = true;
		}
	}
	#endregion
	#region DocumentSettingsDifferentOddAndEvenPagesDestination
	/// <summary>
	/// Switches separate odd and even page headers and footers on or off from the element's val,
	/// using the two-argument reader with no fallback argument.
	/// </summary>
	public class DocumentSettingsDifferentOddAndEvenPagesDestination : LeafElementDestination {
		public DocumentSettingsDifferentOddAndEvenPagesDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			Importer.DocumentModel.DocumentSettings.DifferentOddAndEvenPages = Importer.GetWpSTOnOffValue(reader, "val");
		}
	}
	#endregion
	#region DocumentSettingsCharacterSpacingControl
	/// <summary>
	/// Passes the raw val string through unchanged;
	/// DocumentSettings.SetCharacterSpacingControlVarValue decides how to interpret it.
	/// </summary>
	public class DocumentSettingsCharacterSpacingControl : LeafElementDestination {
		public DocumentSettingsCharacterSpacingControl(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			Importer.DocumentModel.DocumentSettings.SetCharacterSpacingControlVarValue(Importer.ReadAttribute(reader, "val"));
		}
	}
	#endregion
	#region DocumentVariablesDestination
	/// <summary>
	/// Container for document variables; its only registered child is docVar, and each docVar gets
	/// its own DocumentVariableDestination.
	/// </summary>
	public class DocumentVariablesDestination : ElementDestination {
		/// <summary>
		/// Static, so every instance of this class shares one table built when the type is
		/// initialised.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("docVar", OnDocumentVariable);
			return result;
		}
		public DocumentVariablesDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		/// <summary>
		/// The base ElementDestination looks up child element names in this table to choose a
		/// handler.
		/// </summary>
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		static Destination OnDocumentVariable(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new DocumentVariableDestination(importer);
		}
	}
	#endregion
	#region DocumentVariableDestination
	/// <summary>
	/// Stores one name/value pair from a docVar element, except for one reserved name that is
	/// turned into a document setting.
	/// </summary>
	public class DocumentVariableDestination : LeafElementDestination {
		public DocumentVariableDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			var nameAttrVal = Importer.ReadAttribute(reader, "name");
			var valAttrVal = Importer.ReadAttribute(reader, "val");
			// A missing or empty name skips the element, as does a missing val. An empty val
			// string still passes this test and is stored.
			if (!string.IsNullOrEmpty(nameAttrVal) && valAttrVal != null) {
				// Decoding happens before the name check, so both the variables collection and the
				// reserved setting receive the decoded text.
				valAttrVal = Importer.DecodeXmlChars(valAttrVal);
				// The reserved name DocumentSettings.UpdateDocVariableFieldsBeforePrintDocVarName
				// is not added to Variables. Its value goes to
				// SetUpdateFieldsBeforePrintFromDocVar instead.
				if (nameAttrVal != DocumentSettings.UpdateDocVariableFieldsBeforePrintDocVarName)
					Importer.DocumentModel.Variables.Add(nameAttrVal, valAttrVal);
				else
					Importer.DocumentModel.DocumentSettings.SetUpdateFieldsBeforePrintFromDocVar(valAttrVal);
			}
		}
	}
	#endregion
	#region DisplayBackgroundShapeDestination
	/// <summary>
	/// Sets whether the background shape is displayed from the element's on/off val, with true
	/// passed as the reader's last argument.
	/// </summary>
	public class DisplayBackgroundShapeDestination : LeafElementDestination {
		public DisplayBackgroundShapeDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			Importer.DocumentModel.DocumentSettings.DisplayBackgroundShape = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
	}
	#endregion
	#region ThemeFontLangDestination
	/// <summary>
	/// Stores the language information that Importer.ReadLanguage builds from this element's
	/// attributes on the document model, not on DocumentSettings.
	/// </summary>
	public class ThemeFontLangDestination : LeafElementDestination {
		public ThemeFontLangDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			Importer.DocumentModel.ThemeFontLangInfo = Importer.ReadLanguage(reader);
		}
	}
	#endregion
	#region StyleLockThemeDestination
	/// <summary>
	/// Sets the model-level StyleLockTheme flag from an on/off attribute read by the two-argument
	/// reader.
	/// </summary>
	public class StyleLockThemeDestination : LeafElementDestination {
		public StyleLockThemeDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			Importer.DocumentModel.StyleLockTheme = Importer.GetWpSTOnOffValue(reader, "styleLockTheme");
		}
	}
	#endregion
	#region RemovePersonalInformationDestination
	/// <summary>
	/// Sets whether personal information is removed from the document, read from the on/off val
	/// with true passed as the last argument.
	/// </summary>
	public class RemovePersonalInformationDestination : LeafElementDestination {
		public RemovePersonalInformationDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		public override void ProcessElementOpen(XmlReader reader) {
			Importer.DocumentModel.DocumentSettings.RemovePersonalInformation = Importer.GetWpSTOnOffValue(reader, "val", true);
		}
	}
	#endregion
	#region CompatibilitySettingsDestination
	/// <summary>
	/// Dispatches the children of the compatibility settings element to handlers that write
	/// CompatibilitySettings. Only compatSetting gets a further destination; every other handler
	/// applies its setting at once and returns an EmptyDestination.
	/// </summary>
	public class CompatibilitySettingsDestination : ElementDestination {
		/// <summary>
		/// Built once per type and shared by all instances. An element name that is not added here
		/// has no handler in this table.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("noColumnBalance", OnNoColumnBalance);
			result.Add("noTabHangInd", OnNoTabHanging);
			result.Add("compatSetting", OnCompatibilitySetting);
			result.Add("alignTablesRowByRow", OnAlignTablesRowByRow);
			result.Add("doNotExpandShiftReturn", OnDoNotExpandShiftReturn);
			result.Add("splitPgBreakAndParaMark", OnSplitPageBreakAndParagraphMark);
			result.Add("doNotVertAlignCellWithSp", OnDoNotVerticallyAlignCellWithShapes);
			// growAutofit and dontGrowAutofit write the same AllowTablesToExtendIntoMargin
			// property with opposite sense, so when both appear the later element decides.
			result.Add("growAutofit", OnAllowTablesToExtendIntoMargin);
			result.Add("dontGrowAutofit", OnDoNotAllowTablesToExtendIntoMargin);
			result.Add("underlineTabInNumList", OnUnderlineTabInNumList);
			result.Add("doNotBreakConstrainedForcedTable", OnDontBreakConstrainedForcedTable);
			// doNotBreakWrappedTables and breakWrappedTables also share one property with opposite
			// sense, and the later element wins.
			result.Add("doNotBreakWrappedTables", OnDontBreakWrappedTables);
			result.Add("breakWrappedTables", OnBreakWrappedTables);
			result.Add("footnoteLayoutLikeWW8", OnFootnoteLayoutLikeWW8);
			result.Add("shapeLayoutLikeWW8", OnShapeLayoutLikeWW8);
			result.Add("wpJustification", OnWPJustification);
			result.Add("balanceSingleByteDoubleByteWidth", OnBalanceSingleByteDoubleByteWidth);
			result.Add("useWord2002TableStyleRules", OnUseWord2002TableStyleRules);
			result.Add("useFELayout", OnUseFELayout);
			return result;
		}
		public CompatibilitySettingsDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		static Destination OnCompatibilitySetting(WordProcessingMLBaseImporter importer, XmlReader reader) {
			return new CompatibilitySettingDestination(importer);
		}
		/// <summary>
		/// Presence alone sets the flag; any val attribute is not read. The same holds for
		/// noTabHangInd, alignTablesRowByRow, doNotExpandShiftReturn, doNotVertAlignCellWithSp,
		/// splitPgBreakAndParaMark and useWord2002TableStyleRules.
		/// </summary>
		static Destination OnNoColumnBalance(WordProcessingMLBaseImporter importer, XmlReader reader) {
			importer.DocumentModel.CompatibilitySettings.NoColumnBalance = true;
			return new EmptyDestination(importer);
		}
		static Destination OnNoTabHanging(WordProcessingMLBaseImporter importer, XmlReader reader) {
			importer.DocumentModel.CompatibilitySettings.NoTabHanging = true;
			return new EmptyDestination(importer);
		}
		static Destination OnAlignTablesRowByRow(WordProcessingMLBaseImporter importer, XmlReader reader) {
			importer.DocumentModel.CompatibilitySettings.AlignTableRowsIndependently = true;
			return new EmptyDestination(importer);
		}
		static Destination OnDoNotExpandShiftReturn(WordProcessingMLBaseImporter importer, XmlReader reader) {
			importer.DocumentModel.CompatibilitySettings.DontJustifyLinesEndingInSoftLineBreak = true;
			return new EmptyDestination(importer);
		}
		static Destination OnDoNotVerticallyAlignCellWithShapes(WordProcessingMLBaseImporter importer, XmlReader reader) {
			importer.DocumentModel.CompatibilitySettings.DoNotVerticallyAlignCellWithShapes = true;
			return new EmptyDestination(importer);
		}
		static Destination OnSplitPageBreakAndParagraphMark(WordProcessingMLBaseImporter importer, XmlReader reader) {
			importer.DocumentModel.CompatibilitySettings.SplitPageBreakAndParagraphMark = true;
			return new EmptyDestination(importer);
		}
		static Destination OnAllowTablesToExtendIntoMargin(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// Unlike the presence-only handlers, this one reads val, so an explicit off value can
			// store false.
			importer.DocumentModel.CompatibilitySettings.AllowTablesToExtendIntoMargin = importer.GetWpSTOnOffValue(reader, "val");
			return new EmptyDestination(importer);
		}
		static Destination OnDoNotAllowTablesToExtendIntoMargin(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// The value is negated because the element names the opposite setting; val="true"
			// stores AllowTablesToExtendIntoMargin = false.
			importer.DocumentModel.CompatibilitySettings.AllowTablesToExtendIntoMargin = !importer.GetWpSTOnOffValue(reader, "val");
			return new EmptyDestination(importer);
		}
		static Destination OnUnderlineTabInNumList(WordProcessingMLBaseImporter importer, XmlReader reader) {
			importer.DocumentModel.CompatibilitySettings.UnderlineTabInNumberingList = importer.GetWpSTOnOffValue(reader, "val");
			return new EmptyDestination(importer);
		}
		static Destination OnDontBreakConstrainedForcedTable(WordProcessingMLBaseImporter importer, XmlReader reader) {
			importer.DocumentModel.CompatibilitySettings.DoNotBreakConstrainedForcedTable = importer.GetWpSTOnOffValue(reader, "val");
			return new EmptyDestination(importer);
		}
		static Destination OnDontBreakWrappedTables(WordProcessingMLBaseImporter importer, XmlReader reader) {
			importer.DocumentModel.CompatibilitySettings.DoNotBreakWrappedTables = importer.GetWpSTOnOffValue(reader, "val");
			return new EmptyDestination(importer);
		}
		static Destination OnBreakWrappedTables(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// Negated for the same reason; breakWrappedTables with val="true" stores
			// DoNotBreakWrappedTables = false.
			importer.DocumentModel.CompatibilitySettings.DoNotBreakWrappedTables = !importer.GetWpSTOnOffValue(reader, "val");
			return new EmptyDestination(importer);
		}
		static Destination OnFootnoteLayoutLikeWW8(WordProcessingMLBaseImporter importer, XmlReader reader) {
			importer.DocumentModel.CompatibilitySettings.FootnoteLayoutLikeWord97 = importer.GetWpSTOnOffValue(reader, "val");
			return new EmptyDestination(importer);
		}
		static Destination OnShapeLayoutLikeWW8(WordProcessingMLBaseImporter importer, XmlReader reader) {
			importer.DocumentModel.CompatibilitySettings.AutoShapesLayoutLikeWord97 = importer.GetWpSTOnOffValue(reader, "val");
			return new EmptyDestination(importer);
		}
		static Destination OnWPJustification(WordProcessingMLBaseImporter importer, XmlReader reader) {
			importer.DocumentModel.CompatibilitySettings.WPJustification = importer.GetWpSTOnOffValue(reader, "val");
			return new EmptyDestination(importer);
		}
		static Destination OnBalanceSingleByteDoubleByteWidth(WordProcessingMLBaseImporter importer, XmlReader reader) {
			importer.DocumentModel.CompatibilitySettings.BalanceSingleByteDoubleByteCharacterWidth = importer.GetWpSTOnOffValue(reader, "val");
			return new EmptyDestination(importer);
		}
		static Destination OnUseWord2002TableStyleRules(WordProcessingMLBaseImporter importer, XmlReader reader) {
			importer.DocumentModel.CompatibilitySettings.UseWord2002TableStyleRules = true;
			return new EmptyDestination(importer);
		}
		static Destination OnUseFELayout(WordProcessingMLBaseImporter importer, XmlReader reader) {
			importer.DocumentModel.CompatibilitySettings.UseFeLayout = importer.GetWpSTOnOffValue(reader, "val");
			return new EmptyDestination(importer);
		}
	}
	#endregion
	#region MathSettingsDestination
	/// <summary>
	/// Reads the math settings children into MathSettings. Their val attributes live in the math
	/// namespace, so each handler calls XmlReader.GetAttribute with
	/// importer.WordProcessingMathNamespaceConst rather than the importer's attribute helpers.
	/// </summary>
	public class MathSettingsDestination : ElementDestination {
		/// <summary>
		/// Built once per type and shared by all instances; each entry maps a math element name to
		/// one of the static handlers below.
		/// </summary>
		static readonly ElementHandlerTable handlerTable = CreateElementHandlerTable();
		static ElementHandlerTable CreateElementHandlerTable() {
			ElementHandlerTable result = new ElementHandlerTable();
			result.Add("brkBin", OnBreakOnBinaryOperators);
			result.Add("brkBinSub", OnBreakOnBinarySubstruction);
			result.Add("defJc", OnDefaultJustification);
			result.Add("dispDef", OnUseDisplayMathDefaults);
			result.Add("interSp", OnInterEquationSpacing);
			result.Add("intLim", OnIntegralLimitLocation);
			result.Add("intraSp", OnIntraEquationSpacing);
			result.Add("lMargin", OnLeftMargin);
			result.Add("mathFont", OnMathFont);
			result.Add("naryLim", OnNaryLimitLocation);
			result.Add("postSp", OnPostEquationSpacing);
			result.Add("preSp", OnPreEquationSpacing);
			result.Add("rMargin", OnRightMargin);
			result.Add("smallFrac", OnSmallFraction);
			result.Add("wrapIndent", OnWrapIndent);
			result.Add("wrapRight", OnWrapRight);
			return result;
		}
		public MathSettingsDestination(WordProcessingMLBaseImporter importer) : base(importer) {
		}
		protected internal override ElementHandlerTable ElementHandlerTable { get { return handlerTable; } }
		static Destination OnBreakOnBinaryOperators(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// A val attribute outside the math namespace is not found by this call and is treated
			// as missing.
			string val = reader.GetAttribute("val", importer.WordProcessingMathNamespaceConst);
			// Missing or empty val keeps the current value. Otherwise the string is mapped through
			// the table the exporter also uses, with BreakBinaryOperator.Before passed as the
			// default.
			if (!string.IsNullOrEmpty(val))
				importer.DocumentModel.MathSettings.BreakBinaryOperator = importer.GetWpEnumValueCore(val, WordProcessingMLBaseExporter.breakBinaryOperatorTable.Value, BreakBinaryOperator.Before);
			return new EmptyDestination(importer);
		}
		static Destination OnBreakOnBinarySubstruction(WordProcessingMLBaseImporter importer, XmlReader reader) {
			string val = reader.GetAttribute("val", importer.WordProcessingMathNamespaceConst);
			// Works the same way as brkBin, but uses the subtraction table and passes MinusMinus
			// as the default.
			if (!string.IsNullOrEmpty(val))
				importer.DocumentModel.MathSettings.BreakBinarySubstruction = importer.GetWpEnumValueCore(val, WordProcessingMLBaseExporter.breakBinarySubstractionTable.Value, BreakBinarySubstruction.MinusMinus);
			return new EmptyDestination(importer);
		}
		static Destination OnDefaultJustification(WordProcessingMLBaseImporter importer, XmlReader reader) {
			string val = reader.GetAttribute("val", importer.WordProcessingMathNamespaceConst);
			// The default justification string maps through the exporter's
			// mathParagraphJustificationTable, with MathParagraphJustification.Default passed as
			// the fallback.
			if (!string.IsNullOrEmpty(val))
				importer.DocumentModel.MathSettings.DefaultParagraphJustification = importer.GetWpEnumValueCore(val, WordProcessingMLBaseExporter.mathParagraphJustificationTable.Value, MathParagraphJustification.Default);
			return new EmptyDestination(importer);
		}
		static Destination OnUseDisplayMathDefaults(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// Presence alone sets DisplayDefault to true; no val is read, so this handler never
			// clears the flag.
			importer.DocumentModel.MathSettings.DisplayDefault = true;
			return new EmptyDestination(importer);
		}
		static Destination OnInterEquationSpacing(WordProcessingMLBaseImporter importer, XmlReader reader) {
			string val = reader.GetAttribute("val", importer.WordProcessingMathNamespaceConst);
			int intVal;
			// Both checks must pass, so the setting changes only for a non-empty val that
			// int.TryParse accepts. For example, "240" stores 240, "-5" stores -5, and "abc" or
			// "1.5" leave the old value.
			if (!string.IsNullOrEmpty(val) && int.TryParse(val, out intVal))
				importer.DocumentModel.MathSettings.IntegerEquationSpacing = intVal;
			return new EmptyDestination(importer);
		}
		static Destination OnIntegralLimitLocation(WordProcessingMLBaseImporter importer, XmlReader reader) {
			string val = reader.GetAttribute("val", importer.WordProcessingMathNamespaceConst);
			// Integral and n-ary limit locations share limitLocationTypeTable and the
			// UnderOverLocation default, but they write separate properties.
			if (!string.IsNullOrEmpty(val))
				importer.DocumentModel.MathSettings.DefaultIntegralLimitLocation = importer.GetWpEnumValueCore(val, WordProcessingMLBaseExporter.limitLocationTypeTable.Value, LimitLocationType.UnderOverLocation);
			return new EmptyDestination(importer);
		}
		static Destination OnIntraEquationSpacing(WordProcessingMLBaseImporter importer, XmlReader reader) {
			string val = reader.GetAttribute("val", importer.WordProcessingMathNamespaceConst);
			int intVal;
			// Same parse rule as interSp: an empty or non-integer val keeps the old
			// IntraEquationSpacing.
			if (!string.IsNullOrEmpty(val) && int.TryParse(val, out intVal))
				importer.DocumentModel.MathSettings.IntraEquationSpacing = intVal;
			return new EmptyDestination(importer);
		}
		static Destination OnLeftMargin(WordProcessingMLBaseImporter importer, XmlReader reader) {
			string val = reader.GetAttribute("val", importer.WordProcessingMathNamespaceConst);
			int intVal;
			// The margin is stored as the parsed integer with no unit conversion, unlike the
			// default tab width above.
			if (!string.IsNullOrEmpty(val) && int.TryParse(val, out intVal))
				importer.DocumentModel.MathSettings.LeftMargin = intVal;
			return new EmptyDestination(importer);
		}
		static Destination OnMathFont(WordProcessingMLBaseImporter importer, XmlReader reader) {
			string val = reader.GetAttribute("val", importer.WordProcessingMathNamespaceConst);
			// The font name is stored as given whenever it is non-empty; it is not checked against
			// any font list.
			if (!string.IsNullOrEmpty(val))
				importer.DocumentModel.MathSettings.MathFont = val;
			return new EmptyDestination(importer);
		}
		static Destination OnNaryLimitLocation(WordProcessingMLBaseImporter importer, XmlReader reader) {
			string val = reader.GetAttribute("val", importer.WordProcessingMathNamespaceConst);
			// Uses the same table and default as intLim, but writes DefaultNaryLimitLocation.
			if (!string.IsNullOrEmpty(val))
				importer.DocumentModel.MathSettings.DefaultNaryLimitLocation = importer.GetWpEnumValueCore(val, WordProcessingMLBaseExporter.limitLocationTypeTable.Value, LimitLocationType.UnderOverLocation);
			return new EmptyDestination(importer);
		}
		static Destination OnPostEquationSpacing(WordProcessingMLBaseImporter importer, XmlReader reader) {
			string val = reader.GetAttribute("val", importer.WordProcessingMathNamespaceConst);
			int intVal;
			// The parsed value is stored as is; a missing, empty or unparseable val keeps the old
			// PostEquationSpacing.
			if (!string.IsNullOrEmpty(val) && int.TryParse(val, out intVal))
				importer.DocumentModel.MathSettings.PostEquationSpacing = intVal;
			return new EmptyDestination(importer);
		}
		static Destination OnPreEquationSpacing(WordProcessingMLBaseImporter importer, XmlReader reader) {
			string val = reader.GetAttribute("val", importer.WordProcessingMathNamespaceConst);
			int intVal;
			// Same rule for the spacing before an equation: only a parseable integer replaces
			// PreEquationSpacing.
			if (!string.IsNullOrEmpty(val) && int.TryParse(val, out intVal))
				importer.DocumentModel.MathSettings.PreEquationSpacing = intVal;
			return new EmptyDestination(importer);
		}
		static Destination OnRightMargin(WordProcessingMLBaseImporter importer, XmlReader reader) {
			string val = reader.GetAttribute("val", importer.WordProcessingMathNamespaceConst);
			int intVal;
			// Right margin follows the left-margin rule: the raw integer is stored with no
			// conversion.
			if (!string.IsNullOrEmpty(val) && int.TryParse(val, out intVal))
				importer.DocumentModel.MathSettings.RightMargin = intVal;
			return new EmptyDestination(importer);
		}
		static Destination OnSmallFraction(WordProcessingMLBaseImporter importer, XmlReader reader) {
			// Presence alone sets SmallFraction to true without reading val.
			importer.DocumentModel.MathSettings.SmallFraction = true;
			return new EmptyDestination(importer);
		}
		static Destination OnWrapIndent(WordProcessingMLBaseImporter importer, XmlReader reader) {
			string val = reader.GetAttribute("val", importer.WordProcessingMathNamespaceConst);
			int intVal;
			// Only a non-empty val that parses as an integer replaces WrapIndent.
			if (!string.IsNullOrEmpty(val) && int.TryParse(val, out intVal))
				importer.DocumentModel.MathSettings.WrapIndent = intVal;
			return new EmptyDestination(importer);
		}
		static Destination OnWrapRight(WordProcessingMLBaseImporter importer, XmlReader reader) {
			string val = reader.GetAttribute("val", importer.WordProcessingMathNamespaceConst);
			int intVal;
			// WrapRight is written from the parsed integer whenever one is present, even though
			// its name reads like an on/off flag.
			if (!string.IsNullOrEmpty(val) && int.TryParse(val, out intVal))
				importer.DocumentModel.MathSettings.WrapRight = intVal;
			return new EmptyDestination(importer);
		}
	}
	#endregion
}
