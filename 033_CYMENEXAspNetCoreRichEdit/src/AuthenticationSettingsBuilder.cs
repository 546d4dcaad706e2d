using CYMENEX.AspNetCore.RichEdit.Internal;

namespace CYMENEX.AspNetCore.RichEdit
{
    /// <summary>
    /// Allows to specify settings of the RichEdit authentication.
    /// </summary>
    public class AuthenticationSettingsBuilder
    {
        /// <summary>
        /// A setting, specifies the RichEdit authentication details.
        /// </summary>
        protected AuthenticationSettings Settings { get; private set; }

        /// <summary>
        /// The builder keeps the settings object it is given and writes into it. Changes go
        /// straight to the shared instance the caller owns; nothing is copied.
        /// </summary>
        internal AuthenticationSettingsBuilder(AuthenticationSettings settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// Allows to set the RichEdit groupName used during collaborative editing.
        /// </summary>
        /// <param name="value">A String value specifying the groupName.</param>
        /// <returns>The same authentication settings builder instance.</returns>
        public AuthenticationSettingsBuilder Group(string value)
        {
            // The value is stored as given. Null or empty values are not rejected, and a later
            // call overwrites an earlier one.
            Settings.Group = value;
            return this;
        }

        /// <summary>
        /// Allows to set the RichEdit userName used during collaborative editing.
        /// </summary>
        /// <param name="value">A String value specifying the userName.</param>
        /// <returns>The same authentication settings builder instance.</returns>
        public AuthenticationSettingsBuilder UserName(string value)
        {
            // Like Group, the last call wins and no validation is done here.
            Settings.UserName = value;
            return this;
        }

    }
}
