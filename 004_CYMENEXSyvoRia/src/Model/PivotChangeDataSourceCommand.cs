/*
 * Switches a pivot table to a different data source. Validate stops the change when a slicer or
 * timeline check objects and the error handler does not let it continue; otherwise it checks the
 * new source, unless a cache for that source already exists. ExecuteCore reuses that cache or
 * creates one, rebinds the table, notifies slicers and timelines, and then runs the cache-changed
 * notification command. Only when that command succeeds is the old cache removed if nothing
 * references it, which also clears the undo history.
 */
using System;
namespace CYMENEX.SyvoRia.Model
{
    public class PivotChangeDataSourceCommand : ErrorHandledWorksheetCommand
    {
        private readonly PivotTable pivotTable;
        private readonly IPivotCacheSource newSource;
        private PivotCache newCache;
        public PivotChangeDataSourceCommand(PivotTable pivotTable, IPivotCacheSource newSource, IErrorHandler errorHandler) 
            :base(pivotTable.DocumentModel, errorHandler)
        {
            this.pivotTable = pivotTable;
            this.newSource = newSource;
            // Looked up once here: non-null means the source already has a cache, so Validate
            // skips the source checks and ExecuteCore skips cache creation.
            this.newCache = this.DocumentModel.PivotCaches.TryGetPivotCache(newSource);
        }
        protected internal override bool Validate()
        {
            if (!SlicerNotifications.CanChangePivotCache(pivotTable) || !TimelineNotifications.CanChangePivotCache(pivotTable))
                if (!HandleError(new ModelErrorInfo(ModelErrorType.PivotTableDataSourceCannotBeChanged)))
                    return false;
            if (newCache != null)
                return true;
            return PivotCacheCreateCommand.Validate(newSource, this.DocumentModel.DataContext, ErrorHandler);
        }
        protected internal override void ExecuteCore()
        {
            PivotCache oldCache = pivotTable.Cache;
            // Rebinding to the cache already in use would change nothing, so execution stops here.
            if (oldCache.Equals(newCache))
                return;
            bool existingCacheUsed = newCache != null;
            if (!existingCacheUsed)
            {
                PivotCacheCreateCommand command = new PivotCacheCreateCommand(DocumentModel, ErrorHandler, newSource);
                // If creation fails, the table keeps its old cache and nothing is notified.
                if (!command.Execute())
                    return;
                newCache = command.Result as PivotCache;
            }
            pivotTable.SetCache(newCache);
            SlicerNotifications.OnPivotCacheChanged(oldCache, newCache);
            TimelineNotifications.OnPivotCacheChanged(oldCache, newCache);

            PivotTableCacheChangedNotificationCommand command2 = new PivotTableCacheChangedNotificationCommand(ErrorHandler, pivotTable, oldCache, existingCacheUsed);
            if (command2.Execute())
                if (DocumentModel.PivotCaches.RemoveCacheIfIsNotReferenced(oldCache))
                    DocumentModel.ApplyChanges(DocumentModelChangeActions.ClearHistory);
        }
    }
}
