using CYMENEX.AspNetCore.RichEdit.Internal;
using System;
using System.Drawing;

namespace CYMENEX.AspNetCore.RichEdit
{
    /// <summary>
    /// Allows to specify the appearance options of the RichEdit range permissions.
    /// </summary>
    public class RangePermissionsSettingsBuilder
    {
        /// <summary>
        /// A settings, specifies the RichEdit range permissions.
        /// </summary>
        protected RangePermissionsSettings Settings { get; private set; }

        /// <summary>
        /// The builder writes straight into the given settings instance.
        /// </summary>
        internal RangePermissionsSettingsBuilder(RangePermissionsSettings settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// Enables end-user visual highlighting of document regions that are editable within the current editing group.
        /// </summary>
        /// <param name="value">A Boolean value that specifies whether end-user visual highlighting of document regions that are editable, should be enabled</param>
        /// <returns>The same settings builder instance.</returns>
        public RangePermissionsSettingsBuilder HighlightRanges(bool value)
        {
            Settings.HighlightRanges = value;
            return this;
        }

        /// <summary>
        /// Toggles a border around document regions that are editable within the current editing group.
        /// </summary>
        /// <param name="value">A Boolean value that specifies whether a border around document regions that are editable, should be enabled</param>
        /// <returns>The same settings builder instance.</returns>
        public RangePermissionsSettingsBuilder ShowBrackets(bool value)
        {
            Settings.ShowBrackets = value;
            return this;
        }

        /// <summary>
        /// Specifies the border color around customized ranges.
        /// </summary>
        /// <param name="color">A System.Drawing.Color value that specifies the border color around customized ranges.</param>
        /// <returns>The same settings builder instance.</returns>
        public RangePermissionsSettingsBuilder BracketsColor(Color color)
        {
            // This color applies only when brackets are shown. Setting it alone does not turn
            // ShowBrackets on.
            Settings.BracketsColor = color;
            return this;
        }

        /// <summary>
        /// Specifies the background color of customized ranges.
        /// </summary>
        /// <param name="color">A System.Drawing.Color value that specifies the background color of customized ranges.</param>
        /// <returns>The same settings builder instance.</returns>
        public RangePermissionsSettingsBuilder HighlightColor(Color color)
        {
            // This color applies only when HighlightRanges is on. Setting it alone does not enable
            // highlighting.
            Settings.HighlightColor = color;
            return this;
        }
    }

}
