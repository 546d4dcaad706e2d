/*
 * Holds the numbering settings of one HTML list level, each with a flag recording whether it was
 * set. MergeWith combines two sets with this instance taking priority per setting.
 * ApplayPropertiesToListLevel then writes the flagged settings onto a model ListLevel. Setters
 * raise their flags, and CopyFrom copies values and flags together.
 */
using CYMENEX.Office.NumberConverters;
using CYMENEX.IxriVik.Model;
using CYMENEX.Office.Utils;

namespace CYMENEX.IxriVik.Import.Html {
	#region HtmlListLevelProperties
	public class HtmlListLevelProperties {
		#region Fields
		int start;
		bool levelPositionIsOutside;
		NumberingFormat format;
		string bulletFontName;
		#region Internal use only properties
		/// <summary>
		/// These internal flags can be changed directly, which decides whether a value is used
		/// without changing the value itself.
		/// </summary>
		internal bool useStart;
		internal bool useFormat;
		internal bool useLevelPositionIsOutside;
		internal bool useBulletFontName;
		#endregion
		#endregion
		/// <summary>
		/// The defaults are start 1, decimal format, an inside position and an empty font name,
		/// with every flag false.
		/// </summary>
		public HtmlListLevelProperties() {
			start = 1;
			levelPositionIsOutside = false;
			format = NumberingFormat.Decimal;
			bulletFontName = string.Empty;
		}
		#region Properties
		/// <summary>
		/// This flag can be cleared directly, unlike UseStart, which only the Start setter can
		/// raise.
		/// </summary>
		public bool UseBulletFontName { get { return useBulletFontName; } set { useBulletFontName = value; } }
		public bool UseStart { get { return useStart; } }
		public int Start {
			get { return start; }
			set {
				// Negative values are rejected and zero is accepted.
				if (value < 0) Exceptions.ThrowArgumentException("Start", value);
				start = value;
				useStart = true;
			}
		}
		public bool UseFormat { get { return useFormat; } set { useFormat = value; } }
		public NumberingFormat Format {
			get { return format; }
			set {
				format = value;
				useFormat = true;
			}
		}
		public bool LevelPositionIsOutside {
			get { return levelPositionIsOutside; }
			set {
				levelPositionIsOutside = value;
				useLevelPositionIsOutside = true;
			}
		}
		public string BulletFontName {
			get { return bulletFontName; }
			set {
				bulletFontName = value;
				useBulletFontName = true;
			}
		}
		#endregion
		internal protected void CopyFrom(HtmlListLevelProperties value) {
			start = value.Start;
			levelPositionIsOutside = value.LevelPositionIsOutside;
			format = value.Format;
			bulletFontName = value.bulletFontName;
			useFormat = value.useFormat;
			useLevelPositionIsOutside = value.useLevelPositionIsOutside;
			useStart = value.useStart;
			useBulletFontName = value.useBulletFontName;
		}
		/// <summary>
		/// Settings set in neither instance keep the constructor defaults in the result, with their
		/// flags false.
		/// </summary>
		internal protected HtmlListLevelProperties MergeWith(HtmlListLevelProperties properties) {
			HtmlListLevelProperties result = new HtmlListLevelProperties();
			if (useFormat)
				result.Format = Format;
			else if (properties.useFormat)
				result.Format = properties.Format;
			if (useLevelPositionIsOutside)
				result.LevelPositionIsOutside = LevelPositionIsOutside;
			else if (properties.useLevelPositionIsOutside)
				result.LevelPositionIsOutside = properties.LevelPositionIsOutside;
			if (useStart)
				result.Start = Start;
			else if (properties.useStart)
				result.Start = properties.Start;
			if (useBulletFontName)
				result.BulletFontName = BulletFontName;
			else if (properties.useBulletFontName)
				result.BulletFontName = properties.BulletFontName;
			return result;
		}
		/// <summary>
		/// Writes only the bullet font, format and start, each only when flagged. It returns the
		/// same level it was given, changed in place.
		/// </summary>
		internal protected ListLevel ApplayPropertiesToListLevel(ListLevel level) {
			if (useBulletFontName) {
				HtmlImporter.SetFontName(level.CharacterProperties, BulletFontName);
			}
			if (useFormat)
				level.ListLevelProperties.Format = Format;
			if (useStart)
				level.ListLevelProperties.Start = Start;
			return level;
		}
		/// <summary>
		/// Only the format and position flags are checked. A level that sets only Start or
		/// BulletFontName still counts as default.
		/// </summary>
		internal protected bool IsDefaultProperties() {
			if (!useFormat && !useLevelPositionIsOutside)
				return true;
			return false;
		}
	}
	#endregion
}
