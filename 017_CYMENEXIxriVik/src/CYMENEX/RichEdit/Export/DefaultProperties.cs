/*
 * Builds one default instance of each formatting, section, table, shape and document settings type
 * used by the export code and keeps it in a static read-only field. Each field calls a matching
 * factory while the type is initialized. Factories take one of two shapes: construct the object,
 * pass it to a cache class's SetDefaultValues (in some cases with the shared twips converter) and
 * return it, or simply return a newly constructed object. Nothing is recomputed afterwards, so
 * every reader gets the same instances.
 */
using CYMENEX.IxriVik.Model;
using static CYMENEX.IxriVik.Model.BorderInfo;
using static CYMENEX.IxriVik.Model.CharacterFormattingInfo;
using static CYMENEX.IxriVik.Model.CharacterFormattingOptions;
using static CYMENEX.IxriVik.Model.ColumnsInfo;
using static CYMENEX.IxriVik.Model.CompatibilitySettings;
using static CYMENEX.IxriVik.Model.DocumentInfo;
using static CYMENEX.IxriVik.Model.FloatingObjectInfo;
using static CYMENEX.IxriVik.Model.FloatingObjectOptions;
using static CYMENEX.IxriVik.Model.GeneralSectionInfo;
using static CYMENEX.IxriVik.Model.HeightUnitInfo;
using static CYMENEX.IxriVik.Model.LineNumberingInfo;
using static CYMENEX.IxriVik.Model.MarginsInfo;
using static CYMENEX.IxriVik.Model.PageInfo;
using static CYMENEX.IxriVik.Model.PageNumberingInfo;
using static CYMENEX.IxriVik.Model.ParagraphFormattingInfo;
using static CYMENEX.IxriVik.Model.ParagraphFormattingOptions;
using static CYMENEX.IxriVik.Model.ParagraphFrameFormattingInfo;
using static CYMENEX.IxriVik.Model.ParagraphFrameFormattingOptions;
using static CYMENEX.IxriVik.Model.ShapeInfo;
using static CYMENEX.IxriVik.Model.ShapeOptions;
using static CYMENEX.IxriVik.Model.TableCellGeneralSettingsInfo;
using static CYMENEX.IxriVik.Model.TableCellPropertiesOptions;
using static CYMENEX.IxriVik.Model.TableFloatingPositionInfo;
using static CYMENEX.IxriVik.Model.TableGeneralSettingsInfo;
using static CYMENEX.IxriVik.Model.TablePropertiesOptions;
using static CYMENEX.IxriVik.Model.TableRowGeneralSettingsInfo;
using static CYMENEX.IxriVik.Model.TableRowPropertiesOptions;
using static CYMENEX.IxriVik.Model.WidthUnitInfo;

