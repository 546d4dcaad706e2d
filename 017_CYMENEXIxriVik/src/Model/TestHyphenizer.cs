using System.Globalization;
using System.IO;
using System.Diagnostics;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Reflection;
using CYMENEX.IxriVik.Model;
using CYMENEX.IxriVik.API.Native;
using CYMENEX.IxriVik.API.Native.Implementation;

namespace CYMENEX.IxriVik.Model {
	[GeneratedCode("Suppress FxCop check", "")]
	public class TestHyphenizer : OpenOfficeHyphenationDictionary {
		public static CultureInfo TestCulture;
		public static bool UseDefaultDictionaries; 
		public static void CreateDefaultDictionaries(DocumentModel documentModel) {
			List<string> cultures = new List<string>() {
				"en-US", "en-GB", "en-CA",  "ru-RU", "ru-MD", "uk-UK","fr-FR","fr-CA",
			};
			foreach (string name in cultures) {
				try {
					CultureInfo cultureInfo = new CultureInfo(name);
					documentModel.HyphenationDictionaries.Add(CreateHyphenizer(cultureInfo));
					documentModel.HyphenationDictionaries.Add(CreateExceptionsHyphenizer(cultureInfo));
				}
				catch (CultureNotFoundException) {
				}
			}
		}
		public static IHyphenationDictionary CreateHyphenizer(CultureInfo cultureInfo) {
			Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("CYMENEX.IxriVik.Tests.hyphen.dic");
			Debug.Assert(stream != null);
			return new OpenOfficeHyphenationDictionary(stream, cultureInfo);
		}
		public static IHyphenationDictionary CreateHyphenizer(CultureInfo cultureInfo, Stream patterns) {
			Debug.Assert(patterns != null);
			return new OpenOfficeHyphenationDictionary(patterns, cultureInfo);
		}
		public static IHyphenationDictionary CreateExceptionsHyphenizer(CultureInfo cultureInfo) {
			Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("CYMENEX.IxriVik.Tests.hyphen_exc.dic");
			Debug.Assert(stream != null);
			return new CustomHyphenationDictionary(stream, cultureInfo);
		}
		public static IHyphenationDictionary CreateExceptionsHyphenizer(CultureInfo cultureInfo, Stream exceptions) {
			Debug.Assert(exceptions != null);
			return new CustomHyphenationDictionary(exceptions, cultureInfo);
		}
		TestHyphenizer(Stream stream)
			: base(stream) {
		}
	}
}
