/*
 * Designer model for a DataFilterCollection, marked obsolete. It exposes the collection's
 * ConjunctionMode as an options property and routes add and delete requests through two commands.
 * Those commands are built in InitializeCommandManager, so that method must run before
 * AddNewElement or DeleteElement; until then both fields are null.
 */
using CYMENEX.XtraCharts.Designer.Native;
using System;
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Designer
{
    [ModelOf(typeof(DataFilterCollection))]
    [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.DataFilterCollection")]
    [Obsolete("DataFilterCollectionModel is now obsolete")]
    public class DataFilterCollectionModel : ChartCollectionBaseModel
    {
        /// <summary>
        /// Hides the inherited Filters with a typed cast of the same ChartCollection that
        /// DataFilterCollection returns.
        /// </summary>
        new DataFilterCollection Filters { get { return (DataFilterCollection)ChartCollection; } }

        AddDataFilterCommand addCommand;
        DeleteDataFilterCommand deleteCommand;

        /// <summary>
        /// Casts the base item at index to DataFilterModel, so every item in the collection is
        /// expected to be one.
        /// </summary>
        public new DataFilterModel this[int index] { get { return (DataFilterModel)base[index]; } }

        protected DataFilterCollection DataFilterCollection { get { return (DataFilterCollection)ChartCollection; } }

        [PropertyForOptions]
        [DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.DataFilterCollection.ConjunctionMode")]
        public ConjunctionTypes ConjunctionMode
        {
            get { return DataFilterCollection.ConjunctionMode; }
            // The new mode goes through SetProperty by name, while the getter reads the collection
            // directly.
            set { SetProperty("ConjunctionMode", value); }
        }

        protected internal DataFilterCollectionModel(DataFilterCollection collection, CustomModelProvider customModelProvider) : base(collection, customModelProvider)
        {
        }

        /// <summary>
        /// Base setup runs first, then both commands are bound to this command manager and to the
        /// filter collection.
        /// </summary>
        internal override void InitializeCommandManager(CommandManager commandManager)
        {
            base.InitializeCommandManager(commandManager);
            addCommand = new AddDataFilterCommand(commandManager, Filters);
            deleteCommand = new DeleteDataFilterCommand(commandManager, Filters);
        }

        /// <summary>
        /// The parameter is passed unchanged to the add command, and the delete command receives
        /// its parameter the same way.
        /// </summary>
        public override void AddNewElement(object parameter)
        {
            addCommand.Execute(parameter);
        }

        public override void DeleteElement(object parameter)
        {
            deleteCommand.Execute(parameter);
        }
    }
}
