/*
 * Plugs a KnownDateCollection into ClearCommandBase, supplying the collection and an
 * AddToCollection hook that appends one KnownDate to it.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
    public class ClearKnownDatesCommand : ClearCommandBase<KnownDate> {
        readonly KnownDateCollection knownDateCollection;

        protected override ChartCollectionBase ChartCollection {
            get { return knownDateCollection; }
        }

        public ClearKnownDatesCommand(CommandManager commandManager, KnownDateCollection knownDateCollection) 
            : base(commandManager) {
            this.knownDateCollection = knownDateCollection;
        }

        /// <summary>
        /// Appends at the end with Add, so elements land in the order this hook is called.
        /// </summary>
        protected override void AddToCollection(KnownDate chartElement) {
            knownDateCollection.Add(chartElement);
        }
    }
}
