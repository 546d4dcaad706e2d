/*
 * Exposes an AnnotationRepository to the chart designer as a typed collection model.
 * InitializeCommandManager must run before AddNewElement or DeleteElement, because it builds the
 * add and delete commands those methods call, and until then both fields are null. Adding passes
 * the caller's parameter through unchanged. Deleting unwraps an AnnotationModel to the chart
 * element it wraps. The tree caption and ToString both append the current Count.
 */
using System.Text;
using CYMENEX.XtraCharts.Designer.Language;
using CYMENEX.XtraCharts.Designer.Localization;
using System.Drawing.Design;
using CYMENEX.XtraCharts.Designer.Native;
using System.Windows.Forms;
using CYMENEX.XtraCharts;
using System.ComponentModel;

namespace CYMENEX.XtraCharts.Designer {
	[ModelOf(typeof(AnnotationRepository))]
	[DXDisplayName(typeof(XtraChartsResFinder), "CYMENEX.XtraCharts.AnnotationRepository")]
	public class AnnotationRepositoryModel : ChartElementNamedCollectionModel {
		/// <summary>
		/// Both commands are created only in InitializeCommandManager, after the base setup, and
		/// are bound to the same repository this model wraps.
		/// </summary>
		AddAnnotationCommand addCommand;
		DeleteAnnotationCommand deleteCommand;
		AnnotationRepository Annotations { get { return (AnnotationRepository)ChartCollection; } }
		/// <summary>
		/// Localized caption plus the count in parentheses, so with three annotations the text is
		/// the localized caption followed by " (3)".
		/// </summary>
		protected internal override string ChartTreeText { get { return ChartDesignerLocalizer.GetString(ChartDesignerStringId.Tree_AnnotationCollection) + " (" + Count + ")"; } }
		protected internal override string ChartTreeImageKey { get { return "Annotation"; } }
		public new AnnotationModel this[int index] {
			get {
				return (AnnotationModel)base[index];
			}
		}
		protected internal AnnotationRepositoryModel(AnnotationRepository collection, CustomModelProvider customModelProvider)
			: base(collection, customModelProvider) {
		}
		internal override void InitializeCommandManager(CommandManager commandManager) {
			base.InitializeCommandManager(commandManager);
			addCommand = new AddAnnotationCommand(commandManager, Annotations);
			deleteCommand = new DeleteAnnotationCommand(commandManager, Annotations);
		}
		internal override ChartTreeElement GetTreeElement(ChartTreeCollectionElement parentCollection) {
			return new ChartTreeAnnotationCollectionElement(this);
		}
		/// <summary>
		/// Unlike ChartTreeText this label is fixed English text, for example "Annotations (2)".
		/// </summary>
		public override string ToString() {
			return "Annotations (" + Count.ToString() + ")";
		}
		#region ICanAddChartElementCollection Implementation
		public override void AddNewElement(object parameter) {
			addCommand.Execute(parameter);
		}
		public override void DeleteElement(object parameter) {
			// A null parameter or one that is not an AnnotationModel is ignored. Otherwise the
			// command receives the underlying chart element, not the designer model.
			AnnotationModel annotation = parameter as AnnotationModel;
			if (annotation != null)
				deleteCommand.Execute(annotation.ChartElement);
		}
		#endregion
	}
}
