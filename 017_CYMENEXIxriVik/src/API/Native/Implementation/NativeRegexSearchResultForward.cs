/*
 * A forward search result whose search is a NativeRegexSearchForward. That search is built for the
 * given document and regex and carries over this result's maximum guaranteed search result length.
 */
using System.Text.RegularExpressions;

namespace CYMENEX.IxriVik.API.Native.Implementation;

public class NativeRegexSearchResultForward : NativeRegexSearchResult
{
    public NativeRegexSearchResultForward(NativeSubDocument document, Regex regex, DocumentRange range, int maxGuaranteedSearchResultLength) : base(document, regex, range, maxGuaranteedSearchResultLength)
    {
    }

    protected override NativeRegexSearch CreateRegexSearch(NativeSubDocument document, Regex regex) => new NativeRegexSearchForward(document, regex, MaxGuaranteedSearchResultLength);
}
