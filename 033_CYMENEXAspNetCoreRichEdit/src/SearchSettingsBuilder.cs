/*
 * Wraps the search settings section with one fluent setter. The filter interval is stored as a
 * string exactly as given, with no parsing or checks in this builder.
 */
using CYMENEX.AspNetCore.RichEdit.Internal;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace CYMENEX.AspNetCore.RichEdit
{
    public class SearchSettingsBuilder
    {
        protected SearchSettings Settings { get; }

        internal SearchSettingsBuilder(SearchSettings settings) 
        {
            Settings = settings;
        }

        public SearchSettingsBuilder FilterInterval(string filterInterval) {
            Settings.FilterInterval = filterInterval;
            return this;
        }
    }
}
