/*
 * Validates object data sources by passing them to a new ObjectDataSourceHelper with the control's
 * loading-behavior option, owning form and look and feel.
 */
using CYMENEX.DataAccess.ObjectBinding;
using CYMENEX.DataAccess.UI.Native.ObjectBinding;
using CYMENEX.SyvoRia.Office.Core.Services;

namespace CYMENEX.SyvoRia.Services {
	public class ObjectDataSourceValidationService : IObjectDataSourceValidationService {
		readonly SpreadsheetControl control;
		public ObjectDataSourceValidationService(SpreadsheetControl control) {
			this.control = control;
		}
		/// <summary>
		/// FindForm returns null when the control is not on a form, and that null is then passed on
		/// as the owner.
		/// </summary>
		public void Validate(System.Collections.Generic.IEnumerable<ObjectDataSource> dataSources) {
			new ObjectDataSourceHelper().ProcessDataSources(dataSources, control.Options.DataSourceOptions.ObjectDataSourceLoadingBehavior, control.FindForm(), control.LookAndFeel);
		}
	}
}
