/*
 * A backward search result whose search is a NativeRegexSearchBackward. That search is built for
 * the given document and regex and carries over this result's maximum guaranteed search result
 * length.
 */
using System.Text.RegularExpressions;

namespace CYMENEX.IxriVik.API.Native.Implementation;

public class NativeRegexSearchResultBackward : NativeRegexSearchResult
{
    public NativeRegexSearchResultBackward(NativeSubDocument document, Regex regex, DocumentRange range, int maxGuaranteedSearchResultLength) : base(document, regex, range, maxGuaranteedSearchResultLength)
    {
    }

    protected override NativeRegexSearch CreateRegexSearch(NativeSubDocument document, Regex regex) => new NativeRegexSearchBackward(document, regex, MaxGuaranteedSearchResultLength);
}
