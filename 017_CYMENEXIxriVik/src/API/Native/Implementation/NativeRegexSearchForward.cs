/*
 * Finds regex matches front to back within a document range. After each match, the next search
 * covers only the text from that match's end to the range end. The buffered search works over the
 * document's piece table.
 */
using System.Text.RegularExpressions;
using CYMENEX.IxriVik.Model;

namespace CYMENEX.IxriVik.API.Native.Implementation;

public class NativeRegexSearchForward : NativeRegexSearch
{
    public NativeRegexSearchForward(NativeSubDocument document, Regex regex, int maxGuaranteedSearchResultLength) : base(document, regex, maxGuaranteedSearchResultLength)
    {
    }

    protected internal override NativeMatch NextMatch(Match match, DocumentRange range)
    {
        DocumentRange innerRange = match.GetRange();
        // With a range ending at 50 and a match ending at 30, the next search starts at 30 and
        // spans 20 characters.
        int nextLength = range.End.LogPosition - innerRange.End.LogPosition;
        DocumentRange nextRange = Document.CreateRange(innerRange.End, nextLength);
        return Match(nextRange);
    }

    protected override BufferedRegexSearchBase CreateRegexSearch() => new BufferedRegexSearchForward(Document.PieceTable, Regex, MaxGuaranteedSearchResultLength);
}
