/*
 * Brackets a span of work with a patch and restore of the data directory through an optional
 * connection-strings service. The constructor patches and Dispose restores, so a using block
 * around the patcher undoes the patch when the block exits.
 */
using CYMENEX.Data.Utils;
using CYMENEX.Utils;
using System;
using System.ComponentModel.Design;
using CYMENEX.UI;

namespace CYMENEX.DataAccess.UI.Design
{
    class DataDirectoryPatcher : IDisposable
    {
        IConnectionStringsService service;
        public DataDirectoryPatcher(IServiceProvider serviceProvider)
        {
            Guard.ArgumentNotNull(serviceProvider, nameof(serviceProvider));
            // When the provider has no such service, the field stays null and both the patch and
            // the restore are skipped.
            service = serviceProvider.GetService<IConnectionStringsService>();
            if (service != null)
            {
                service.PatchDataDirectory();
            }
        }

        /// <summary>
        /// Because this is an explicit interface implementation, it runs only through an
        /// IDisposable reference or a using statement.
        /// </summary>
        void IDisposable.Dispose()
        {
            if (service != null)
            {
                service.RestoreDataDirectory();
            }
        }
    }
}
