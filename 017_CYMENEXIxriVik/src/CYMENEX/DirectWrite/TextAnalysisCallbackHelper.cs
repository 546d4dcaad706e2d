using System;
using System.Collections.Generic;
using CYMENEX.DirectX.Common;
using CYMENEX.DirectX.Common.DirectWrite;
using CYMENEX.DirectX.NativeInterop;
using CYMENEX.DirectX.NativeInterop.CCW;
using CYMENEX.DirectX.NativeInterop.DirectWrite;
using CYMENEX.DirectX.NativeInterop.DirectWrite.CCW;
using Marshaler = CYMENEX.DirectX.Common.Marshaler;

namespace CYMENEX.DirectWrite;

/// <summary>
/// Represents a CCW object implementing the IDWriteTextAnalysisSource and IDWriteTextAnalysisSink interfaces.
/// </summary>
internal class TextAnalysisCallbackHelper : ComCallableWrapperBase, IDWriteTextAnalysisSourceCCW, IDWriteTextAnalysisSinkCCW
{
    private readonly List<TextAnalysisRun> runs = new();
    private readonly StringMarshaler text;
    private readonly StringMarshaler localeName;
    private readonly int textLength;
    private readonly DWRITE_READING_DIRECTION readingDirection;
    private readonly DWRITE_LINE_BREAKPOINT[] breakpoints;
    private int currentRunIndex;

    /// <summary>
    /// Creates an instance of the TextAnalysisCallbackHelper class.
    /// </summary>
    /// <param name="text"> The text to process. </param>
    /// <param name="textLength"> The text length. </param>
    /// <param name="rtlParagraph"> Indicates whether the paragraph is a right-to-left paragraph. </param>
    /// <param name="localeName"> Indicates the base culture of the text. </param>
    /// <returns>
    /// The callback wrapper, which should be disposed when it is no longer required.
    /// </returns>
    public static ICCWWrapper<TextAnalysisCallbackHelper> Create(string text, int textLength, bool rtlParagraph, string localeName)
    {
        // The returned wrapper owns the helper; disposing it releases the marshaled text and
        // locale strings.
        return new CCWWrapper<TextAnalysisCallbackHelper>(new TextAnalysisCallbackHelper(text, textLength, rtlParagraph, localeName));
    }

    /// <summary>
    /// Obtains a list of text runs obtained as the results of text analysis.
    /// </summary>
    /// <value>
    /// The list of text analysis runs.
    /// </value>
    public List<TextAnalysisRun> Runs
    {
        get => runs;
    }

    /// <summary>
    /// Obtains the text length.
    /// </summary>
    /// <value>
    /// The text length, as the number of characters.
    /// </value>
    public int TextLength
    {
        get => textLength;
    }

    /// <summary>
    /// Obtains breakpoints obtained as the result of analysis.
    /// </summary>
    internal DWRITE_LINE_BREAKPOINT[] Breakpoints
    {
        get => breakpoints;
    }

    /// <summary>
    /// Both interface views share this one object, so the source and sink callbacks read and write
    /// the same runs and breakpoints.
    /// </summary>
    IntPtr IComCallableWrapper<IDWriteTextAnalysisSourceCCW>.NativeObject
    {
        get => QueryInterface<IDWriteTextAnalysisSourceCCW>();
    }

    IntPtr IComCallableWrapper<IDWriteTextAnalysisSinkCCW>.NativeObject
    {
        get => QueryInterface<IDWriteTextAnalysisSinkCCW>();
    }

    private TextAnalysisCallbackHelper(string text, int textLength, bool rtlParagraph, string localeName)
    {
        readingDirection = rtlParagraph ? DWRITE_READING_DIRECTION.RIGHT_TO_LEFT : DWRITE_READING_DIRECTION.LEFT_TO_RIGHT;
        this.text = new StringMarshaler(text);
        this.textLength = textLength;
        this.localeName = localeName != null ? new StringMarshaler(localeName) : null;
        // Start with one run over the whole text. The end is inclusive, hence textLength - 1. The
        // run gets bidi level 1 for a right-to-left paragraph and 0 otherwise.
        runs.Add(new TextAnalysisRun(0, textLength - 1, rtlParagraph ? 1 : 0));
        // One breakpoint entry per character, indexed by absolute text position.
        breakpoints = new DWRITE_LINE_BREAKPOINT[textLength];
    }

    /// <summary>
    /// Moves to the following text analysis run.
    /// </summary>
    /// <param name="textLength">The length of the text run to fetch.</param>
    /// <returns>
    /// The number of characters that could not be associated with the current run.
    /// </returns>
    private int FetchNextRun(int textLength)
    {
        // Returns how many requested characters remain after the current run is used. For run 0..9
        // and a request of 4, the run splits into 0..3 and 4..9, the index moves to 4..9, and 0 is
        // returned. For a request of 15 on that run, the index moves on and 5 is returned.
        int nRunLength = runs[currentRunIndex].Length;

        if (textLength < nRunLength)
        {
            nRunLength = textLength;
            int nStartPos = runs[currentRunIndex].StartPos;

            SplitCurrentRun(nStartPos + nRunLength);
        }
        else
            currentRunIndex++;

        return textLength - nRunLength;
    }

