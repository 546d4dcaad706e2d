/*
 * Adapts the shared EF parameters editor to one stored procedure, which it takes from the
 * descriptor context's Instance. The data source is reached through the procedure's parent
 * collection, and commits replace the procedure's parameter list in place. Preview is a deferred
 * call into the UI preview helper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using CYMENEX.DataAccess.EntityFramework;
using CYMENEX.DataAccess.UI;
using CYMENEX.DataAccess.UI.Localization;
using CYMENEX.DataAccess.UI.Native.Wizard.Services;
using CYMENEX.DataAccess.Wizard;
using CYMENEX.DataAccess.Wizard.Services;

namespace CYMENEX.DataAccess.UI.Native.EntityFramework {
	public class EFStoredProcedureParametersEditor : EFParametersEditorBase {
		/// <summary>
		/// Resolved once from EFDataSource metadata and yielded as the sole entry of Properties.
		/// </summary>
		static readonly PropertyDescriptor StoredProceduresDescriptor = TypeDescriptor.GetProperties(typeof(EFDataSource))["StoredProcedures"];
		protected override EFDataSource GetDataSource(ITypeDescriptorContext context) {
			// Yields null when the context's instance is not a stored procedure info.
			var info = context.Instance as CYMENEX.DataAccess.EntityFramework.EFStoredProcedureInfo;
			if(info != null)
				return info.ParentCollection.DataSource;
			return null;
		}
		protected override IEnumerable<EFParameter> GetParameters(ITypeDescriptorContext context) {
			var info = context.Instance as CYMENEX.DataAccess.EntityFramework.EFStoredProcedureInfo;
			if(info != null)
				return info.Parameters;
			return null;
		}
		protected override void CommitParameters(ITypeDescriptorContext context, IEnumerable<EFParameter> parameters) {
			// Unlike the getters, this casts directly, so any other instance type throws
			// InvalidCastException; Clear then AddRange keeps the same collection object.
			var info = (CYMENEX.DataAccess.EntityFramework.EFStoredProcedureInfo)context.Instance;
			info.Parameters.Clear();
			info.Parameters.AddRange(parameters);
		}
		protected override Func<PreviewData> GetPreviewFunction(ITypeDescriptorContext context, EFParametersForm form) {
			// The connection is captured when the function is built, while the form's evaluated
			// parameters are read only when the preview runs.
			EFDataConnection connection = GetDataSource(context).Connection;
			return () => new PreviewData(EFPreviewHelper.GetPreviewData(form, form.LookAndFeel, connection, (CYMENEX.DataAccess.EntityFramework.EFStoredProcedureInfo)context.Instance, form.EvaluatedParameters), false);
		}
		protected override IEnumerable<PropertyDescriptor> Properties {
			get {
				yield return StoredProceduresDescriptor;
			}
		}
		protected override bool IsFixedParameters {
			get {
				return true;
			}
		}
		protected override string TransactionName {
			get {
				return "Edit Stored Procedure Parameters"; 
			}
		}
		protected override string FormCaption {
			get { return DataAccessUILocalizer.GetString(DataAccessUIStringId.EFStoredProcParametersEditor_Caption); }
		}
	}
}
