/*
 * Maps a CultureInfo to a LanguageId by its two-letter ISO language name, using a static table
 * that the static constructor fills once with twelve languages. Any language not in the table
 * falls back to a default, which is English unless the caller passes another.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using CYMENEX.Office.NumberConverters;

namespace CYMENEX.IxriVik.Model {
	public class CultureInfoToLanguageIdConverter {
		static readonly Dictionary<string, LanguageId> mapNameToLanguageId;
		static CultureInfoToLanguageIdConverter() {
			mapNameToLanguageId = new Dictionary<string, LanguageId>();
			mapNameToLanguageId.Add("en", LanguageId.English);
			mapNameToLanguageId.Add("fr", LanguageId.French);
			mapNameToLanguageId.Add("de", LanguageId.German);
			mapNameToLanguageId.Add("el", LanguageId.Greek);
			mapNameToLanguageId.Add("hi", LanguageId.Hindi);
			mapNameToLanguageId.Add("it", LanguageId.Italian);
			mapNameToLanguageId.Add("pt", LanguageId.Portuguese);
			mapNameToLanguageId.Add("ru", LanguageId.Russian);
			mapNameToLanguageId.Add("es", LanguageId.Spanish);
			mapNameToLanguageId.Add("sv", LanguageId.Swedish);
			mapNameToLanguageId.Add("tr", LanguageId.Turkish);
			mapNameToLanguageId.Add("uk", LanguageId.Ukrainian);
		}
		public static LanguageId GetLanguageId(CultureInfo info) {
			return GetLanguageId(info, LanguageId.English);
		}
		public static LanguageId GetLanguageId(CultureInfo info, LanguageId defaultLanguageId) {
			LanguageId result;
			// The lookup lowercases the name invariantly, so "EN" would still match "en". Region
			// is ignored, so "pt-BR" and "pt-PT" both give Portuguese. A null info throws here.
			if (mapNameToLanguageId.TryGetValue(info.TwoLetterISOLanguageName.ToLowerInvariant(), out result))
				return result;
			else
				return defaultLanguageId;
		}
	}
}
