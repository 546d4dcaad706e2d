using CYMENEX.AspNetCore.RichEdit.Internal;
using System;

namespace CYMENEX.AspNetCore.RichEdit
{
    /// <summary>
    /// Allows to specify the appearance options of the RichEdit context menu.
    /// </summary>
    public class ContextMenuBuilder
    {
        /// <summary>
        /// A settings, specifies the RichEdit context menu.
        /// </summary>
        protected ContextMenuSettings Settings { get; private set; }

        /// <summary>
        /// The builder writes straight into the given settings instance.
        /// </summary>
        internal ContextMenuBuilder(ContextMenuSettings settings)
        {
            Settings = settings;
        }

        /// <summary>
        /// Sets whether the End-user should be able to allow to invoke the context menu in RichEdit when right click it
        ///	by setting <c>Enabled</c> to true.
        /// </summary>
        /// <param name="value">A Boolean value that specifies whether the End-user allowed to invoke the context menu in RichEdit.</param>
        /// <returns>The same settings builder instance.</returns>
        public ContextMenuBuilder Enabled(bool value)
        {
            Settings.Enabled = value;
            return this;
        }
    }
}
