/*
 * Designer model for a TaskLink, built on RelationModel. LinkType reads the link's current type
 * and sends changes through the inherited SetProperty by name.
 */
namespace CYMENEX.XtraCharts.Designer {
    using System.ComponentModel;
    using CYMENEX.XtraCharts.Designer.Native;
    using CYMENEX.XtraCharts.Design;

    /// <summary>
    /// A client-side representation of the <see cref="TaskLink"/> class.
    /// </summary>
    [ModelOf(typeof(TaskLink))]
    [TypeConverter(typeof(TaskLinkTypeConverter))]
    public class TaskLinkModel : RelationModel {
        /// <summary>
        /// Casts the inherited Relation to TaskLink. The constructor hands the base a TaskLink, so
        /// the cast holds for models built here.
        /// </summary>
        protected TaskLink TaskLink { get { return (TaskLink)Relation; } }
        [
        DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.TaskLink.LinkType"),
        ]
        public TaskLinkType LinkType {
            get { return TaskLink.LinkType; }
            set { SetProperty("LinkType", value); }
        }

        protected internal TaskLinkModel(TaskLink taskLink, CustomModelProvider customModelProvider) : base(taskLink, customModelProvider) {
        }
    }
}
