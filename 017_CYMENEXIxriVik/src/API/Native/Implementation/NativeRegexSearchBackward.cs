using System.Text.RegularExpressions;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native.Implementation;

public class NativeRegexSearchBackward : NativeRegexSearch
{
    public NativeRegexSearchBackward(NativeSubDocument document, Regex regex, int maxGuaranteedSearchResultLength) : base(document, regex, maxGuaranteedSearchResultLength)
    {
    }

    protected internal override NativeMatch NextMatch(Match match, DocumentRange range)
    {
        DocumentRange innerRange = match.GetRange();
        // The next search runs from the range start up to the previous match's start;
        // with a range starting at 10 and a match starting at 25, it spans 15 characters.
        int nextLength = innerRange.Start.LogPosition - range.Start.LogPosition;
        DocumentRange nextRange = Document.CreateRange(range.Start, nextLength);
        return Match(nextRange);
    }

    protected override BufferedRegexSearchBase CreateRegexSearch() => new BufferedRegexSearchBackward(Document.PieceTable, Regex, MaxGuaranteedSearchResultLength);
}
