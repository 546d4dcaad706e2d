/*
 * Routes each color-transform child element (alpha, lumMod, shade, tint and the rest) to its own
 * destination, and hands every one of them the ColorTransformCollection given to this
 * destination's constructor. The element-name table is static: it is built once, when the type
 * initializes, and every instance shares it. The handlers are static too, so each one finds its
 * instance by casting the importer's PeekDestination result. That works only while this
 * destination is the one being read. ChartColorsStyleVariationDestination reuses the whole table
 * and only adds a public constructor.
 */
using System.Xml;
using CYMENEX.Office;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Import.OpenXml;
using CYMENEX.SyvoRia.Internal;

namespace CYMENEX.SyvoRia.Import.OpenXml {
	/// <summary>
	/// Abstract, so a concrete element type such as the variation destination below supplies the
	/// constructor, while all dispatch behaviour lives here.
	/// </summary>
	public abstract class ChartColorsStyleTransformDestinationBase : ElementDestination<SpreadsheetMLBaseImporter> {
		/// <summary>
		/// Static, so the 28 entries are built once and serve every instance, and every subclass
		/// that does not override ElementHandlerTable.
		/// </summary>
		static readonly ElementHandlerTable<SpreadsheetMLBaseImporter> handlerTable = CreateElementHandlerTable();
		/// <summary>
		/// The collection that child transforms are built against; the same reference goes to each
		/// child destination created below, so they all share it.
		/// </summary>
		readonly ColorTransformCollection transforms;

