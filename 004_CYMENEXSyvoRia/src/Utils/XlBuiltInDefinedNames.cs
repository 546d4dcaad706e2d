/*
 * Recognizes spreadsheet built-in defined names, with or without the _xlnm. prefix, against two
 * fixed sets: a full list and a smaller BIFF2 list. Matching uses the invariant-culture comparer
 * from StringExtensions.
 */
using System.Collections.Generic;
using CYMENEX.Utils;
using System;

namespace CYMENEX.SyvoRia.Utils
{
	public static class XlBuiltInDefinedNames
	{
		const string prefix = "_xlnm.";
		/// <summary>
		/// Every read of this property builds a new set, so nothing is cached between calls.
		/// </summary>
		static HashSet<string> builtInDefinedNames { get { return CreateBuiltInDefinedNames(); } }
		static HashSet<string> CreateBuiltInDefinedNames()
		{
			HashSet<string> result = new HashSet<string>(StringExtensions.ComparerInvariantCulture);
			result.Add("Print_Area");
			result.Add("Print_Titles");
			result.Add("Criteria");
			result.Add("_FilterDatabase");
			result.Add("Extract");
			result.Add("Consolidate_Area");
			result.Add("Database");
			result.Add("Sheet_Title");
			result.Add("Auto_Open");
			result.Add("Auto_Close");
			result.Add("Recorder");
			result.Add("Data_Form");
			result.Add("Auto_Activate");
			result.Add("Auto_Deactivate");
			return result;
		}
		/// <summary>
		/// The BIFF2 set lacks _FilterDatabase, Sheet_Title, Auto_Activate and Auto_Deactivate, so
		/// those names are built-in only for the full check.
		/// </summary>
		static HashSet<string> biff2BuiltInDefinedNames { get { return CreateBiff2BuiltInDefinedNames(); } }
		static HashSet<string> CreateBiff2BuiltInDefinedNames()
		{
			HashSet<string> result = new HashSet<string>(StringExtensions.ComparerInvariantCulture);
			result.Add("Consolidate_Area");
			result.Add("Auto_Open");
			result.Add("Auto_Close");
			result.Add("Extract");
			result.Add("Database");
			result.Add("Criteria");
			result.Add("Print_Area");
			result.Add("Print_Titles");
			result.Add("Recorder");
			result.Add("Data_Form");
			return result;
		}
		public static bool IsBuiltIn(string name)
		{
			if (string.IsNullOrEmpty(name))
				return false;
			// Removes the six prefix characters, so "_xlnm.Print_Area" becomes "Print_Area" and
			// matches.
			if (name.StartsWith(prefix))
				name = name.Remove(0, 6);
			return builtInDefinedNames.Contains(name);
		}
		public static bool IsBiff2BuiltIn(string name)
		{
			if (string.IsNullOrEmpty(name))
				return false;
			if (name.StartsWith(prefix))
				name = name.Remove(0, 6);
			return biff2BuiltInDefinedNames.Contains(name);
		}
		/// <summary>
		/// Unlike IsBuiltIn, this strips no prefix, so "_xlnm.Print_Area" returns false here.
		/// </summary>
		public static bool IsBuiltInWithoutPrefix(string name)
		{
			if (string.IsNullOrEmpty(name))
				return false;
			return builtInDefinedNames.Contains(name);
		}
		/// <summary>
		/// Null or empty names report no prefix.
		/// </summary>
		public static bool HasPrefix(string name)
		{
			if (string.IsNullOrEmpty(name))
				return false;
			return name.StartsWith(prefix);
		}
	}
} 
