/*
 * Declares a COM-visible contract that returns the users as a list of strings.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace CYMENEX.IxriVik.Services
{
    [ComVisible(true)]
    public interface IUserListService
    {
        IList<string> GetUsers();
    }
}
