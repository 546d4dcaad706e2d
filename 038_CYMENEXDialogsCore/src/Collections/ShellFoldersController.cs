using CYMENEX.Dialogs.Core.Items;
using System;

namespace CYMENEX.Dialogs.Core.Collections
{
    internal sealed class ShellFoldersController : ShellItemsControllerBase
    {
        public ShellFoldersController(ShellItem owner, IServiceProvider serviceProvider)
            : base(owner, serviceProvider)
        {
        }

        private sealed class ShellFoldersEnumerator : ShellItemsEnumeratorBase
        {
            public ShellFoldersEnumerator(ShellItem owner, IServiceProvider serviceProvider) : base(owner, serviceProvider)
            {
            }

            protected override EnumeratedObjects EnumeratedObjects
            {
                get
                {
                    // Only folders are listed, hidden ones included.
                    return EnumeratedObjects.Folders | EnumeratedObjects.Hidden;
                }
            }
        }

        protected override ShellItemsEnumeratorBase CreateEnumeratorCore()
        {
            return new ShellFoldersEnumerator(this.Owner, this.ServiceProvider);
        }
    }
}
