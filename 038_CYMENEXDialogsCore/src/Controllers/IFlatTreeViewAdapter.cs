/*
 * Contract for a view adapter that shows a bindable item list as a flat tree and talks back to its
 * controller through events. The controller supplies data with SetDataSource and
 * RefreshDataSource, and answers the Query events for images, child items, item data and menu
 * decisions.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices.ComTypes;
using CYMENEX.Dialogs.Core.Base.Structures;
using CYMENEX.Dialogs.Core.ContextMenu;
using CYMENEX.Dialogs.Core.DragDrop;
using CYMENEX.Dialogs.Core.Items;
using CYMENEX.Dialogs.Core.Platform;
using CYMENEX.Dialogs.Core.Services;
using CYMENEX.Dialogs.Core.View;

namespace CYMENEX.Dialogs.Core.Controllers
{
    public interface IFlatTreeViewAdapter : IBaseViewAdapter, IDisposable
    {
        /// <summary>
        /// Paired with the ScaleFactorChanged event declared below.
        /// </summary>
        SizeF ScaleFactor { get; }

        IWindowPresenterProvider WindowPresenterProvider { get; }

        void BeginUpdate();

        void EndUpdate();

        /// <summary>
        /// Takes an IBindingList, a list type that can report its own changes.
        /// </summary>
        void SetDataSource(IBindingList items);

        void RefreshDataSource();

        void UpdateIconSize(SIZE imageSize);

        /// <summary>
        /// Takes a COM data object and returns another in its place.
        /// </summary>
        IDataObject ConvertTo(IDataObject dataObject);

        IDragDropHandler CreateDragDropHandler();

        IContextMenuPlatformProvider CreateContextMenuProvider(IServiceProvider serviceProvider);

        event EventHandler<SingleItemChangedEventArgs> TryUpdateCurrentPath;

        event EventHandler<TryUpdateCurrentPathEventArgs> SelectedPathChanged;

        event EventHandler<QueryItemImageEntryEventArgs> QueryItemImageEntry;

        event EventHandler<QueryNodeItemsEventArgs> QueryNodeItems;

        event EventHandler<DoDragDropEventArgs> DoDragDrop;

        event EventHandler<QueryShowMenuEventArgs> QueryShowMenu;

        event EventHandler<QueryItemDataEventArgs> QueryItemData;

        event EventHandler ScaleFactorChanged;
    }
}
