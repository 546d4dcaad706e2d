/*
 * Maps culture names to number formats, filled on construction; entries are added only for names
 * present in a supplied set.
 */
using System.Collections.Generic;

namespace CYMENEX.SyvoRia.Forms {
    public partial class NumberFormatByCultureFactory : Dictionary<string, NumberFormatsByCulture> {

		public NumberFormatByCultureFactory() {
			Initialize();
		}

		void AddIfCultureExists(HashSet<string> existingCultures, string cultureName, NumberFormatsByCulture formats) { 
			// Dictionary.Add throws when the name is already a key, so each culture name may be
			// added once.
			if(existingCultures.Contains(cultureName))
				Add(cultureName, formats);
		}
	}
}
