/*
 * Carries the data for an export-start event: a host container and an optional list of integer
 * links, both settable after construction.
 */
using System;
using System.Collections.Generic;

namespace Allabex.Smeta.Views.UI
{
    public class ExportStartEventArgs : EventArgs
    {
        public ExportStartEventArgs() { }

        public ExportStartEventArgs(Core.Views.Abstract.HostContainer.IHostContainer container)
        {
            Container = container;
        }

        public ExportStartEventArgs(Core.Views.Abstract.HostContainer.IHostContainer container, List<int> links)
        {
            Container = container;
            Links = links;
        }

        public Core.Views.Abstract.HostContainer.IHostContainer Container { get; set; }

        /// <summary>
        /// Stays null unless the two-argument constructor or the setter assigns it.
        /// </summary>
        public List<int> Links { get; set; }
    }
}
