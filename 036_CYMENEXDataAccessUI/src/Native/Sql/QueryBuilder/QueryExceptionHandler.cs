/*
 * Turns exceptions raised during query preview into localized message-box text, with the query
 * builder view as owner window and look-and-feel source.
 */
namespace CYMENEX.DataAccess.UI.Native.Sql.QueryBuilder {
	using System;
	using System.Data.SqlClient;
	using CYMENEX.DataAccess.UI.Wizard.Services;
	using CYMENEX.DataAccess.Localization;
	using CYMENEX.DataAccess.UI.Localization;

	public class QueryExceptionHandler : ExceptionHandler {
		/// <summary>
		/// The owner is cast to IWin32Window, so a view that does not implement it throws
		/// InvalidCastException here.
		/// </summary>
		public QueryExceptionHandler(QueryBuilderView owner)
			: base(owner.LookAndFeel, (System.Windows.Forms.IWin32Window)owner, DataAccessUILocalizer.GetString(DataAccessUIStringId.QueryPreviewMessageBoxTitle)) { }

		protected override string GetMessage(Exception exception) {
			if (exception is CYMENEX.DataAccess.Sql.NoTablesValidationException)
				return DataAccessLocalizer.GetString(DataAccessStringId.MessageBoxSqlQueryMustContainAtLeastOneTable);
			if(exception is CYMENEX.DataAccess.Sql.NoColumnsValidationException)
				return DataAccessLocalizer.GetString(DataAccessStringId.MessageBoxSqlQueryMustContainAtLeastOneColumn);
			SqlException sqlException = exception as SqlException;
			// Only this SQL Server error number gets custom text; other SqlExceptions and any
			// other exception fall through to the base message.
			if (sqlException != null && sqlException.Number == 137)
				   return DataAccessUILocalizer.GetString(DataAccessUIStringId.MSSqlNativeErrorColumnsAndAviasesEmdedded);
			return base.GetMessage(exception);
		}
	}
}
