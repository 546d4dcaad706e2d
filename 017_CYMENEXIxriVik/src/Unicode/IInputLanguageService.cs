/*
 * Declares queries about installed input languages: their names, flags for right-to-left, Arabic,
 * Hebrew, East Asian, Thai distribute, distribute and Russian languages, and the current language
 * culture.
 */
using System.Globalization;

namespace CYMENEX.IxriVik.Unicode
{
	public interface IInputLanguageService
    {
		string[] InstalledLanguageNames { get; }
		bool HasRtlLanguagesInstalled { get; }
		bool HasArabicLanguagesInstalled { get; }
		bool HasHebrewLanguagesInstalled { get; }
		bool HasEastAsianLanguageInstalled { get; }
		bool HasThaiDistributeLanguagesInstalled { get; }
		bool HasDistributeLanguagesInstalled { get; }
		bool HasRussianLanguageInstalled { get; }

		CultureInfo GetCurrentLanguageCulture();
	}
}
