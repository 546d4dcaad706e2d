using CYMENEX.Dialogs.Core.Items;
using System;

namespace CYMENEX.Dialogs.Core.Collections
{
    internal sealed class ShellItemsController : ShellItemsControllerBase
    {
        private sealed class ShellItemsEnumerator : ShellItemsEnumeratorBase
        {
            public ShellItemsEnumerator(ShellItem owner, IServiceProvider serviceProvider) : base(owner, serviceProvider)
            {
            }

            protected override EnumeratedObjects EnumeratedObjects
            {
                get
                {
                    // The file list includes hidden entries.
                    return EnumeratedObjects.Items | EnumeratedObjects.Hidden;
                }
            }
        }

        public ShellItemsController(ShellItem owner, IServiceProvider serviceProvider)
            : base(owner, serviceProvider)
        {
        }

        protected override ShellItemsEnumeratorBase CreateEnumeratorCore()
        {
            return new ShellItemsEnumerator(this.Owner, this.ServiceProvider);
        }
    }
}
