/*
 * Declares a COM-visible contract that returns the user groups as a list of strings.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik.Services
{
    [ComVisible(true)]
    public interface IUserGroupListService
    {
        IList<string> GetUserGroups();
    }
}
