/*
 * JSON schema contract: Initialize takes a schema node, the root element and candidate roots, an
 * item count and whether that count was applied; Schema reads back as an array.
 */
using CYMENEX.DataAccess.Json;
using System;

namespace CYMENEX.DataAccess.Wizard.Views
{
    public interface IChooseJsonSchemaPageView
    {
        event EventHandler<AnalyzeAllRecordsArgs> AnalyzeAllRecordsRequested;
        void Initialize(JsonSchemaNode schema, string rootElement, string[] roots, int schemaDiscoveryMaxItemCount, bool maxItemCountApplied);

        JsonSchemaNode[] Schema { get; }
        string RootElement { get; }
    }
}
