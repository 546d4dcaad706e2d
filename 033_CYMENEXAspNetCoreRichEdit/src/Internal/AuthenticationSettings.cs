/*
 * Holds a user name and a group, both set to empty strings instead of null.
 */
namespace CYMENEX.AspNetCore.RichEdit.Internal
{
    public class AuthenticationSettings
    {
        public string Group { get; set; }
        public string UserName { get; set; }

        public AuthenticationSettings() {
            Group = string.Empty;
            UserName = string.Empty;
        }
    }
}
