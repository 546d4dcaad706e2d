/*
 * Plugs a KnownDateCollection into DeleteCommandBase, supplying the collection and a hook that
 * puts a KnownDate at a given index.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
    public class DeleteKnownDateCommand : DeleteCommandBase<KnownDate> {
        readonly KnownDateCollection knownDateCollection;

        protected override ChartCollectionBase ChartCollection {
            get { return knownDateCollection; }
        }

        public DeleteKnownDateCommand(CommandManager commandManager, KnownDateCollection knownDateCollection) 
            : base(commandManager) {
            this.knownDateCollection = knownDateCollection;
        }

        /// <summary>
        /// Uses Insert rather than Add, so the element goes to the given index instead of the end.
        /// </summary>
        protected override void InsertIntoCollection(int index, KnownDate chartElement) {
            knownDateCollection.Insert(index, chartElement);
        }
    }
}
