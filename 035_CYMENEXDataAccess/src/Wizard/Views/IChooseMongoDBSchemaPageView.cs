/*
 * MongoDB schema contract: Initialize takes a string-keyed dictionary of schema nodes and an item
 * count, QuerySchemas returns such a dictionary, and AnalyzeAllDocumentsRequested carries its own
 * argument type.
 */
using CYMENEX.DataAccess.MongoDB;
using System;
using System.Collections.Generic;

namespace CYMENEX.DataAccess.Wizard.Views
{
	public interface IChooseMongoDBSchemaPageView
	{
		Dictionary<string, MongoDBSchemaNode> QuerySchemas { get; }
		event EventHandler<AnalyzeAllDocumentsArgs> AnalyzeAllDocumentsRequested;
		void Initialize(Dictionary<string, MongoDBSchemaNode> querySchemas, int schemaDiscoveryMaxItemCount);
	}
}
