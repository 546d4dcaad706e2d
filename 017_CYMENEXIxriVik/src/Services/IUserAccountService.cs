/*
 * Declares a single-method contract that supplies the user name as a string.
 */
namespace CYMENEX.IxriVik.Services
{
    public interface IUserAccountService
    {
        string GetUserName();
    }
}
