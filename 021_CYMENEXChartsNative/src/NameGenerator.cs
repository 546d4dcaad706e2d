/*
 * Builds a name not yet in a list by appending an increasing number to a base name, with exact
 * case-sensitive matching.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CYMENEX.Charts.Native {
    public static class NameGenerator {
        static bool TestName(IList<string> nameList, string name) {
            for (int i = 0; i < nameList.Count; i++)
                if (nameList[i] == name)
                   return false;
            return true;
        }
        /// <summary>
        /// When useFirstItemIndex is false, the bare base name is tried first and numbering then
        /// starts at 2. With Series taken, the result is Series2.
        /// </summary>
        public static string UniqueName(string baseName, IList<string> nameList, bool useFirstItemIndex = true) {
            int j = 1;
            string result = baseName + (useFirstItemIndex? Convert.ToString(j) : "");
            while (!TestName(nameList, result))
                result = baseName + Convert.ToString(++j);
            return result;
        }
    }
}
