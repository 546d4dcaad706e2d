using System;
using CYMENEX.DirectX.Common.DirectWrite;
using CYMENEX.DirectX.NativeInterop;
using CYMENEX.DirectX.NativeInterop.DirectWrite;

namespace CYMENEX.DirectWrite;

/// <summary>
/// Represents a portion of text obtained as a result of text analysis.
/// </summary>
public class TextAnalysisRun : IDisposable
{
    private readonly int startPos;
    private int endPos;
    private int bidiLevel;
    private bool isNumberSubstituted;
    private DWRITE_SCRIPT_ANALYSIS script;
    private DWriteNumberSubstitution numberSubstitution;
    private bool isSideways;

    /// <summary>
    /// The starting position of the range (the first character of a run).
    /// </summary>
    /// <value>
    /// The starting position of the range.
    /// </value>
    public int StartPos
    {
        get => startPos;
    }
    /// <summary>
    /// The ending position of the range.
    /// </summary>
    /// <value>
    /// The ending position.
    /// </value>
    public int EndPos
    {
        get => endPos;
    }
    /// <summary>
    /// Obtains the length of the run.
    /// </summary>
    /// <value>
    /// The length of the run.
    /// </value>
    public int Length
    {
        // Both ends are inclusive: a run 3..7 has length 5, and a run 0..-1 has length 0.
        get => endPos - startPos + 1;
    }
    /// <summary>
    /// Gets or sets the bidirectional level.
    /// </summary>
    /// <value>
    /// The bidirectional level.
    /// </value>
    public int BidiLevel
    {
        get => bidiLevel;
        set => bidiLevel = value;
    }
    /// <summary>
    /// Obtains an indicator of whether number substitution is applied.
    /// </summary>
    /// <value>
    /// <i>true</i> if number substitution is applied; otherwise, <i>false</i>.
    /// </value>
    public bool IsNumberSubstituted
    {
        // True when this run holds a substitution object or was split from a run that did.
        get => isNumberSubstituted || numberSubstitution != null;
    }
    /// <summary>
    /// Obtains an indicator of whether the text for this run is vertical.
    /// </summary>
    /// <value>
    /// <i>true</i> if the run is vertical; otherwise, <i>false</i>.
    /// </value>
    public bool IsSideways
    {
        get => isSideways; 
    }
    /// <summary>
    /// Gets or sets script analysis data.
    /// </summary>
    /// <value>
    /// The script analysis data.
    /// </value>
    internal DWRITE_SCRIPT_ANALYSIS Script
    {
        get => script;
        set => script = value;
    }
    /// <summary>
    /// Gets or sets the number substitution object.
    /// </summary>
    /// <value>
    /// The number substitution object.
    /// </value>
    internal DWriteNumberSubstitution NumberSubstitution
    {
        get => numberSubstitution;
        set => numberSubstitution = value;
    }

    public TextAnalysisRun(int startPos, int endPos, int bidiLevel)
    {
        this.startPos = startPos;
        this.endPos = endPos;
        this.bidiLevel = bidiLevel;
    }

    public TextAnalysisRun Split(int splitPosition)
    {
        // This run keeps startPos..splitPosition-1 and the new run takes splitPosition..endPos.
        // Run 0..9 split at 4 gives 0..3 and 4..9. The start never changes, only the end shrinks.
        TextAnalysisRun newRun = new(splitPosition, endPos, bidiLevel);
        endPos = splitPosition - 1;
        newRun.isSideways = isSideways;
        newRun.script = script;
        // The number substitution object is not passed on, so only this run disposes it.
        newRun.isNumberSubstituted = IsNumberSubstituted;

        return newRun;
    }

    public bool ContainsTextPosition(int desiredTextPosition)
    {
        // Both bounds are inclusive, matching Length.
        return desiredTextPosition >= startPos && desiredTextPosition <= endPos;
    }

    public void Dispose()
    {
        // Each run owns its number substitution object.
        numberSubstitution?.Dispose();
    }
}
