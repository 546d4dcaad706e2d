/*
 * Decides whether a parsed expression is made only of the ten token types listed in the table
 * below. It tests each token's exact runtime type against a set that is built once and shared by
 * all calls.
 */
namespace CYMENEX.SyvoRia.Model {
	using System;
	using System.Collections.Generic;
	using System.Linq;

	public static class SimpleExpressionChecker {
		#region Table
		static readonly HashSet<Type> allowedThingTypesTable = CreateAllowedThingTypes();
		static HashSet<Type> CreateAllowedThingTypes() {
			HashSet<Type> table = new HashSet<Type>();
			table.Add(typeof(ParsedThingInteger));
			table.Add(typeof(ParsedThingBoolean));
			table.Add(typeof(ParsedThingNumeric));
			table.Add(typeof(ParsedThingStringValue));
			table.Add(typeof(ParsedThingRefErr));
			table.Add(typeof(ParsedThingAreaErr));
			table.Add(typeof(ParsedThingError));
			table.Add(typeof(ParsedThingAttrSpaceSemi));
			table.Add(typeof(ParsedThingAttrSpace));
			table.Add(typeof(ParsedThingAttrSemi));
			return table;
		}
		#endregion
		public static bool CheckExpression(ParsedExpression expression) {
			if (expression == null)
				return true;
			foreach (IParsedThing thing in expression) {
				// Matching on GetType is exact, so a subclass of a listed type is rejected. A null
				// expression or one with no tokens returns true.
				if (!allowedThingTypesTable.Contains(thing.GetType()))
					return false;
			}
			return true;
		}
	}
}
