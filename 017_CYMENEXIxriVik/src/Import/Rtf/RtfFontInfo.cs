/*
 * Holds the font table entries read during import and resolves font ids to entries. Each id maps
 * to at most one entry. Lookups fall back to a shared default entry whenever an id is unknown, so
 * callers always get a non-null result. The static factory builds a predefined table with
 * consecutive ids from -1 to 40. The clamping lookup relies on that consecutive layout so that any
 * requested id lands on an existing entry.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Data;
using CYMENEX.Utils;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.Import.Rtf;
using CYMENEX.IxriVik.Commands;
using CYMENEX.IxriVik.Internal;

namespace CYMENEX.IxriVik.Import.Rtf {
	/// <summary>
	/// One font table entry. Id is the key the collection stores it under, and the remaining
	/// properties are carried through to the import for later use.
	/// </summary>
	public class RtfFontInfo : IFontTableEntry {
		#region Fields

		int id;
		/// <summary>
		/// -1 stands for a charset that has not been set.
		/// </summary>
		int charset = -1;
		string name = String.Empty;
		RtfFontFamily fontFamily;
		#endregion
	
		#region Properties
		public int Id { get { return id; } set { id = value; } }
		public int Charset { get { return charset; } set { charset = value; } }
		public string Name { get { return name; } set { name = value; } }
		public string SecondaryName { get; set; }
		public RtfFontFamily FontFamily { get { return fontFamily; } set { fontFamily = value; } }
		public ThemeFontType ThemeFontType { get; set; }
		public bool IsPredefined { get; set; }
		public bool IsEastAsia { get; set; }
		public bool IsEmpty { get; set; }
		public FontTypeHint Hint { get; set; }

		#endregion
	}

	/// <summary>
	/// Id-keyed store of font entries, with a fallback entry for ids that are not found.
	/// </summary>
	public class RtfFontInfoCollection {
		/// <summary>
		/// Fallback returned by the lookups on a miss. It is built once per collection and never
		/// stored in the dictionary.
		/// </summary>
		internal readonly RtfFontInfo defaultRtfFontInfo;
		readonly Dictionary<int, RtfFontInfo> innerList;

		public RtfFontInfoCollection(DocumentModel documentModel) {
			Guard.ArgumentNotNull(documentModel, "documentModel");
			this.innerList = new Dictionary<int, RtfFontInfo>();
			this.defaultRtfFontInfo = CreateDefaultRtfFontInfo(documentModel);
		}
		/// <summary>
		/// The fallback's id, Int32.MaxValue, lies far above the -1..40 ids that
		/// CreateDefaultFontsTable uses.
		/// </summary>
		static RtfFontInfo CreateDefaultRtfFontInfo(DocumentModel documentModel) {
			RtfFontInfo fontInfo = new RtfFontInfo();
			fontInfo.Name = "Times New Roman";
			fontInfo.Id = Int32.MaxValue;
			return fontInfo;
		}
		/// <summary>
		/// Keyed by Id, so adding a second entry with the same id replaces the first rather than
		/// throwing.
		/// </summary>
		public void Add(RtfFontInfo fontInfo) {
			this.innerList[fontInfo.Id] = fontInfo;
		}
		public int Count { get { return innerList.Count; } }
		/// <summary>
		/// Exact-id lookup. For example, in the predefined table, id 1 gives "Arial", and id 99
		/// gives the "Times New Roman" fallback.
		/// </summary>
		public RtfFontInfo GetRtfFontInfoById(int id) {
			RtfFontInfo result = GetRtfFontInfoByIdCore(id);
			if (result != null) 
				return result;
			return this.defaultRtfFontInfo;
		}
		public RtfFontInfo GetDefaultRtfFontInfoById(int id) {
			// Clamps id into [-1, Count - 2] before the lookup. With ids running consecutively
			// from -1, Count - 2 is the highest id. In the 42-entry predefined table, 100 becomes
			// 40 ("Tahoma") and -5 becomes -1. On an empty table the range collapses to -1, the
			// lookup misses, and the fallback is returned.
			RtfFontInfo result = GetRtfFontInfoByIdCore(Math.Max(-1, Math.Min(Count - 2, id)));
			if (result != null)
				return result;
			return this.defaultRtfFontInfo;
		}
		/// <summary>
		/// Unlike the other lookups, this returns null on a miss instead of the fallback.
		/// </summary>
		public RtfFontInfo GetRtfFontInfoByIdCore(int id) {
			RtfFontInfo result;
			if (innerList.TryGetValue(id, out result))
				return result;
			else
				return null;
		}
		/// <summary>
		/// Builds a table of 42 predefined entries, ids -1 through 40, each flagged IsPredefined.
		/// Entry -1 has an empty Name and relies on its SecondaryName. Some entries set IsEastAsia,
		/// and others set Hint to FontTypeHint.EastAsia instead.
		/// </summary>
		public static RtfFontInfoCollection CreateDefaultFontsTable(DocumentModel documentModel) {
			RtfFontInfoCollection table = new RtfFontInfoCollection(documentModel);
			table.Add(new RtfFontInfo() { Id = -1, IsPredefined = true, Name = "", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 0, IsPredefined = true, Name = "Times New Roman", SecondaryName = "Times New Roman"});
			table.Add(new RtfFontInfo() { Id = 1, IsPredefined = true, Name = "Arial", SecondaryName = "Arial" });
			table.Add(new RtfFontInfo() { Id = 2, IsPredefined = true, Name = "Courier New", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 3, IsPredefined = true, Name = "Symbol", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 4, IsPredefined = true, Name = "Helvetica", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 5, IsPredefined = true, Name = "Courier", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 6, IsPredefined = true, Name = "Tms Rmn", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 7, IsPredefined = true, Name = "Helv", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 8, IsPredefined = true, Name = "New York", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 9, IsPredefined = true, Name = "System", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 10, IsPredefined = true, Name = "Wingdings", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 11, IsPredefined = true, IsEastAsia = true, Name = "MS Mincho", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 12, IsPredefined = true, IsEastAsia = true, Name = "Batang", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 13, IsPredefined = true, IsEastAsia = true, Name = "SimSun", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 14, IsPredefined = true, IsEastAsia = true, Name = "PMingLiU", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 15, IsPredefined = true, IsEastAsia = true, Name = "MS Gothic", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 16, IsPredefined = true, IsEastAsia = true, Name = "Dotum", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 17, IsPredefined = true, IsEastAsia = true, Name = "SimHei", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 18, IsPredefined = true, IsEastAsia = true, Name = "MingLiU", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 19, IsPredefined = true, IsEastAsia = true, Name = "Mincho", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 20, IsPredefined = true, IsEastAsia = true, Name = "Gulim", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 21, IsPredefined = true, Name = "Century", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 22, IsPredefined = true, Name = "Times New Roman", SecondaryName = "Angsana New" });
			table.Add(new RtfFontInfo() { Id = 23, IsPredefined = true, Name = "Times New Roman", SecondaryName = "Cordia New" });
			table.Add(new RtfFontInfo() { Id = 24, IsPredefined = true, Name = "Times New Roman", SecondaryName = "Mangal" });
			table.Add(new RtfFontInfo() { Id = 25, IsPredefined = true, Name = "Times New Roman", SecondaryName = "Latha" });
			table.Add(new RtfFontInfo() { Id = 26, IsPredefined = true, Name = "Sylfaen", SecondaryName = "Sylfaen" });
			table.Add(new RtfFontInfo() { Id = 27, IsPredefined = true, Name = "Vrinda", SecondaryName = "Times New Roman" , Hint = FontTypeHint.EastAsia });
			table.Add(new RtfFontInfo() { Id = 28, IsPredefined = true, Name = "Raavi", SecondaryName = "Times New Roman", Hint = FontTypeHint.EastAsia });
			table.Add(new RtfFontInfo() { Id = 29, IsPredefined = true, Name = "Shruti", SecondaryName = "Times New Roman", Hint = FontTypeHint.EastAsia });
			table.Add(new RtfFontInfo() { Id = 30, IsPredefined = true, Name = "Sendnya", SecondaryName = "Times New Roman", Hint = FontTypeHint.EastAsia });
			table.Add(new RtfFontInfo() { Id = 31, IsPredefined = true, Name = "Gautami", SecondaryName = "Times New Roman", Hint = FontTypeHint.EastAsia });
			table.Add(new RtfFontInfo() { Id = 32, IsPredefined = true, Name = "Tunga", SecondaryName = "Times New Roman", Hint = FontTypeHint.EastAsia });
			table.Add(new RtfFontInfo() { Id = 33, IsPredefined = true, Name = "Estrangelo Edessa", SecondaryName = "Times New Roman", Hint = FontTypeHint.EastAsia });
			table.Add(new RtfFontInfo() { Id = 34, IsPredefined = true, Name = "Cambria Math", SecondaryName = "Times New Roman", Hint = FontTypeHint.EastAsia });

			table.Add(new RtfFontInfo() { Id = 35, IsPredefined = true, Name = "Arial Unicode MS", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 36, IsPredefined = true, IsEastAsia = true, Name = "Malgun Gothic", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 37, IsPredefined = true, Name = "Cambria", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 38, IsPredefined = true, Name = "Calibri", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 39, IsPredefined = true, Name = "Calibri Light", SecondaryName = "Times New Roman" });
			table.Add(new RtfFontInfo() { Id = 40, IsPredefined = true, Name = "Tahoma", SecondaryName = "Times New Roman" });
			return table;
		}
	}
}
