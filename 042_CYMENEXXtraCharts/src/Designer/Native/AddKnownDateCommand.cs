/*
 * Plugs a KnownDateCollection into AddCommandBase: it supplies the target collection, takes the
 * element straight from the command parameter and generates no name.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
    public class AddKnownDateCommand : AddCommandBase<KnownDate> {
        readonly KnownDateCollection knownDateCollection;

        protected override ChartCollectionBase ChartCollection {
            get { return knownDateCollection; }
        }

        public AddKnownDateCommand(CommandManager commandManager, KnownDateCollection knownDateCollection) 
            : base(commandManager) {
            this.knownDateCollection = knownDateCollection;
        }

        /// <summary>
        /// Left empty, so this command assigns no name to a known date.
        /// </summary>
        protected override void GenerateName(KnownDate chartElement) {
        }

        /// <summary>
        /// A parameter that is null or not a KnownDate yields null here.
        /// </summary>
        protected override KnownDate CreateChartElement(object parameter) {
            return parameter as KnownDate;
        }

        protected override void AddToCollection(KnownDate chartElement) {
            knownDateCollection.Add(chartElement);
        }
    }
}
