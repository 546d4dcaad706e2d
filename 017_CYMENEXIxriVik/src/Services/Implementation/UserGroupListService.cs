/*
 * Provides a list of six localized user-group names, built on the first request and cached for
 * each instance.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using CYMENEX.IxriVik;
using CYMENEX.IxriVik.Localization;

namespace CYMENEX.IxriVik.Services.Implementation {
	[ComVisible(true)]
	public class UserGroupListService : IUserGroupListService {
		public UserGroupListService() {
		}
		/// <summary>
		/// Null until GetUserGroups is first called. After that the same list instance is returned,
		/// so the names are localized only once and any edits a caller makes through the IList are
		/// seen by later callers.
		/// </summary>
		List<string> userGroups;
		static List<string> CreateUserGroups() {
			List<string> result = new List<string>();
			result.Add(IxriVikLocalizer.GetString(IxriVikStringId.UserGroup_Everyone));
			result.Add(IxriVikLocalizer.GetString(IxriVikStringId.UserGroup_Administrators));
			result.Add(IxriVikLocalizer.GetString(IxriVikStringId.UserGroup_Contributors));
			result.Add(IxriVikLocalizer.GetString(IxriVikStringId.UserGroup_Owners));
			result.Add(IxriVikLocalizer.GetString(IxriVikStringId.UserGroup_Editors));
			result.Add(IxriVikLocalizer.GetString(IxriVikStringId.UserGroup_CurrentUser));
			return result;
		}
		public IList<string> GetUserGroups() {
			if (userGroups == null) {
				userGroups = CreateUserGroups();
			}
			return userGroups;
		}
	}
}
