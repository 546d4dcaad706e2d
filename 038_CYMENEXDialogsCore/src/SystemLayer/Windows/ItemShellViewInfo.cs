/*
 * Adapts a native shell view into the dialog's column view. On construction it reads Mode,
 * LogicalViewMode, IconSize and the Sort data from a per-item property bag. It turns these into a
 * ViewMode and an icon size, and loads the sort columns into its own column provider. SaveState
 * writes the current values back into the same bag. Destroy disposes the bag and releases the
 * shell view, and QueryContextMenu asks that view for its background menu.
 */
using CYMENEX.Dialogs.Core.Base.ComInterfaces;
using CYMENEX.Dialogs.Core.Base.Constants;
using CYMENEX.Dialogs.Core.Base.Enums;
using CYMENEX.Dialogs.Core.Base.Helpers;
using CYMENEX.Dialogs.Core.View;
using System;
using System.Collections.Generic;
using System.Linq;

namespace CYMENEX.Dialogs.Core.SystemLayer.Windows
{
    internal sealed class ItemShellViewInfo : IColumnView
    {
        private readonly IShellView nativeShellView;
        /// <summary>
        /// Null when no native bag could be created. Public methods check for null first, and
        /// UpdateProperties, which reads without a check, runs only when the bag exists.
        /// </summary>
        private readonly ListViewModelPropertyBag propertyBag;

        /// <summary>
        /// Starts with the default columns; its sort list is replaced only if stored sort data
        /// decodes to at least one entry.
        /// </summary>
        public IColumnInfoProvider ColumnInfoProvider { get; } = Layer.CreateDefaultListColumnInfoProvider();

        public ItemShellViewInfo(WindowsNativeObjectWrapper nativeItem, IShellView nativeShellView)
        {
            this.nativeShellView = nativeShellView;
            this.propertyBag = ListViewModelPropertyBagCreator.Create(nativeItem, nativeShellView);
            // Without a bag, ViewMode and IconSize stay null, and SaveState later returns at once.
            if (this.propertyBag != null)
            {
                this.UpdateProperties();
            }
        }

        private void UpdateProperties()
        {
            int mode = this.propertyBag.ReadInt("Mode");
            int logicalViewMode = this.propertyBag.ReadInt("LogicalViewMode");
            int iconSize = this.propertyBag.ReadInt("IconSize");
            this.UpdateColumnsSort();
            // Logical mode 3 picks the icon mode from the icon size; otherwise both numbers are
            // packed as logicalViewMode * 100 + mode, so logical 1 with mode 4 gives 104.
            ViewMode viewMode = (ViewMode)(logicalViewMode == 3 ? (int)ViewHelper.GetIcon_IconModeBySize(iconSize) : ((int)logicalViewMode * 100) + mode);
            
            int correctedIconSize = iconSize;
            // An unsupported combination is looked up in the map; if no entry fits, the method
            // returns without setting either property, though the sort read above has already been
            // applied.
            if (this.IsViewModeNotReaded(mode, logicalViewMode, iconSize))
            {
                ViewModeInfo info = this.TryGetViewMode(logicalViewMode, mode, iconSize);
                if (info == null) return;
                viewMode = info.DialogMode;
                correctedIconSize = info.IconSize;
            }

            this.ViewMode = viewMode;
            this.IconSize = correctedIconSize;
        }

        private void UpdateColumnsSort()
        {
            if (NativeShellViewHelper.ConvertByteArrayToSortInfo(this.propertyBag.ReadByteArray("Sort"), this.ColumnInfoProvider, out IReadOnlyList<SortInfo> sortInfos))
            {
                // An empty decoded list leaves the provider's default sort in place instead of
                // clearing it.
                if (sortInfos.Count > 0)
                {
                    this.ColumnInfoProvider.SortInfoList.Clear();
                    foreach (SortInfo sortInfo in sortInfos)
                    {
                        this.ColumnInfoProvider.SortInfoList.Add(sortInfo);
                    }
                }
            }
        }

        private bool IsViewModeNotReaded(int mode, int logicalViewMode, int iconSize)
        {
            return !ViewHelper.IsSupportedViewMode(mode, logicalViewMode, iconSize);
        }

        /// <summary>
        /// Used only for combinations that fail the support check; a zero field is treated as
        /// missing, and the remaining nonzero fields pick the first matching map entry, or null.
        /// </summary>
        private ViewModeInfo TryGetViewMode(int logicalViewMode, int mode, int iconSize)
        {
            if (logicalViewMode == 0)
            {
                if (mode == 0)
                {
                    return null;
                }
                if (mode == 3)
                {
                    // Mode 3 matches on both mode and icon size, whereas other modes without a
                    // logical mode match on mode alone.
                    return ViewHelper.map.FirstOrDefault(x => x.Mode == mode && x.IconSize == iconSize);
                }
                return ViewHelper.map.FirstOrDefault(x => x.Mode == mode);
            }
            else
            {
                // With a logical mode set, either mode or icon size may be zero; the other one,
                // together with the logical mode, selects the entry, and any other combination
                // falls through to null.
                if (mode == 0 && logicalViewMode != 0 && iconSize != 0)
                {
                    return ViewHelper.map.FirstOrDefault(x => x.LogicalViewMode == logicalViewMode && x.IconSize == iconSize);
                }
                if (iconSize == 0 && logicalViewMode != 0 && mode != 0)
                {
                    return ViewHelper.map.FirstOrDefault(x => x.LogicalViewMode == logicalViewMode && x.Mode == mode);
                }
            }
            return null;
        }

        public void Destroy()
        {
            if (this.propertyBag != null)
            {
                this.propertyBag.Dispose();
            }
            // The shell view is released even when no bag was created.
            MarshalHelper.ReleaseComObject(this.nativeShellView);
        }

        public CYMENEX.Dialogs.Core.ContextMenu.IContextMenu QueryContextMenu()
        {
            // Any nonzero result is taken as failure and yields null.
            if (this.nativeShellView.GetItemObject(SVGIO.BACKGROUND, ref Interfaces.IContextMenuGuid, out IntPtr ptr) != 0)
            {
                return null;
            }
            CYMENEX.Dialogs.Core.Base.ComInterfaces.IContextMenu iContextMenu = MarshalHelper.GetTypedObjectForIUnknown<CYMENEX.Dialogs.Core.Base.ComInterfaces.IContextMenu>(ptr);
            // The raw pointer's reference is released once the typed object has been obtained from
            // it.
            MarshalHelper.Release(ptr);
            return ContextMenuCreator.Create(iContextMenu);
        }

        public ViewMode? ViewMode { get; set; }
        public int? IconSize { get; set; }

        public void SaveState()
        {
            if (this.propertyBag == null)
            {
                return;
            }
            // View settings are written only when both ViewMode and IconSize are set, while sort
            // data is saved either way. This reverses the packing in UpdateProperties: 104 is
            // stored as LogicalViewMode 1 (104 / 100) and Mode 4 (104 % 10).
            if (this.ViewMode.HasValue)
            {
                if (this.IconSize.HasValue)
                {
                    this.propertyBag.SaveInt("IconSize", this.IconSize.Value);
                    this.propertyBag.SaveInt("LogicalViewMode", (int)this.ViewMode.Value / 100);
                    this.propertyBag.SaveInt("Mode", (int)this.ViewMode.Value % 10);
                }
            }
            if (NativeShellViewHelper.ConvertSortInfoToByteArray(this.ColumnInfoProvider, out byte[] data))
            {
                this.propertyBag.SaveByteArray("Sort", data);
            }
        }
    }
}
