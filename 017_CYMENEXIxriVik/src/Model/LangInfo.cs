/*
 * Immutable value holding three cultures, for Latin, bidirectional and East Asian text. Equality,
 * hashing and the == and != operators all compare the three cultures pairwise.
 */
using System;
using System.Globalization;
using CYMENEX.Drawing;
using CYMENEX.Office.Core;
using CYMENEX.Office.Drawing;
using CYMENEX.Office.Layout;
using CYMENEX.Office.Model;
using CYMENEX.Office.Utils;
using CYMENEX.Office.Utils.NewGenerations;
using CYMENEX.Utils;
namespace CYMENEX.IxriVik.Model {
	using CYMENEX.Office.Export;
	using CYMENEX.IxriVik.Model;
	#region LangInfo

	[HashtableConverterAttribute("CYMENEX.Web.ASPxRichEdit.Export.LangInfoExporter", true)]
	public struct LangInfo : IEquatable<LangInfo> {
		readonly CultureInfo latin;
		readonly CultureInfo bidi;
		readonly CultureInfo eastAsia;
		public LangInfo(CultureInfo latin, CultureInfo bidi, CultureInfo eastAsia) {
			this.latin = latin;
			this.bidi = bidi;
			this.eastAsia = eastAsia;
		}
		/// <summary>
		/// The JSONEnum indices 0, 1 and 2 fix the order of the three cultures for export.
		/// </summary>
		[JSONEnum(0)]
		public CultureInfo Latin { get { return latin; } }
		[JSONEnum(1)]
		public CultureInfo Bidi { get { return bidi; } }
		[JSONEnum(2)]
		public CultureInfo EastAsia { get { return eastAsia; } }
		/// <summary>
		/// Returns true only for a boxed LangInfo; any other type, or null, gives false.
		/// </summary>
		public override bool Equals(object obj) {
			if (obj is LangInfo) {
				LangInfo another = (LangInfo)obj;
				return Equals(another);
			}
			return false;
		}
		/// <summary>
		/// Hashes the same three values that Equals compares, so equal instances hash alike.
		/// </summary>
		public override int GetHashCode() {
			return HashCodeHelper.CalculateGeneric(Latin, Bidi, EastAsia);
		}
		public override string ToString() {
			return string.Format("{0} {1} {2}", latin, bidi, eastAsia);
		}
		#region IEquatable Members
		/// <summary>
		/// Object.Equals treats two nulls as equal, so default(LangInfo) equals new LangInfo(null,
		/// null, null).
		/// </summary>
		public bool Equals(LangInfo other) {
			return
				Object.Equals(other.latin, latin) &&
				Object.Equals(other.bidi, bidi) &&
				Object.Equals(other.eastAsia, eastAsia);
		}
		/// <summary>
		/// Both operators call the typed Equals directly, so comparing two instances does not box
		/// them.
		/// </summary>
		public static bool operator ==(LangInfo lang1, LangInfo lang2) {
			return lang1.Equals(lang2);
		}
		public static bool operator !=(LangInfo lang1, LangInfo lang2) {
			return !lang1.Equals(lang2);
		}
		#endregion
	}
	#endregion
}
