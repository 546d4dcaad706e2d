/*
 * Plugs a WorkTimeRuleCollection into AddCommandBase: it supplies the target collection, takes the
 * rule straight from the command parameter and generates no name.
 */
namespace CYMENEX.XtraCharts.Designer.Native {
    public class AddWorkTimeRuleCommand : AddCommandBase<WorkTimeRule> {
        readonly WorkTimeRuleCollection workTimeRuleCollection;

        protected override ChartCollectionBase ChartCollection {
            get { return workTimeRuleCollection; }
        }

        public AddWorkTimeRuleCommand(CommandManager commandManager, WorkTimeRuleCollection workTimeRuleCollection) 
            : base(commandManager) {
            this.workTimeRuleCollection = workTimeRuleCollection;
        }

        /// <summary>
        /// Left empty, so this command assigns no name to a work time rule.
        /// </summary>
        protected override void GenerateName(WorkTimeRule chartElement) {
        }

        /// <summary>
        /// A parameter that is null or not a WorkTimeRule yields null here.
        /// </summary>
        protected override WorkTimeRule CreateChartElement(object parameter) {
            return parameter as WorkTimeRule;
        }

        protected override void AddToCollection(WorkTimeRule chartElement) {
            workTimeRuleCollection.Add(chartElement);
        }
    }
}