		/// <summary>
		/// Keys are element local names, and an element not listed here has no entry in this table;
		/// for example, a lumMod child is dispatched to OnLuminanceModulation.
		/// </summary>
		static ElementHandlerTable<SpreadsheetMLBaseImporter> CreateElementHandlerTable() {
			ElementHandlerTable<SpreadsheetMLBaseImporter> result = new ElementHandlerTable<SpreadsheetMLBaseImporter>();
			result.Add("alpha", OnAlpha);
			result.Add("alphaMod", OnAlphaModulation);
			result.Add("alphaOff", OnAlphaOffset);
			result.Add("blue", OnBlue);
			result.Add("blueMod", OnBlueModification);
			result.Add("blueOff", OnBlueOffset);
			result.Add("comp", OnComplement);
			result.Add("gamma", OnGamma);
			result.Add("gray", OnGray);
			result.Add("green", OnGreen);
			result.Add("greenMod", OnGreenModification);
			result.Add("greenOff", OnGreenOffset);
			result.Add("hue", OnHue);
			result.Add("hueMod", OnHueModulate);
			result.Add("hueOff", OnHueOffset);
			result.Add("inv", OnInverse);
			result.Add("invGamma", OnInverseGamma);
			result.Add("lum", OnLuminance);
			result.Add("lumMod", OnLuminanceModulation);
			result.Add("lumOff", OnLuminanceOffset);
			result.Add("red", OnRed);
			result.Add("redMod", OnRedModulation);
			result.Add("redOff", OnRedOffset);
			result.Add("sat", OnSaturation);
			result.Add("satMod", OnSaturationModulation);
			result.Add("satOff", OnSaturationOffset);
			result.Add("shade", OnShade);
			result.Add("tint", OnTint);
			return result;
		}
		/// <summary>
		/// Recovers the instance for the static handlers; if the importer's current destination is
		/// of a different type, the explicit cast throws InvalidCastException.
		/// </summary>
		static ChartColorsStyleTransformDestinationBase GetThis(SpreadsheetMLBaseImporter importer) {
			return (ChartColorsStyleTransformDestinationBase)importer.PeekDestination();
		}
		/// <summary>
		/// Protected, so only derived destinations are constructed directly; transforms is stored
		/// as given, with no null check, and is passed on to every child.
		/// </summary>
		protected ChartColorsStyleTransformDestinationBase(SpreadsheetMLBaseImporter importer, ColorTransformCollection transforms) : base(importer) {
			this.transforms = transforms;
		}
		/// <summary>
		/// Returns the shared static table instead of building one per instance.
		/// </summary>
		protected override ElementHandlerTable<SpreadsheetMLBaseImporter> ElementHandlerTable { get { return handlerTable; } }
		/// <summary>
		/// Each handler ignores reader and creates a fresh child destination for every element
		/// occurrence, so two alpha elements produce two separate destinations that both receive
		/// the parent's transforms.
		/// </summary>
		static Destination OnAlpha(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationAlpha(importer, GetThis(importer).transforms); }
		static Destination OnAlphaModulation(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationAlphaModulation(importer, GetThis(importer).transforms); }
		static Destination OnAlphaOffset(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationAlphaOffset(importer, GetThis(importer).transforms); }
		static Destination OnBlue(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationBlue(importer, GetThis(importer).transforms); }
		static Destination OnBlueModification(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationBlueModification(importer, GetThis(importer).transforms); }
		static Destination OnBlueOffset(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationBlueOffset(importer, GetThis(importer).transforms); }
		/// <summary>
		/// comp takes the same two arguments as the value-based transforms; nothing here reads its
		/// attributes, and the same holds for inv.
		/// </summary>
		static Destination OnComplement(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationComplement(importer, GetThis(importer).transforms); }
		static Destination OnGamma(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationGamma(importer, GetThis(importer).transforms); }
		static Destination OnGray(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationGray(importer, GetThis(importer).transforms); }
		static Destination OnGreen(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationGreen(importer, GetThis(importer).transforms); }
		static Destination OnGreenModification(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationGreenModification(importer, GetThis(importer).transforms); }
		static Destination OnGreenOffset(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationGreenOffset(importer, GetThis(importer).transforms); }
		static Destination OnHue(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationHue(importer, GetThis(importer).transforms); }
		static Destination OnHueModulate(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationHueModulate(importer, GetThis(importer).transforms); }
		static Destination OnHueOffset(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationHueOffset(importer, GetThis(importer).transforms); }
		static Destination OnInverse(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationInverse(importer, GetThis(importer).transforms); }
		static Destination OnInverseGamma(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationInverseGamma(importer, GetThis(importer).transforms); }
		static Destination OnLuminance(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationLuminance(importer, GetThis(importer).transforms); }
		static Destination OnLuminanceModulation(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationLuminanceModulation(importer, GetThis(importer).transforms); }
		static Destination OnLuminanceOffset(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationLuminanceOffset(importer, GetThis(importer).transforms); }
		static Destination OnRed(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationRed(importer, GetThis(importer).transforms); }
		static Destination OnRedModulation(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationRedModulation(importer, GetThis(importer).transforms); }
		static Destination OnRedOffset(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationRedOffset(importer, GetThis(importer).transforms); }
		static Destination OnSaturation(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationSaturation(importer, GetThis(importer).transforms); }
		static Destination OnSaturationModulation(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationSaturationModulation(importer, GetThis(importer).transforms); }
		static Destination OnSaturationOffset(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationSaturationOffset(importer, GetThis(importer).transforms); }
		static Destination OnShade(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationShade(importer, GetThis(importer).transforms); }
		/// <summary>
		/// Adding a transform element needs both a table entry in CreateElementHandlerTable and a
		/// handler of this shape.
		/// </summary>
		static Destination OnTint(SpreadsheetMLBaseImporter importer, XmlReader reader) { return new ColorTransformDestinationTint(importer, GetThis(importer).transforms); }
	}
	/// <summary>
	/// Has no handlers or overrides of its own and parses exactly like the base; its only member is
	/// a public constructor that forwards both arguments.
	/// </summary>
	public class ChartColorsStyleVariationDestination : ChartColorsStyleTransformDestinationBase {
		public ChartColorsStyleVariationDestination(SpreadsheetMLBaseImporter importer, ColorTransformCollection transforms) : base(importer, transforms) { }
	}
}
