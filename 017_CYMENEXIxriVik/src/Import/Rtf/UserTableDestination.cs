/*
 * Reads a table of user names, in which each nested group is a name that is added to the
 * document's user name list.
 */
#region Using Directives

using System;

#endregion

namespace CYMENEX.IxriVik.Import.Rtf {
	#region UserTableDestination
	public class UserTableDestination : StringValueDestination {
		public UserTableDestination(RtfImporter rtfImporter)
			: base(rtfImporter) {
		}
		/// <summary>
		/// Only nested groups of this same type contribute; their value is trimmed before it is
		/// added, and other nested destinations are passed to the base class alone.
		/// </summary>
		public override void NestedGroupFinished(DestinationBase nestedDestination) {
			base.NestedGroupFinished(nestedDestination);
			UserTableDestination userTableDestination = nestedDestination as UserTableDestination;
			if (userTableDestination != null) {
				string name = userTableDestination.Value.Trim();
				Importer.DocumentProperties.UserNames.Add(name);
			}
		}
		protected internal override StringValueDestination CreateEmptyClone() {
			return new UserTableDestination(Importer);
		}
	}
	#endregion
}
