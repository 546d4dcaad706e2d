/*
 * Undoable chart designer commands: they change the view type of series, swap two items in a
 * collection, and add or delete subtotals, calculated fields, layout definitions and series
 * points. Each command derives from ChartCommandBase and gets its CommandManager through the
 * constructor. ExecuteInternal returns a HistoryItem, and UndoInternal and RedoInternal later read
 * the parameter, old values or target object stored in that item. The view-change commands record
 * each affected series' old view and an array of the chart's annotations before changing anything,
 * so a failed change or an undo can put both back. CommandManager owns one shared
 * SetObjectPropertyCommand and limits which history values may be disposed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CYMENEX.Utils.Native;
using CYMENEX.XtraCharts.Native;
using CYMENEX.XtraEditors;
using SeriesViewFactory = CYMENEX.XtraCharts.Native.SeriesViewFactory;

namespace CYMENEX.XtraCharts.Designer.Native {
    /// <summary>
    /// Subclasses supply the chart and the series to change; a subclass may build a new Series list
    /// on each access, so the list read in ExecuteInternal and the one read in SetSeriesView can be
    /// different instances.
    /// </summary>
    public abstract class ChangeSeriesViewCommandBase : ChartCommandBase {
        protected abstract Chart Chart { get; }
        protected abstract IList<SeriesBase> Series { get; }

        /// <summary>
        /// Overrides the false default declared in ChartCommandBase.
        /// </summary>
        protected internal override bool CanUpdatePointsGridView { get { return true; } }

        protected ChangeSeriesViewCommandBase(CommandManager commandManager)
            : base(commandManager) {
        }

        /// <summary>
        /// The array is kept as a plain object in HistoryItem.TargetObject and is cast back to
        /// Annotation[] in RestoreProperties.
        /// </summary>
        object CreatePropertiesCache(Chart chart) {
            return chart.AnnotationRepository.ToArray();
        }
        /// <summary>
        /// Replaces the repository's contents with the cached array. EndUpdate sits in finally so
        /// the update bracket is closed even if Clear or AddRange throws.
        /// </summary>
        void RestoreProperties(Chart chart, object properties) {
            var annotations = (Annotation[])properties;
            var repository = chart.AnnotationRepository;

            repository.BeginUpdate();
            try {
                repository.Clear();
                repository.AddRange(annotations);
            }
            finally {
                repository.EndUpdate();
            }
        }

        /// <summary>
        /// Returns false after showing the exception message in a warning box, or true after a
        /// single Changed notification. On the failure path the change service is unlocked but
        /// Changed is not called.
        /// </summary>
        protected bool SetSeriesView(ViewType viewType) {
            var chart = Chart;
            chart.Container.LockChangeService();
            try {
                foreach (var seriesBase in Series) {
                    Series series = seriesBase as Series;
                    // Auto-created series are skipped; ExecuteInternal applies the same filter, so
                    // its old-value list covers the series this loop can change.
                    if (series != null && series.IsAutoCreated)
                        continue;
                    // Compares the runtime type of the current view with the type mapped from
                    // viewType. A series that already has that view type keeps its existing view
                    // object.
                    if (seriesBase.View.GetType() != SeriesViewFactory.GetType(viewType)) {
                        seriesBase.ChangeView(viewType);
                    }
                }
            }
            catch (Exception ex) {
                chart.Container.UnlockChangeService();
                XtraMessageBox.Show(ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            chart.Container.UnlockChangeService();
            chart.Container.Changed();
            return true;
        }

        public override bool CanExecute(object parameter) {
            return true;
        }
        /// <summary>
        /// The parameter must be a boxed ViewType; null yields no history item. The annotation
        /// cache and the old views are captured before SetSeriesView runs, so they hold the state
        /// from before this command.
        /// </summary>
        protected override HistoryItem ExecuteInternal(object parameter) {
            if (parameter == null)
                return null;
            var viewType = (ViewType)parameter;

            object chartPropertiesCache = CreatePropertiesCache(Chart);
            var changeViewOldValues = new List<ChangeSeriesViewOldValues>();
            foreach (var seriesBase in Series) {
                Series series = seriesBase as Series;
                if (series != null && series.IsAutoCreated)
                    continue;
                // Same filter and type test as SetSeriesView, so only series that will actually
                // change are recorded.
                if (seriesBase.View.GetType() != SeriesViewFactory.GetType(viewType)) {
                    changeViewOldValues.Add(new ChangeSeriesViewOldValues(seriesBase, seriesBase.View));
                }
            }
            // The old value is the list of series and view pairs, the new value is null, and the
            // parameter is the ViewType that RedoInternal reads back.
            var historyItem = new HistoryItem(this, changeViewOldValues, null, parameter) { TargetObject = chartPropertiesCache };
            if (SetSeriesView(viewType))
                return historyItem;
            // If the change failed partway, some series may already have new views; undoing
            // restores the recorded views and the annotations, and null is returned instead of the
            // history item.
            UndoInternal(historyItem);
            return null;
        }
        /// <summary>
        /// Assigns the saved view objects back directly instead of calling ChangeView. Annotations
        /// are restored after the Changed notification.
        /// </summary>
        protected override void UndoInternal(HistoryItem historyItem) {
            var oldValues = (List<ChangeSeriesViewOldValues>)historyItem.OldValue;
            var chart = Chart;
            chart.Container.LockChangeService();
            foreach (var oldValueItem in oldValues)
                oldValueItem.Series.View = oldValueItem.View;
            chart.Container.UnlockChangeService();
            chart.Container.Changed();

            RestoreProperties(chart, historyItem.TargetObject);
        }
        /// <summary>
        /// Re-runs the change with the stored ViewType. It takes no new annotation cache and
        /// ignores the bool result.
        /// </summary>
        protected override void RedoInternal(HistoryItem historyItem) {
            SetSeriesView((ViewType)historyItem.Parameter);
        }
    }
    public class ChangeChartTypeCommand : ChangeSeriesViewCommandBase {
        readonly Chart chart;

        protected override Chart Chart { get { return chart; } }
        /// <summary>
        /// Builds a new list on every access.
        /// </summary>
        protected override IList<SeriesBase> Series { get { return PopulateSeries(); } }

        public ChangeChartTypeCommand(CommandManager commandManager, Chart chart)
            : base(commandManager) {
            this.chart = chart;
        }
        List<SeriesBase> PopulateSeries() {
            // Includes the data container's series template after all chart series, so a chart
            // with 2 series yields 3 entries and the template's view changes along with them.
            return new List<SeriesBase>(chart.Series.ToArray()) { chart.DataContainer.SeriesTemplate };
        }
    }
    public class ChangeViewTypeCommand : ChangeSeriesViewCommandBase {
        readonly SeriesBaseModel seriesModel;

        protected override IList<SeriesBase> Series {
            get {
                return new List<SeriesBase> { seriesModel.SeriesBase };
            }
        }
        /// <summary>
        /// Looks up the parent ChartModel of the series model on each access.
        /// </summary>
        protected override Chart Chart { get { return seriesModel.FindParent<ChartModel>().Chart; } }

        public ChangeViewTypeCommand(SeriesBaseModel seriesModel, CommandManager commandManager)
            : base(commandManager) {
            this.seriesModel = seriesModel;
        }
    }
    public class SwapCommand : ChartCommandBase {
        readonly ChartCollectionBase collection;

        public SwapCommand(CommandManager commandManager, ChartCollectionBase collection)
            : base(commandManager) {
            this.collection = collection;
        }

        public override bool CanExecute(object parameter) {
            return true;
        }

        /// <summary>
        /// A null parameter or one that is not a SwapCommandParameter does nothing and yields no
        /// history item.
        /// </summary>
        protected override HistoryItem ExecuteInternal(object parameter) {
            var swapParameter = parameter as SwapCommandParameter;
            if (swapParameter != null) {
                collection.Swap(swapParameter.OldIndex, swapParameter.NewIndex);
                return new HistoryItem(this, null, null, swapParameter);
            }
            return null;
        }
        protected override void UndoInternal(HistoryItem item) {
            var swapParameter = (SwapCommandParameter)item.Parameter;
            // Swapping the same two positions again restores the order. For example, after
            // OldIndex 1 and NewIndex 3 are swapped, swapping 3 and 1 exchanges the same items
            // back.
            collection.Swap(swapParameter.NewIndex, swapParameter.OldIndex);
        }
        protected override void RedoInternal(HistoryItem item) {
            var swapParameter = (SwapCommandParameter)item.Parameter;
            collection.Swap(swapParameter.OldIndex, swapParameter.NewIndex);
        }
    }
    public class AddSubtotalCommand : AddCommandBase<Subtotal> {
        readonly SubtotalCollection subtotalCollection;

        protected override ChartCollectionBase ChartCollection { get { return subtotalCollection; } }

        public AddSubtotalCommand(CommandManager commandManager, SubtotalCollection subtotalCollection)
            : base(commandManager) {
            this.subtotalCollection = subtotalCollection;
        }

        protected override Subtotal CreateChartElement(object parameter) {
            // The parameter is ignored; every new subtotal is built with the same constructor
            // arguments.
            return new Subtotal(0, "");
        }
        protected override void AddToCollection(Subtotal chartElement) {
            subtotalCollection.Add(chartElement);
        }
    }
    public class DeleteSubtotalCommand : DeleteCommandBase<Subtotal> {
        readonly SubtotalCollection subtotalCollection;

        protected override ChartCollectionBase ChartCollection { get { return subtotalCollection; } }

        public DeleteSubtotalCommand(CommandManager commandManager, SubtotalCollection subtotalCollection)
            : base(commandManager) {
            this.subtotalCollection = subtotalCollection;
        }

        /// <summary>
        /// Uses Insert at the given index rather than Add, so the element goes back to that
        /// position.
        /// </summary>
        protected override void InsertIntoCollection(int index, Subtotal chartElement) {
            subtotalCollection.Insert(index, chartElement);
        }
    }
    public class AddCalculatedFieldCommand : AddCommandBase<ChartCalculatedField> {
        readonly ChartCalculatedFieldCollection calculatedFieldCollection;

        protected override ChartCollectionBase ChartCollection { get { return calculatedFieldCollection; } }

        public AddCalculatedFieldCommand(CommandManager commandManager, ChartCalculatedFieldCollection calculatedFieldCollection)
            : base(commandManager) {
            this.calculatedFieldCollection = calculatedFieldCollection;
        }

        /// <summary>
        /// The parameter is ignored; each call returns a new default calculated field.
        /// </summary>
        protected override ChartCalculatedField CreateChartElement(object parameter) {
            return new ChartCalculatedField();
        }
        protected override void AddToCollection(ChartCalculatedField chartElement) {
            calculatedFieldCollection.Add(chartElement);
        }
    }
    public class DeleteCalculatedFieldCommand : DeleteCommandBase<ChartCalculatedField> {
        readonly ChartCalculatedFieldCollection calculatedFieldCollection;

        protected override ChartCollectionBase ChartCollection { get { return calculatedFieldCollection; } }

        public DeleteCalculatedFieldCommand(CommandManager commandManager, ChartCalculatedFieldCollection calculatedFieldCollection)
            : base(commandManager) {
            this.calculatedFieldCollection = calculatedFieldCollection;
        }

        /// <summary>
        /// Uses Insert at the given index rather than Add, so the element goes back to that
        /// position.
        /// </summary>
        protected override void InsertIntoCollection(int index, ChartCalculatedField chartElement) {
            calculatedFieldCollection.Insert(index, chartElement);
        }
    }

    public abstract class ChartCommandBase : CommandBase {
        /// <summary>
        /// Both flags default to false; ChangeSeriesViewCommandBase overrides the view flag.
        /// </summary>
        protected internal virtual bool CanUpdatePointsGridData { get { return false; } }
        protected internal virtual bool CanUpdatePointsGridView { get { return false; } }
        
        /// <summary>
        /// The constructor only accepts a CommandManager and passes it to the base, which this
        /// property casts back.
        /// </summary>
        internal CommandManager UndoManager { get { return (CommandManager)base.UndoManager; } }
        
        public ChartCommandBase(CommandManager undoManager) : base(undoManager) { }
    }

    public class CommandManager : UndoManager {
        /// <summary>
        /// Created once in the constructor and bound to this manager, then exposed through
        /// SetPropertyCommand.
        /// </summary>
        readonly SetObjectPropertyCommand setObjectPropertyCommand;

        public SetObjectPropertyCommand SetPropertyCommand { get { return setObjectPropertyCommand; } }

        public CommandManager() {
            this.setObjectPropertyCommand = new SetObjectPropertyCommand(this);
        }

        /// <summary>
        /// A value can be disposed only if the base allows it and the value is a ChartElement,
        /// Image or Font; any other type is never disposed here.
        /// </summary>
        protected override bool CanDisposeValue(HistoryItem historyItem, object value) {
            return base.CanDisposeValue(historyItem, value) && ((value is ChartElement) || (value is System.Drawing.Image) || (value is System.Drawing.Font));
        }
    }
    public class AddLayoutDefinitionCommand : AddCommandBase<LayoutDefinition> {
        readonly LayoutDefinitionCollection layoutDefinitionCollection;

        protected override ChartCollectionBase ChartCollection { get { return layoutDefinitionCollection; } }

        public AddLayoutDefinitionCommand(CommandManager commandManager, LayoutDefinitionCollection layoutDefinitionCollection)
            : base(commandManager) {
            this.layoutDefinitionCollection = layoutDefinitionCollection;
        }

        /// <summary>
        /// The parameter is ignored; each call returns a new default layout definition.
        /// </summary>
        protected override LayoutDefinition CreateChartElement(object parameter) {
            return new LayoutDefinition();
        }
        protected override void AddToCollection(LayoutDefinition chartElement) {
            layoutDefinitionCollection.Add(chartElement);
        }
    }
    public class DeleteLayoutDefinitionCommand : DeleteCommandBase<LayoutDefinition> {
        readonly LayoutDefinitionCollection layoutDefinitionCollection;

        protected override ChartCollectionBase ChartCollection { get { return layoutDefinitionCollection; } }

        public DeleteLayoutDefinitionCommand(CommandManager commandManager, LayoutDefinitionCollection layoutDefinitionCollection)
            : base(commandManager) {
            this.layoutDefinitionCollection = layoutDefinitionCollection;
        }

        /// <summary>
        /// Uses Insert at the given index rather than Add, so the element goes back to that
        /// position.
        /// </summary>
        protected override void InsertIntoCollection(int index, LayoutDefinition chartElement) {
            layoutDefinitionCollection.Insert(index, chartElement);
        }
    }
    
    public class AddSeriesPointCommand : AddCommandBase<SeriesPoint> {
        private readonly SeriesPointCollection pointCollection;
        
        protected override ChartCollectionBase ChartCollection {
            get { return pointCollection; }
        }

        public AddSeriesPointCommand(CommandManager commandManager, SeriesPointCollection pointCollection) : base(commandManager) {
            this.pointCollection = pointCollection;
        }

        protected override void AddToCollection(SeriesPoint chartElement) {
            pointCollection.Add(chartElement);
        }

        /// <summary>
        /// Returns a history item whose new value is the parameter cast to SeriesPoint, or null if
        /// it is not one. This override does not call AddToCollection itself.
        /// </summary>
        protected override HistoryItem ExecuteInternal(object parameter) {
            return new HistoryItem(this, null, parameter as SeriesPoint, null);
        }
    }
}
