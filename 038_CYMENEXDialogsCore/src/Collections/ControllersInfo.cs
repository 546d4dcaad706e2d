using CYMENEX.Dialogs.Core.Items;
using System;
using System.Collections.Generic;

namespace CYMENEX.Dialogs.Core.Collections
{
    /// <summary>
    /// Creates the items and folders controllers for one shell item and owns both.
    /// </summary>
    public sealed class ControllersInfo : IDisposable
    {
        private readonly List<IDisposable> disposableObjects;

        public ControllersInfo(ShellItem shellObject, IServiceProvider serviceProvider)
        {
            this.disposableObjects = new List<IDisposable>();
            var itemsController = new ShellItemsController(shellObject, serviceProvider);
            var foldersController = new ShellFoldersController(shellObject, serviceProvider);
            // Disposal follows the order of this list, so the folders controller is disposed
            // before the items controller.
            this.disposableObjects.Add(foldersController);
            this.disposableObjects.Add(itemsController);
            this.ItemsController = itemsController;
            this.FoldersController = foldersController;
        }

        public IShellItemsCollectionControllerWithExtraItems<ShellItem> ItemsController
        {
            get;
            private set;
        }

        public IShellItemsCollectionControllerWithExtraItems<ShellItem> FoldersController
        {
            get;
            private set;
        }

        private Boolean disposedValue = false; // Для определения избыточных вызовов

        private void Dispose(Boolean disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    this.disposableObjects.ForEach(x =>
                    {
                        x.Dispose();
                    });
                }

                this.disposedValue = true;
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }
    }
}
