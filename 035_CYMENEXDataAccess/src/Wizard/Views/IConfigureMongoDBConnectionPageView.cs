/*
 * MongoDB connection editor with a connection name, DataConnectionParametersBase, a list of
 * connection names, provider selection by string, InitControls and a Changed event.
 */
using CYMENEX.DataAccess.ConnectionParameters;
using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
	public interface IConfigureMongoDBConnectionPageView
	{
		string ConnectionName { get; set; }
		DataConnectionParametersBase DataConnectionParameters { get; set; }
		void SetConnections(IEnumerable<string> connectionNames);
		void SelectProvider(string provider);
		void InitControls();
		event EventHandler Changed;
		/// <summary>
		/// A read-write switch that the SQL connection properties contract lacks; that one has
		/// ShowDataProviders instead.
		/// </summary>
		bool PasteConnectionString { get; set; }
	}
}
