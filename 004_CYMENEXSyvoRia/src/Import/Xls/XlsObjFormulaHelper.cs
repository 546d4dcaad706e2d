using System;
using System.Collections.Generic;
using System.Linq;
using CYMENEX.SyvoRia.Model;
namespace CYMENEX.SyvoRia.Import.Xls {
	internal static class XlsObjFormulaHelper {
		/// <summary>
		/// Filled on first read of ParsedThingTypes, then reused.
		/// </summary>
		static HashSet<Type> parsedThingTypes;
		static HashSet<Type> ParsedThingTypes {
			get {
				return parsedThingTypes ?? (parsedThingTypes = CreateParsedThingTypes());
			}
		}
		/// <summary>
		/// Table, name, error, reference and area tokens, with their error and 3D forms.
		/// </summary>
		static HashSet<Type> CreateParsedThingTypes() {
			HashSet<Type> result = new HashSet<Type>();
			result.Add(typeof(ParsedThingTable));
			result.Add(typeof(ParsedThingDataTable));
			result.Add(typeof(ParsedThingName));
			result.Add(typeof(ParsedThingNameX));
			result.Add(typeof(ParsedThingError));
			result.Add(typeof(ParsedThingRef));
			result.Add(typeof(ParsedThingRefErr));
			result.Add(typeof(ParsedThingRef3d));
			result.Add(typeof(ParsedThingErr3d));
			result.Add(typeof(ParsedThingArea));
			result.Add(typeof(ParsedThingAreaErr));
			result.Add(typeof(ParsedThingArea3d));
			result.Add(typeof(ParsedThingAreaErr3d));
			return result;
		}
		/// <summary>
		/// Returns a new expression holding only the first input token whose type is listed, or no
		/// token if none is.
		/// </summary>
		public static ParsedExpression PrepareObjectParsedFormula(ParsedExpression expression) {
			ParsedExpression result = new ParsedExpression();
			// A null input yields an empty expression, not null.
			if (expression == null)
				return result;
			foreach(IParsedThing parsedThing in expression)
				if (ParsedThingTypes.Contains(parsedThing.GetType())) {
					result.Add(parsedThing);
					// Later matching tokens are dropped.
					break;
				}
			return result;
		}
	}
}