    private void SetCurrentRun(int textPosition)
    {
        // Fast path: consecutive callbacks usually continue where the last one stopped. The count
        // check is needed because FetchNextRun can move the index past the last run.
        if (currentRunIndex < runs.Count && runs[currentRunIndex].ContainsTextPosition(textPosition)) return;

        currentRunIndex = runs.FindIndex(lr => lr.ContainsTextPosition(textPosition));
    }

    private void SplitCurrentRun(int splitPosition)
    {
        // No split when the run already starts here. After a split, the index points at the part
        // starting at splitPosition.
        if (splitPosition > runs[currentRunIndex].StartPos)
        {
            runs.Insert(currentRunIndex + 1, runs[currentRunIndex].Split(splitPosition));
            currentRunIndex++;
        }
    }

    #region implementation of IDWriteTextAnalysisSourceCCW interface

    int IDWriteTextAnalysisSourceCCW.GetTextBeforePosition(int textPosition, out IntPtr textString, out int textLength)
    {
        // Hands back the start of the text, with every character before textPosition as its
        // length. Out-of-range positions get a null pointer and zero length.
        if (textPosition >= 0 && textPosition < this.textLength)
        {
            textString = text.Pointer;
            textLength = textPosition;
        }
        else
        {
            textString = IntPtr.Zero;
            textLength = 0;
        }

        return 0;
    }

    DWRITE_READING_DIRECTION IDWriteTextAnalysisSourceCCW.GetParagraphReadingDirection()
    {
        return readingDirection;
    }

    int IDWriteTextAnalysisSourceCCW.GetLocaleName(int textPosition, out int textLength, out IntPtr localeName)
    {
        // One locale covers the rest of the text. For length 20 and position 5, 15 characters are
        // reported. A null locale yields a null pointer.
        textLength = this.textLength - textPosition;
        localeName = this.localeName?.Pointer ?? IntPtr.Zero;

        return 0;
    }

    int IDWriteTextAnalysisSourceCCW.GetNumberSubstitution(int textPosition, out int textLength, out IntPtr numberSubstitution)
    {
        // No number substitution is supplied for any character.
        textLength = this.textLength - textPosition;
        numberSubstitution = IntPtr.Zero;

        return 0;
    }
    #endregion implementation of IDWriteTextAnalysisSourceCCW Interface

    #region implementation of the IDWriteTextAnalysisSinkCCW interface

    int IDWriteTextAnalysisSinkCCW.SetScriptAnalysis(int textPosition, int textLength, ref DWRITE_SCRIPT_ANALYSIS scriptAnalysis)
    {
        // Make the current run begin exactly at textPosition before values are assigned.
        SetCurrentRun(textPosition);
        SplitCurrentRun(textPosition);
        while (textLength > 0)
        {
            TextAnalysisRun run = runs[currentRunIndex];
            textLength = FetchNextRun(textLength);
            // The run is taken before FetchNextRun moves the index. It is assigned after any
            // split, so the new value stays on the head part and the tail keeps the value Split
            // copied.
            run.Script = scriptAnalysis;
        }

        return 0;
    }

    int IDWriteTextAnalysisSinkCCW.SetLineBreakpoints(int textPosition, int textLength, DWRITE_LINE_BREAKPOINT[] lineBreakpoints)
    {
        // Element i - textPosition of the reported array belongs to character i of the whole text.
        for (int i = textPosition; i < textPosition + lineBreakpoints.Length; i++)
            breakpoints[i] = lineBreakpoints[i - textPosition];

        return 0;
    }

    int IDWriteTextAnalysisSinkCCW.SetBidiLevel(int textPosition, int textLength, byte explicitLevel, byte resolvedLevel)
    {
        SetCurrentRun(textPosition);
        SplitCurrentRun(textPosition);
        while (textLength > 0)
        {
            TextAnalysisRun run = runs[currentRunIndex];
            textLength = FetchNextRun(textLength);
            // Assigned after the split for the same reason as in SetScriptAnalysis, because Split
            // copies the bidi level into the tail.
            run.BidiLevel = resolvedLevel;
        }

        return 0;
    }

    int IDWriteTextAnalysisSinkCCW.SetNumberSubstitution(int textPosition, int textLength, DWriteNumberSubstitution numberSubstitution)
    {
        SetCurrentRun(textPosition);
        SplitCurrentRun(textPosition);
        while (textLength > 0)
        {
            TextAnalysisRun run = runs[currentRunIndex];
            textLength = FetchNextRun(textLength);
            run.NumberSubstitution = numberSubstitution;
        }

        return 0;
    }
    #endregion

    protected override void FreeResources()
    {
        base.FreeResources();
        // localeName is null when no locale was given.
        localeName?.Dispose();
        text.Dispose();
    }
}
