/*
 * Defines appearance containers for scheduler views. The Gantt appearance adds two appearance
 * objects for dependencies and for selected dependencies on top of the timeline appearance. The
 * month and timeline appearance classes add nothing to their bases. The two objects are built
 * inside the CreateAppearances override after the base ones. Each is then exposed read-only with a
 * ShouldSerialize/Reset pair that the designer and PropertyGrid find by name.
 */
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;

using CYMENEX.Utils;
using CYMENEX.Utils.Internal;
using CYMENEX.XtraScheduler.Internal;
using XtraPrinting = CYMENEX.XtraScheduler.Printing;
using CYMENEX.Drawing;

namespace CYMENEX.XtraScheduler {
	#region GanttViewAppearance class
	public class GanttViewAppearance : TimelineViewAppearance {
		#region Fields
		AppearanceObject dependency;
		AppearanceObject selectedDependency;
		#endregion
		#region Properties
		[
		Description("Gets the appearance settings used to paint a dependency within the View."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public AppearanceObject Dependency { get { return dependency; } }
		bool ShouldSerializeDependency() {
			return Dependency.ShouldSerialize();
		}
		void ResetDependency() {
			Dependency.Reset();
		}
		[
		Description("Gets the appearance settings used to paint a selected dependency within the View."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
		]
		public AppearanceObject SelectedDependency { get { return selectedDependency; } }
		bool ShouldSerializeSelectedDependency() {
			return SelectedDependency.ShouldSerialize();
		}
		void ResetSelectedDependency() {
			SelectedDependency.Reset();
		}
		#endregion
		/// <summary>
		/// The base call runs first so the inherited timeline appearances exist before the two
		/// dependency objects are created under their names.
		/// </summary>
		protected override void CreateAppearances() {
			base.CreateAppearances();
			this.dependency = CreateAppearance("Dependency");
			this.selectedDependency = CreateAppearance("SelectedDependency");
		}
	}
	#endregion
	#region MonthViewAppearance class
	public class MonthViewAppearance : WeekViewAppearance {
	}
	#endregion
	#region TimelineViewAppearance class
	public class TimelineViewAppearance : BaseViewAppearance {
	}
	#endregion
}
