using CYMENEX.AspNetCore.RichEdit.Internal;
using System.Drawing;

namespace CYMENEX.AspNetCore.RichEdit
{
    /// <summary>
    /// Allows to specify the appearance options of the RichEdit bookmarks.
    /// </summary>
    public class BookmarksSettingsBuilder
    {
        /// <summary>
        /// A settings, specifies the RichEdit bookmark.
        /// </summary>
        protected BookmarksSettings Settings { get; private set; }

        /// <summary>
        /// The builder writes straight into the given settings instance.
        /// </summary>
        internal BookmarksSettingsBuilder(BookmarksSettings settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// Sets whether all bookmarks are displayed.
        /// </summary>
        /// <param name="value">A <see cref="CYMENEX.AspNetCore.RichEdit.Visibility"/> enumeration value specifies whether all bookmarks are displayed.</param>
        /// <returns>The same settings builder instance.</returns>
        public BookmarksSettingsBuilder Visibility(Visibility value)
        {
            Settings.Visibility = value;
            return this;
        }

        /// <summary>
        /// Sets a bookmark's color.
        /// </summary>
        /// <param name="color">A <see cref="System.Drawing.Color"/> value that specifies the bookmark's color.</param>
        /// <returns>The same settings builder instance.</returns>
        public BookmarksSettingsBuilder Color(Color color)
        {
            // The last call wins. Nothing checks the color against the visibility setting.
            Settings.Color = color;
            return this;
        }
    }
}
