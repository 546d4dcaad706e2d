/*
 * A contract for an object that holds data and a data schema and is bound to a DataConnectionBase
 * that can be read or replaced. It can be saved to and loaded from an XElement. It finishes
 * loading through EndLoading with an IDBSchemaProvider, and one overload also collects
 * DataLoaderError items into a list. It also raises DataSchemaChanged and supports cancel and
 * dispose.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using CYMENEX.DataAccess.Sql;
namespace CYMENEX.DataAccess.Native.Data {
	public interface IDataProvider {
		event EventHandler<DataSchemaChangedEventArgs> DataSchemaChanged;
		bool IsDisposed { get; }
		bool IsConnected { get; }
		object Data { get; }
		object DataSchema { get; }
		DataConnectionBase Connection { get; set; }
		void Dispose();
		void SaveToXml(XElement dataProviderElement);
		void LoadFromXml(XElement dataProviderElement);
		void EndLoading(IDBSchemaProvider dbSchemaProvider);
		void EndLoading(IDBSchemaProvider dbSchemaProvider, List<DataLoaderError> errors);
		bool CancelExecute();
	}
}
