/*
 * Extends the shared office OpenDocument helper with tables that translate the text model's enums
 * into OpenDocument attribute values and tab leader characters, plus the metadata namespace and
 * its prefix. Each table is built once by a static factory method when the class initializes and
 * is exposed through a static read-only property. The constructor only passes its flag to the base
 * helper.
 */
using System;

using CYMENEX.Office;
using CYMENEX.Office.NumberConverters;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.Export.OpenDocument {
	public class OpenDocumentHelper : OfficeOpenDocumentHelper {
		public OpenDocumentHelper(bool val) : base(val) { }
		#region Tables
		/// <summary>
		/// The OpenDocument metadata namespace, paired with the prefix below when metadata elements
		/// are written.
		/// </summary>
		public const string MetaNamespace = "urn:oasis:names:tc:opendocument:xmlns:meta:1.0";
		public const string MetaNsPrefix = "meta";
		/// <summary>
		/// These are static fields initialized from factory methods, so every helper instance
		/// shares one set of tables built when the class is first used.
		/// </summary>
		static readonly TranslationTable<NumberingFormat> numberingFormatTable = CreateNumberFormatsTable();
		static readonly TranslationTable<TabLeaderType> tabLeaderTypeTable = CreateTabLeaderTypeTable();
		static readonly TranslationTable<TabLeaderType> tabLeaderSymbolTable = CreateTabLeaderSymbolTable();
		static readonly TranslationTable<TabAlignmentType> tabAlignmentTypeTable = CreateTabAlignmentTypeTable();
		static readonly TranslationTable<ListNumberAlignment> listNumberAlignmentTable = CreateListNumberAlignmentTable();
		static readonly TranslationTable<BorderLineStyle> lineTypeTable = CreateLineTypeTable();
		public static TranslationTable<NumberingFormat> NumberingFormatTable { get { return numberingFormatTable; } }
		public static TranslationTable<TabLeaderType> TabLeaderTypeTable { get { return tabLeaderTypeTable; } }
		public static TranslationTable<TabLeaderType> TabLeaderSymbolTable { get { return tabLeaderSymbolTable; } }
		public static TranslationTable<TabAlignmentType> TabAlignmentTypeTable { get { return tabAlignmentTypeTable; } }
		public static TranslationTable<ListNumberAlignment> ListNumberAlignmentTable { get { return listNumberAlignmentTable; } }
		public static TranslationTable<BorderLineStyle> LineTypeTable { get { return lineTypeTable; } }
		static TranslationTable<NumberingFormat> CreateNumberFormatsTable() {
			TranslationTable<NumberingFormat> result = new TranslationTable<NumberingFormat>();
			// Translates list numbering formats into the single-character number format values of
			// OpenDocument. Decimal maps to "1" and the Roman and letter formats to their first
			// symbol.
			result.Add(NumberingFormat.Decimal, "1"); //Arabic
			result.Add(NumberingFormat.LowerLetter, "a");
			result.Add(NumberingFormat.UpperLetter, "A");
			result.Add(NumberingFormat.LowerLetter, "а, б, .., аа, аб, ... (ru)");
			result.Add(NumberingFormat.LowerRoman, "i");
			result.Add(NumberingFormat.UpperRoman, "I");
			// Bullet lists have no numeric format, so their value is an empty string.
			result.Add(NumberingFormat.Bullet, "");
			return result;
		}
		/// <summary>
		/// Tab leader styles for the line drawn up to a tab stop. Several leader kinds share one
		/// style: EqualSign and Hyphens both become "dash", and ThickLine and Underline both become
		/// "solid". The symbol table below keeps their characters distinct.
		/// </summary>
		static TranslationTable<TabLeaderType> CreateTabLeaderTypeTable() {
			TranslationTable<TabLeaderType> result = new TranslationTable<TabLeaderType>();
			result.Add(TabLeaderType.Dots, "dotted");
			result.Add(TabLeaderType.EqualSign, "dash");
			result.Add(TabLeaderType.Hyphens, "dash");
			result.Add(TabLeaderType.MiddleDots, "dotted");
			result.Add(TabLeaderType.ThickLine, "solid");
			result.Add(TabLeaderType.Underline, "solid");
			result.Add(TabLeaderType.None, "none");
			return result;
		}
		static TranslationTable<TabLeaderType> CreateTabLeaderSymbolTable() {
			TranslationTable<TabLeaderType> result = new TranslationTable<TabLeaderType>();
			// Concatenating string.Empty with a char produces a one-character string.
			result.Add(TabLeaderType.Dots, string.Empty + '.');	//I18N: To translate
			result.Add(TabLeaderType.EqualSign, "=");	//I18N: To translate
			result.Add(TabLeaderType.Hyphens, "-");	//I18N: To translate
			result.Add(TabLeaderType.MiddleDots, string.Empty + '·');	//I18N: To translate
			result.Add(TabLeaderType.ThickLine, "—");	//I18N: To translate
			result.Add(TabLeaderType.Underline, "_");	//I18N: To translate
			// None gets an empty leader character, matching the "none" style in the table above.
			result.Add(TabLeaderType.None, string.Empty);	//I18N: To translate
			return result;
		}
		static TranslationTable<TabAlignmentType> CreateTabAlignmentTypeTable() {
			TranslationTable<TabAlignmentType> result = new TranslationTable<TabAlignmentType>();
			result.Add(TabAlignmentType.Left, "left"); 
			// Numbering tabs have no OpenDocument counterpart here and are written as left tabs.
			result.Add(TabAlignmentType.Numbering, "left");
			result.Add(TabAlignmentType.Center, "center");
			result.Add(TabAlignmentType.Right, "right");
			// Decimal tabs become "char" tabs, which align text on a character rather than on an
			// edge.
			result.Add(TabAlignmentType.Decimal, "char");
			return result;
		}
		/// <summary>
		/// Alignment of the list number within its space, with one value for each of the three
		/// alignments listed.
		/// </summary>
		static TranslationTable<ListNumberAlignment> CreateListNumberAlignmentTable() {
			TranslationTable<ListNumberAlignment> result = new TranslationTable<ListNumberAlignment>();
			result.Add(ListNumberAlignment.Left, "left");
			result.Add(ListNumberAlignment.Right, "right");
			result.Add(ListNumberAlignment.Center, "center");
			return result;
		}
		static TranslationTable<BorderLineStyle> CreateLineTypeTable() {
			TranslationTable<BorderLineStyle> result = new TranslationTable<BorderLineStyle>();
			// Border line styles reduce to a small set of values. Every thin/thick gap variant and
			// DoubleWave become "double", and BorderLineStyle members not listed have no entry in
			// this table.
			result.Add(BorderLineStyle.Double, "double");
			result.Add(BorderLineStyle.None, "none");
			result.Add(BorderLineStyle.Single, "solid");
			result.Add(BorderLineStyle.ThinThickSmallGap, "double");
			result.Add(BorderLineStyle.ThickThinSmallGap, "double");
			result.Add(BorderLineStyle.ThinThickMediumGap, "double");
			result.Add(BorderLineStyle.ThickThinMediumGap, "double");
			result.Add(BorderLineStyle.ThinThickLargeGap, "double");
			result.Add(BorderLineStyle.ThickThinLargeGap, "double");
			result.Add(BorderLineStyle.DoubleWave, "double");
			result.Add(BorderLineStyle.Dotted, "dotted");
			result.Add(BorderLineStyle.Dashed, "dashed");
			return result;
		}
		#endregion
	}
}
