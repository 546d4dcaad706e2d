/*
 * Backing model for a parameters grid that holds a list of parameter records. It has flags for
 * fixed parameters, removal and preview, and events for when removability changes or an external
 * parameter is added. Handlers create, remove, bind and expression-edit parameters. Views for
 * external parameters and expression editing are passed in as factory delegates rather than
 * instances.
 */
using CYMENEX.Data.Controls.ExpressionEditor;
using System.ComponentModel;
using System;
using CYMENEX.DataAccess.Native.ParametersGrid;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Services;

namespace CYMENEX.DataAccess.UI {
	public interface IParametersGridViewModel {
		/// <summary>
		/// BindingList raises list-changed notifications, so a bound grid sees records being added
		/// and removed.
		/// </summary>
		BindingList<IParameterViewModel> Records { get; }
		object[] ExternalParameterExpressions { get; }
		object[] Types { get; }
		bool IsFixedParameters { get; }
		bool CanRemoveParameters { get; }
		bool IsPreviewAvailable { get; }
		IParameterService ParameterService { get; }
		event EventHandler CanRemoveParametersChanged;
		event EventHandler ExternalParameterAdded;
		PreviewData LoadPreviewData();
		string GetDisplayName(IParameterViewModel record);
		void OnCreateParameter();
		void OnCreateParameter(string queryName);
		void OnRemoveParameter(IParameterViewModel parameter);
		void OnCreateExternalParameter(Func<IPropertyGridView> createViewFunc, IParameterViewModel record);
		void OnBindToExternalParameter(IParameterViewModel record, string externalParameterName);
		void OnExpressionEdit(Func<string, IExpressionEditorView> createViewFunc, Func<ExpressionEditorContext> createContextFunc, IParameterViewModel record);
	}
}