namespace CYMENEX.RichEdit.Export {
	/// <summary>
	/// Static class with no constructor logic of its own; its static field initializers run once,
	/// before the fields are first used, strictly in the order they are written.
	/// </summary>
	static class DefaultProperties {
		/// <summary>
		/// Must stay above every default field: the factories for columns, margins, page and
		/// document info read it, and a static field declared further down would still be null when
		/// those initializers run.
		/// </summary>
		static readonly global::CYMENEX.Office.DocumentModelUnitConverter UnitConverter = new global::CYMENEX.Office.DocumentModelUnitTwipsConverter();
		/// <summary>
		/// Fields are initialized top to bottom, each by its own factory below; none of these
		/// factories reads another default field, so their relative order does not matter, unlike
		/// the position of UnitConverter.
		/// </summary>
		public static readonly CharacterFormattingInfo DefaultCharacterFormattingInfo = CreateDefaultCharacterFormattingInfo();
		public static readonly CharacterFormattingOptions DefaultCharacterFormattingOptions = CreateDefaultCharacterFormattingOptions();
		public static readonly FloatingObjectInfo DefaultFloatingObjectInfo = CreateDefaultFloatingObjectInfo();
		public static readonly ParagraphFrameFormattingInfo DefaultParagraphFrameFormattingInfo = CreateDefaultParagraphFrameFormattingInfo();
		public static readonly ParagraphFrameFormattingOptions DefaultParagraphFrameFormattingOptions = CreateDefaultParagraphFrameFormattingOptions();
		public static readonly ParagraphFormattingInfo DefaultParagraphFormattingInfo = CreateDefaultParagraphFormattingInfo();
		public static readonly ParagraphFormattingOptions DefaultParagraphFormattingOptions = CreateDefaultParagraphFormattingOptions();
		public static readonly ColumnsInfo DefaultColumnsInfo = CreateDefaultColumnsInfo();
		public static readonly GeneralSectionInfo DefaultGeneralSectionInfo = CreateDefaultGeneralSectionInfo();
		public static readonly LineNumberingInfo DefaultLineNumberingInfo = CreateDefaultLineNumberingInfo();
		public static readonly MarginsInfo DefaultMarginsInfo = CreateDefaultMarginsInfo();
		public static readonly PageInfo DefaultPageInfo = CreateDefaultPageInfo();
		public static readonly PageNumberingInfo DefaultPageNumberingInfo = CreateDefaultPageNumberingInfo();
		public static readonly WidthUnitInfo DefaultWidthUnitInfo = CreateDefaultWidthUnitInfo();
		public static readonly TableRowPropertiesOptions DefaultTableRowPropertiesOptions = CreateDefaultTableRowPropertiesOptions();
		public static readonly HeightUnitInfo DefaultHeightUnitInfo = CreateDefaultHeightUnitInfo();
		public static readonly TableRowGeneralSettingsInfo DefaultTableRowGeneralSettingsInfo = CreateDefaultTableRowGeneralSettingsInfo();
		public static readonly BorderInfo DefaultBorderInfo = CreateDefaultBorderInfo();
		public static readonly TableCellPropertiesOptions DefaultTableCellPropertiesOptions = CreateDefaultTableCellPropertiesOptions();
		public static readonly TableCellGeneralSettingsInfo DefaultTableCellGeneralSettingsInfo = CreateDefaultTableCellGeneralSettingsInfo();
		public static readonly TablePropertiesOptions DefaultTablePropertiesOptions = CreateDefaultTablePropertiesOptions();
		public static readonly TableFloatingPositionInfo DefaultTableFloatingPositionInfo = CreateDefaultTableFloatingPositionInfo();
		public static readonly TableGeneralSettingsInfo DefaultTableGeneralSettingsInfo = CreateDefaultTableGeneralSettingsInfo();
		public static readonly ShapeInfo DefaultShapeInfo = CreateDefaultShapeInfo();
		public static readonly DocumentInfo DefaultDocumentInfo = CreateDefaultDocumentInfo();
		public static readonly FloatingObjectOptions DefaultFloatingObjectOptions = CreateDefaultFloatingObjectOptions();
		public static readonly ShapeOptions DefaultShapeOptions = CreateDefaultShapeOptions();
		public static readonly CompatibilitySettings DefaultCompatibilitySettings = CreateDefaultCompatibilitySettings();

		/// <summary>
		/// Constructs a fresh instance, hands it to CharacterFormattingInfoCache.SetDefaultValues
		/// and returns that same object, so whatever that call sets on it becomes the default;
		/// paragraph, line numbering, page numbering, height, row, border, cell, floating position
		/// and table settings follow the same construct, fill, return pattern.
		/// </summary>
		static CharacterFormattingInfo CreateDefaultCharacterFormattingInfo() {
			CharacterFormattingInfo info = new CharacterFormattingInfo();
			CharacterFormattingInfoCache.SetDefaultValues(info);
			return info;
		}

		/// <summary>
		/// Returned straight from the parameterless constructor, so the constructor's own state is
		/// the default; the other Options types, the frame and floating object info, general
		/// section, width unit and shape info, and compatibility settings are built the same way.
		/// </summary>
		static CharacterFormattingOptions CreateDefaultCharacterFormattingOptions() {
			return new CharacterFormattingOptions();
		}

		/// <summary>
		/// Floating object info has no cache step; its default is exactly the newly constructed
		/// object.
		/// </summary>
		static FloatingObjectInfo CreateDefaultFloatingObjectInfo() {
			return new FloatingObjectInfo();
		}

		/// <summary>
		/// Frame formatting info also uses the bare constructor, unlike paragraph formatting info,
		/// which goes through its cache.
		/// </summary>
		static ParagraphFrameFormattingInfo CreateDefaultParagraphFrameFormattingInfo() {
			return new ParagraphFrameFormattingInfo();
		}

		static ParagraphFrameFormattingOptions CreateDefaultParagraphFrameFormattingOptions() {
			return new ParagraphFrameFormattingOptions();
		}

		/// <summary>
		/// Same construct, fill through the cache, return pattern as the character info above,
		/// without a converter.
		/// </summary>
		static ParagraphFormattingInfo CreateDefaultParagraphFormattingInfo() {
			ParagraphFormattingInfo info = new ParagraphFormattingInfo();
			ParagraphFormattingInfoCache.SetDefaultValues(info);
			return info;
		}

		static ParagraphFormattingOptions CreateDefaultParagraphFormattingOptions() {
			return new ParagraphFormattingOptions();
		}

		/// <summary>
		/// First of four factories that pass UnitConverter to SetDefaultValues; with UnitConverter
		/// declared after DefaultColumnsInfo this call would receive null.
		/// </summary>
		static ColumnsInfo CreateDefaultColumnsInfo() {
			ColumnsInfo info = new ColumnsInfo();
			ColumnsInfoCache.SetDefaultValues(info, UnitConverter);
			return info;
		}

