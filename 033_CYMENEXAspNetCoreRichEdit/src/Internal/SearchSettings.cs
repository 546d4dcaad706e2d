/*
 * Holds a search setting, FilterInterval, which starts as an empty string rather than null.
 */
namespace CYMENEX.AspNetCore.RichEdit.Internal
{
    public class SearchSettings
    {
        public string FilterInterval { get; set; }

        public SearchSettings()
        {
            FilterInterval = string.Empty;
        }
    }
}
