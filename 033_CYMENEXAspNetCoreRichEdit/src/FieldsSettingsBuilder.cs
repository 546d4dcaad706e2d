using CYMENEX.AspNetCore.RichEdit.Internal;
using System;

namespace CYMENEX.AspNetCore.RichEdit
{
    /// <summary>
    /// Allows to specify the appearance options of the RichEdit API fields.
    /// </summary>
    public class FieldsSettingsBuilder
    {
        /// <summary>
        /// A settings, specifies the RichEdit fields.
        /// </summary>
        protected FieldsSettings Settings { get; private set; }

        /// <summary>
        /// The builder writes straight into the given settings instance.
        /// </summary>
        internal FieldsSettingsBuilder(FieldsSettings settings)
        {
            this.Settings = settings;
        }

        /// <summary>
        /// Allows to sets whether the fields should be updated before printing.
        /// </summary>
        /// <param name="value">A Boolean value that specifies whether the fields should be updated before printing.</param>
        /// <returns>The same settings builder instance.</returns>
        public FieldsSettingsBuilder UpdateFieldsBeforePrint(bool value)
        {
            Settings.UpdateFieldsBeforePrint = value;
            return this;
        }

        /// <summary>
        /// Allows to sets whether the fields should be updated also during paste operation.
        /// </summary>
        /// <param name="value">A Boolean value that specifies whether the fields should be updated also during paste operation.</param>
        /// <returns>The same settings builder instance.</returns>
        public FieldsSettingsBuilder UpdateFieldsOnPaste(bool value)
        {
            Settings.UpdateFieldsOnPaste = value;
            return this;
        }

        /// <summary>
        /// The default time formatting for a time/date field.
        /// </summary>
        /// <param name="value">A string that specifies the default time format. The supported time formats can be found in the MS <see href="https://docs.microsoft.com/en-us/dotnet/standard/base-types/custom-date-and-time-format-strings">documentation</see>.</param>
        /// <returns>The same settings builder instance.</returns>
        public FieldsSettingsBuilder DefaultTimeFormat(string value)
        {
            // The string is stored as given and is not checked against the format syntax here. A
            // bad pattern only shows up where the format is used.
            Settings.DefaultTimeFormat = value;
            return this;
        }

        /// <summary>
        /// The default date formatting for a time/date field.
        /// </summary>
        /// <param name="value">A string that specifies the default date format. The supported date formats can be found in the MS <see href="https://docs.microsoft.com/en-us/dotnet/standard/base-types/custom-date-and-time-format-strings">documentation</see>.</param>
        /// <returns>The same settings builder instance.</returns>
        public FieldsSettingsBuilder DefaultDateFormat(string value)
        {
            // Like DefaultTimeFormat, the value is stored without validation.
            Settings.DefaultDateFormat = value;
            return this;
        }

        /// <summary>
        /// Sets whether the hyperlink result is kept for the HYPERLINK field even if the specified URL address is incorrect.
        /// </summary>
        /// <param name="value">A Boolean value that specifies whether the hyperlink result is kept for the HYPERLINK field even if the specified URL address is incorrect.</param>
        /// <returns>The same settings builder instance.</returns>
        public FieldsSettingsBuilder KeepHyperlinkResultForInvalidReference(bool value)
        {
            Settings.KeepHyperlinkResultForInvalidReference = value;
            return this;
        }
    }

}