		static GeneralSectionInfo CreateDefaultGeneralSectionInfo() {
			return new GeneralSectionInfo();
		}

		/// <summary>
		/// Line numbering defaults need no converter, unlike columns, margins and page.
		/// </summary>
		static LineNumberingInfo CreateDefaultLineNumberingInfo() {
			LineNumberingInfo info = new LineNumberingInfo();
			LineNumberingInfoCache.SetDefaultValues(info);
			return info;
		}

		/// <summary>
		/// Receives the same twips converter, so margin defaults and column defaults are derived
		/// with one converter instance.
		/// </summary>
		static MarginsInfo CreateDefaultMarginsInfo() {
			MarginsInfo info = new MarginsInfo();
			MarginsInfoCache.SetDefaultValues(info, UnitConverter);
			return info;
		}

		/// <summary>
		/// Page defaults also take UnitConverter; replacing the twips converter in the field above
		/// changes these, the margin, column and document defaults together.
		/// </summary>
		static PageInfo CreateDefaultPageInfo() {
			PageInfo info = new PageInfo();
			PageInfoCache.SetDefaultValues(info, UnitConverter);
			return info;
		}

		static PageNumberingInfo CreateDefaultPageNumberingInfo() {
			PageNumberingInfo info = new PageNumberingInfo();
			PageNumberingInfoCache.SetDefaultValues(info);
			return info;
		}

		static WidthUnitInfo CreateDefaultWidthUnitInfo() {
			return new WidthUnitInfo();
		}

		static TableRowPropertiesOptions CreateDefaultTableRowPropertiesOptions() {
			return new TableRowPropertiesOptions();
		}

		/// <summary>
		/// Height and width units differ: height is filled through its cache, width is the bare
		/// constructor result.
		/// </summary>
		static HeightUnitInfo CreateDefaultHeightUnitInfo() {
			HeightUnitInfo info = new HeightUnitInfo();
			HeightUnitInfoCache.SetDefaultValues(info);
			return info;
		}

		static TableRowGeneralSettingsInfo CreateDefaultTableRowGeneralSettingsInfo() {
			TableRowGeneralSettingsInfo info = new TableRowGeneralSettingsInfo();
			TableRowGeneralSettingsInfoCache.SetDefaultValues(info);
			return info;
		}

		/// <summary>
		/// Border defaults come from BorderInfoCache without a converter.
		/// </summary>
		static BorderInfo CreateDefaultBorderInfo() {
			BorderInfo info = new BorderInfo();
			BorderInfoCache.SetDefaultValues(info);
			return info;
		}

		static TableCellPropertiesOptions CreateDefaultTableCellPropertiesOptions() {
			return new TableCellPropertiesOptions();
		}

		static TableCellGeneralSettingsInfo CreateDefaultTableCellGeneralSettingsInfo() {
			TableCellGeneralSettingsInfo info = new TableCellGeneralSettingsInfo();
			TableCellGeneralSettingsInfoCache.SetDefaultValues(info);
			return info;
		}

		static TablePropertiesOptions CreateDefaultTablePropertiesOptions() {
			return new TablePropertiesOptions();
		}

		/// <summary>
		/// Floating table position is filled through its cache, unlike the floating object info,
		/// which is not.
		/// </summary>
		static TableFloatingPositionInfo CreateDefaultTableFloatingPositionInfo() {
			TableFloatingPositionInfo info = new TableFloatingPositionInfo();
			TableFloatingPositionInfoCache.SetDefaultValues(info);
			return info;
		}

		static TableGeneralSettingsInfo CreateDefaultTableGeneralSettingsInfo() {
			TableGeneralSettingsInfo info = new TableGeneralSettingsInfo();
			TableGeneralSettingsInfoCache.SetDefaultValues(info);
			return info;
		}

		static ShapeInfo CreateDefaultShapeInfo() {
			return new ShapeInfo();
		}

		/// <summary>
		/// Last converter-based factory; DocumentInfoCache gets both the instance and the twips
		/// converter.
		/// </summary>
		static DocumentInfo CreateDefaultDocumentInfo() {
			DocumentInfo info = new DocumentInfo();
			DocumentInfoCache.SetDefaultValues(info, UnitConverter);
			return info;
		}

		static FloatingObjectOptions CreateDefaultFloatingObjectOptions() {
			return new FloatingObjectOptions();
		}

		static ShapeOptions CreateDefaultShapeOptions() {
			return new ShapeOptions();
		}

		/// <summary>
		/// Compatibility settings have no cache step; the default is the constructor's own state.
		/// </summary>
		static CompatibilitySettings CreateDefaultCompatibilitySettings() {
			return new CompatibilitySettings();
		}
	}
}
