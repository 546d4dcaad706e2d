/*
 * Computes the size and sub-line layout of one document line, measuring through either GDI
 * character data or DirectX text metrics. UpdateLineBounds is the entry point. It first refreshes
 * the wrapped sub-lines with SetLineMaxWidth. It then measures the line directly or, when the line
 * carries blocks built by CreateLineBlocks, flows those blocks left to right into sub-lines with
 * CalculateLineBlocks. That flow splits each block into segments through CalculateBlockPartsCore
 * and positions them. CheckLineBlockBounds then attaches segments to their sub-lines, aligns them
 * vertically and reorders them when block screen order differs from text order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.Utils.DirectXPaint;
using CYMENEX.XtraEditors.TextEdit;
using CYMENEX.XtraEditors.TextEditController.Rendering.Uniscribe;
using CYMENEX.XtraEditors.TextEditController.Win32;
using Block = CYMENEX.XtraEditors.TextEdit.Block;
using Size = System.Drawing.Size;
using Padding = System.Windows.Forms.Padding;

namespace CYMENEX.XtraEditors.TextEditController.InputHandler {
    // Document layout calculator
    class DocumentLayoutCalculator {
        /// <summary>
        /// Width limit used instead of the text area width when word wrap is off, so block and
        /// DirectX measurement get practically unlimited room.
        /// </summary>
        static readonly int MaxWidth = 1000000;

        public readonly UniscribeTextProvider Provider;

        public DocumentLayoutCalculator(UniscribeTextProvider provider) {
            this.Provider = provider;
        }

        #region Core calculation

        /// <summary>
        /// SetLineMaxWidth must run first so SubLineList matches maxWidth before the GDI branch
        /// reads sub-line widths. maxWidth controls sub-line wrapping, while lineMaxWidth limits
        /// block and DirectX measurement.
        /// </summary>
        public virtual void UpdateLineBounds(GraphicsCache cache, DocumentLine line, int index, int top, int textAreaWidth, int maxWidth) {
            SetLineMaxWidth(line, maxWidth, Provider.IsRightToLeft);
            int lineMaxWidth = Provider.Owner.WordWrap ? textAreaWidth : MaxWidth;
			Size size;
			GDIFontMetrics metrics = this.Provider.FontMetrics;
            // Empty text is not measured: it gets zero width and the provider's LineHeight, which
            // is still raised to the font height below if smaller.
            if (string.IsNullOrEmpty(line.Text))
                size = new Size(0, Provider.LineHeight);
			else if(line.Blocks != null)
				size = CalculateLineBlocks(cache, line, lineMaxWidth, this.Provider);
			else {
				// DirectX measures the whole display text in one call, wrapped at lineMaxWidth,
				// instead of relying on the GDI sub-line list.
				if(cache.UseDirectXPaint) {
					using(StringFormat format = Provider.CreateStringFormat())
					using(SafeForcedXPaintDpiChange.Create(cache)) {
						SizeF lineSize = cache.Paint.CalcTextSize(cache.Graphics, line.GetDisplayText(), metrics.Font, format, lineMaxWidth);
						size = lineSize.ToSize();
					}
				} else {
                    int width = 0;
					int count = line.SubLineCount;
                    for(int i = 0; i < count; i++) {
                        DocumentSubLineInfo info = line.SubLineList[i];
                        width = Math.Max(width, info.Width);
                    }
					size = new Size(width, count * metrics.Height);
				}
			}
			int fontHeight = metrics.Height;
            line.FontHeight = fontHeight;
            // A zero count or zero-height DirectX result still yields one font-height row.
            if (size.Height < fontHeight)
                size.Height = fontHeight;
            line.Size = size;
            line.Top = top;
        }

	    /// <summary>
	    /// One sub-line of a block layout: Width is the space used, Height the row height including
	    /// padding and custom line height, ContentHeight the tallest unpadded content. Segments is
	    /// filled by CheckLineBlockBounds.
	    /// </summary>
	    internal class LineSizeInfo {
            public LineSizeInfo(int width, int height, int contentMaxHeight) {
                Width = width;
                Height = height;
                ContentHeight = contentMaxHeight;
                Segments = new List<Segment>();
            }
            public int Width { get; }
            public int Height { get; }
            public int ContentHeight { get; }
            public Size Size => new Size(Width, Height);
            public List<Segment> Segments { get; set; }
        }

        Size CalculateLineBlocks(GraphicsCache cache, DocumentLine line, int maxWidth, UniscribeTextProvider provider) {
            if(maxWidth <= 0)
                return Size.Empty;
            GDIFontMetrics fontProvider = this.Provider.FontMetrics;
            // A customized line height acts as a minimum height for every sub-line.
            int padding = this.Provider.IsLineHeightCustomized ? this.Provider.LineHeight : 0;
            // currentMaxWidth is the room left on the open sub-line, so its used width is maxWidth
            // - currentMaxWidth. lineRestHeight and contentRestHeight track the tallest row and
            // content seen on it.
            int currentMaxWidth = maxWidth;
            int lineRestHeight = 0;
            int contentRestHeight = 0;
            int totalWidth = 0;
            int posY = 0;
            int subLinesCount = 0;
            Size blockContentSize = Size.Empty;
            List<LineSizeInfo> lineSizeList = new List<LineSizeInfo>();
            Block[] blocks = line.Blocks;
            string lineText = line.GetDisplayText();
            DirectXPaint dxPaint = cache.Paint as DirectXPaint;
            StringFormat stringFormat = this.Provider.CreateStringFormat();
            StringFormatInfo formatInfo = new StringFormatInfo(stringFormat);
            // Global positions must be set before CheckLineBlockBounds compares them.
            UpdateBlocksGlobalPosition(cache, line, blocks, lineText, fontProvider.Font, formatInfo);
            for (int index = 0; index < blocks.Length; index++) {
                Block block = blocks[index];
                Padding blockPadding = block.Padding;
                if (blockPadding.All != 0)
                    blockPadding = ScaleDPI.ScalePadding(blockPadding);
				string blockText = lineText.Substring(block.StartIndex, block.Length);
				int textBlocksCount;
				// The first segment is limited to the room left on the current sub-line minus
				// horizontal padding, and following segments to the full maxWidth.
				Segment[] parts = CalculateBlockPartsCore(line, block, blockText, fontProvider, dxPaint, formatInfo, maxWidth, currentMaxWidth - blockPadding.Horizontal, out textBlocksCount);
                block.IsReady = false;
				// Parts may hold unfilled trailing slots, so only the first textBlocksCount
				// entries are copied.
				if(textBlocksCount == parts.Length)
					block.Segments = parts;
				else {
					Segment[] blockParts = new Segment[textBlocksCount];
					for(int i = 0; i < textBlocksCount;i++)
						blockParts[i] = parts[i];
					block.Segments = blockParts;
				}
				// A block with no segments leaves widths, heights and the sub-line count
				// unchanged.
				if(textBlocksCount != 0) {
				    block.Text = blockText;
				    Segment firstPart = block.Segments[0];
				    blockContentSize = firstPart.Size;
				    // When the first segment plus padding overflows the remaining room, the open
				    // sub-line is closed with its used width and height before placing it.
				    if (blockContentSize.Width + blockPadding.Horizontal > currentMaxWidth) {
				        lineSizeList.Add(new LineSizeInfo(maxWidth - currentMaxWidth, lineRestHeight, contentRestHeight));
				        posY += lineRestHeight;
				        subLinesCount++;
				        currentMaxWidth = maxWidth;
				        lineRestHeight = 0;
				        contentRestHeight = 0;
				    }
				    // x is the width already used on the sub-line plus the left padding; y adds
				    // the top padding to the sub-line's top.
				    firstPart.LocalTextBounds = new Rectangle(maxWidth - currentMaxWidth + blockPadding.Left, posY + blockPadding.Top,
				        blockContentSize.Width, blockContentSize.Height);
				    currentMaxWidth -= blockContentSize.Width + blockPadding.Horizontal;
				    firstPart.SubLineIndex = subLinesCount;
				    // Blocks with content such as an image use its DPI-scaled height; text blocks
				    // use the font height.
				    int contentHeight = block.ContentSize.Height > 0 ? ScaleDPI.ScaleHorizontal(block.ContentSize.Height) : fontProvider.Height;
				    if (contentHeight > contentRestHeight)
				        contentRestHeight = contentHeight;
				    int partHeight = contentHeight + blockPadding.Vertical;
				    if (partHeight > lineRestHeight)
				        lineRestHeight = partHeight;
				    if (padding > lineRestHeight)
				        lineRestHeight = padding;
				    // Saved before a reset so the second segment is placed below the sub-line
				    // holding the first.
				    var verticalOffset = lineRestHeight;
				    // A wrapped block ends the sub-line right after its first segment; the next
				    // sub-line starts with this block's heights.
				    if (textBlocksCount > 1) {
				        lineSizeList.Add(new LineSizeInfo(maxWidth - currentMaxWidth, lineRestHeight, contentRestHeight));
				        subLinesCount++;
				        lineRestHeight = partHeight;
				        contentRestHeight = contentHeight;
				        currentMaxWidth = maxWidth;
				    }
				    for (int i = 1; i < textBlocksCount; i++) {
				        // Later segments move down by the previous row height, which for these
				        // rows is partHeight.
				        posY += i == 1 ? verticalOffset : lineRestHeight;
				        Segment part = block.Segments[i];
				        blockContentSize = part.Size;
				        part.LocalTextBounds = new Rectangle(blockPadding.Left, posY, blockContentSize.Width, blockContentSize.Height);
				        part.SubLineIndex = subLinesCount;
				        // Every segment but the last fills its own sub-line; the last stays open
				        // with the room left after it, so the next block can follow on the same
				        // row.
				        currentMaxWidth = maxWidth - blockContentSize.Width - blockPadding.Horizontal;
				        if (i != textBlocksCount - 1) {
				            lineSizeList.Add(new LineSizeInfo(maxWidth - currentMaxWidth, lineRestHeight, contentRestHeight));
				            subLinesCount++;
				        }
				    }
				    int blockMaxWidth = maxWidth - currentMaxWidth;
				    if (blockMaxWidth > totalWidth)
				        totalWidth = blockMaxWidth;
				    // A full row is closed at once so the next block starts on a fresh sub-line.
				    if (currentMaxWidth <= 0) {
				        lineSizeList.Add(new LineSizeInfo(blockMaxWidth, lineRestHeight, contentRestHeight));
				        subLinesCount++;
				        currentMaxWidth = maxWidth;
				        posY += lineRestHeight;
				        lineRestHeight = 0;
				        contentRestHeight = 0;
				    }
				}
            }
            // Records the sub-line still open after the loop, so every SubLineIndex handed out has
            // an entry.
            if (currentMaxWidth <= maxWidth)
                lineSizeList.Add(new LineSizeInfo(maxWidth - currentMaxWidth, lineRestHeight, contentRestHeight));
            CheckLineBlockBounds(blocks, lineSizeList);
            // A sub-line closed inside the loop resets lineRestHeight to zero, so this adds only
            // the open row's height.
            if (currentMaxWidth > 0)
                posY += lineRestHeight;
            stringFormat.Dispose();
            return new Size(totalWidth, posY);
        }
        /// <summary>
        /// Records for each block the x position of its middle character, used later to detect
        /// blocks whose screen order differs from text order.
        /// </summary>
        void UpdateBlocksGlobalPosition(GraphicsCache cache, DocumentLine line, Block[] blocks, string text, Font font, StringFormatInfo format) {
            int count = blocks.Length;
            int[] charIndices = new int[count];
            for (int i = 0; i < count; i++) {
                Block block = blocks[i];
                // Block 10..14 (start 10, length 5) is sampled at index 12.
                int startIndex = block.StartIndex + block.Length / 2;
                charIndices[i] = startIndex;
            }
            DirectXPaint dxPaint = cache.Paint as DirectXPaint;
            if (dxPaint != null) {
                int[] notDefinedChars;
                float[] charPositions = dxPaint.GetCharPositions(text, font, format, charIndices, out notDefinedChars);
                // With no DirectX positions, blocks keep the GlobalPosition they already had.
                if (charPositions == null) return;
                for (int i = 0; i < count; i++) {
                    blocks[i].GlobalPosition = charPositions[i];
                }
            }
            else {
                for (int i = 0; i < count; i++) {
                    blocks[i].GlobalPosition = line.CharInfos[charIndices[i]].Leading;
                }
            }
        }
        /// <summary>
        /// Links each segment to its sub-line, then shifts it down so its bottom sits at the bottom
        /// of a content band centred in the sub-line, minus the block's bottom padding.
        /// </summary>
        void CheckLineBlockBounds(Block[] blocks, List<LineSizeInfo> lineSizeList) {
            bool needNormalize = false;
            float lastBlockGlobalPosition = -1;
            for (int index = 0; index < blocks.Length; index++) {
                Block block = blocks[index];
                int blockBottomPadding = block.Padding.Bottom;
                if (blockBottomPadding != 0)
                    blockBottomPadding = ScaleDPI.ScaleVertical(blockBottomPadding);
                Segment[] parts = block.Segments;
                float blockGlobalPosition = block.GlobalPosition;
                if (blockGlobalPosition < lastBlockGlobalPosition) {
                    needNormalize = true;
                }
                lastBlockGlobalPosition = blockGlobalPosition;
                for (int i = 0; i < parts.Length; i++) {
                    Segment part = parts[i];
                    var subLineInfo = lineSizeList[part.SubLineIndex];
                    subLineInfo.Segments.Add(part);
                    part.SubLineSize = subLineInfo;
                    part.GlobalIndex = index;
                    part.GlobalPosition = blockGlobalPosition;
                    Rectangle bounds = part.LocalTextBounds;
                    // Sub-line height 24, content height 16, segment height 16, no bottom padding:
                    // Y grows by (24-16)/2 + 16 - 16 = 4.
                    bounds.Y += (subLineInfo.Height - subLineInfo.ContentHeight) / 2
                                + subLineInfo.ContentHeight - bounds.Height - blockBottomPadding;
                    part.LocalTextBounds = bounds;
                }
            }
            // Reordering happens only when some block lies left of an earlier one.
            if (!needNormalize) return;
            for (int i = 0; i < lineSizeList.Count; i++) {
                LineSizeInfo subLine = lineSizeList[i];
                int count = subLine.Segments.Count;
                if (count < 2) continue;
                // Sorts by screen position, breaking ties by block order.
                subLine.Segments.Sort((s1, s2) => s1.GlobalPosition != s2.GlobalPosition
                    ? s1.GlobalPosition > s2.GlobalPosition ? 1 : -1
                    : s1.GlobalIndex > s2.GlobalIndex ? 1 : -1);
                // Reordered segments are packed from x 0 by width alone, with no padding between
                // them.
                int x = 0;
                for (int index = 0; index < count; index++) {
                    Segment segment = subLine.Segments[index];
                    Rectangle bounds = segment.LocalTextBounds;
                    bounds.X = x;
                    segment.LocalTextBounds = bounds;
                    x += bounds.Width;
                }
            }
        }

        CYMENEX.Utils.DPI.ScaleHelper ScaleDPI { get { return this.Provider.Owner.ScaleDPI; } }

        /// <summary>
        /// Splits one block into segments and returns an array that may end in unused slots;
        /// partCount says how many leading entries are filled.
        /// </summary>
        Segment[] CalculateBlockPartsCore(DocumentLine line, Block block, string blockText, GDIFontMetrics fontProvider, DirectXPaint dxPaint, StringFormatInfo formatInfo, int maxWidth, int curMaxWidth, out int partCount) {
            Segment partInfo;
            int count;
            Segment[] residentParts;
            DocumentSubLineInfo[] subLines;
            // A block with content size becomes one segment sized by that content; BestWidth still
            // records the width of the block's text.
            if(!block.ContentSize.IsEmpty) {
                Segment imageBlockInfo = new Segment();
                imageBlockInfo.StartIndex = block.StartIndex;
                imageBlockInfo.Length = block.Length;
                Size contentSize = ScaleDPI.ScaleSize(block.ContentSize);
                imageBlockInfo.Size = contentSize;
                partCount = 1;
                int bestWidth = 0;
                if(dxPaint != null) {
                    // Text is measured without a width limit so the first metric line gives its
                    // unwrapped width; with no lines the content width is used.
                    DirectXTextLineMetrics[] textMetrics = dxPaint.CalcTextLineMetrics(blockText, fontProvider.Font, int.MaxValue, 1000f, int.MaxValue, formatInfo);
                    bestWidth = textMetrics.Length > 0 ? (int)textMetrics[0].Size.Width : contentSize.Width;
                }
                else {
                    int end = block.StartIndex + block.Length;
                    bestWidth += line.GetSegmentWidth(block.StartIndex, end, this.Provider.Owner.TabSpaceCount);
                }
                imageBlockInfo.BestWidth = bestWidth;
                return new Segment[] { imageBlockInfo };
            }
            else {
                partCount = 0;
                if(dxPaint != null) {
                    // Gives DirectX both the full width and the room left on the current sub-line.
                    DirectXTextLineMetrics[] textParts = dxPaint.CalcTextLineMetrics(blockText, fontProvider.Font, maxWidth, 1000f, curMaxWidth, formatInfo);
                    count = textParts.Length;
                    residentParts = new Segment[count];
                    for (int i = 0; i < count; i++) {
                        DirectXTextLineMetrics part = textParts[i];
                        int partLength = part.Length;
                        // Empty or zero-width lines are skipped without moving partCount, leaving
                        // slots at the end of the array.
                        if(partLength == 0 || part.Size.Width == 0) continue;
                        partInfo = new Segment();
                        partInfo.StartIndex = part.StartIndex + block.StartIndex;
                        partInfo.Length = partLength;
                        partInfo.Size = new Size((int)part.Size.Width, (int)part.Size.Height);
                        residentParts[partCount] = partInfo;
                        ++partCount;
                    }
                }
                else {
                    // Wrapping covers the block's characters with an inclusive end index, using
                    // the room left for the first piece and maxWidth for the rest.
                    if(Provider.Owner.WordWrap)
                        subLines = DocumentTextLayoutHelper.PopulateSubLineListCore(null, line.CharInfos, maxWidth, curMaxWidth,
                            block.StartIndex, block.StartIndex + blockText.Length - 1, 0, out count);
                    else {
                        subLines = new DocumentSubLineInfo[] { new DocumentSubLineInfo(block.StartIndex, block.Length) };
                        count = 1;
                    }
                    residentParts = new Segment[count];
                    for (int i = 0; i < count; i++) {
                        DocumentSubLineInfo subLineInfo = subLines[i];
                        int partLength = subLineInfo.Length;
                        if(partLength == 0) continue;
                        partInfo = new Segment();
                        partInfo.StartIndex = subLineInfo.StartIndex;
                        partInfo.Length = partLength;
                        int end = subLineInfo.StartIndex + partLength;
                        int partWidth = line.GetSegmentWidth(subLineInfo.StartIndex, end, this.Provider.Owner.TabSpaceCount);
                        // GDI segments are always one font height tall.
                        partInfo.Size = new Size(partWidth, fontProvider.Height);
                        residentParts[partCount] = partInfo;
                        ++partCount;
                    }
                }
                return residentParts;
            }
        }

    	/// <summary>
    	/// Builds blocks only when custom text drawing has subscribers; otherwise line.Blocks is
    	/// left as it was.
    	/// </summary>
    	public void CreateLineBlocks(DocumentLine line, int lineIndex) {
            if(!this.Provider.Owner.HasCustomDrawTextSubscribers) return;
            CreateLineBlocksCore(line, lineIndex);
        }

        /// <summary>
        /// Raises the highlight event and turns its blocks into a gap-free cover of the line. Line
        /// length 10 with blocks (2,3) and (5,2) becomes (0,2), (2,3), (5,2), (7,3). Gap logic
        /// expects blocks sorted by StartIndex and not overlapping; nothing here reorders them.
        /// </summary>
        void CreateLineBlocksCore(DocumentLine line, int lineIndex) {
            var owner = this.Provider.Owner;
            string lineText = line.GetDisplayText();
            int lineStartIndex = owner.GetLineStartIndex(lineIndex);
            var args = new CYMENEX.XtraEditors.TextEditCustomHighlightTextEventArgs(lineIndex, lineText, lineStartIndex, owner.IsMonospaceFont);
            owner.RaiseCustomHighlightText(args);
            List<Block> highlightedBlocks = args.Blocks;
            // The array built at the end replaces this assignment.
            if (highlightedBlocks.Count == 0)
                line.Blocks = new Block[] { new Block(0, lineText.Length) };
            int lineLength = lineText.Length;
            int emptyBlocksCount = 0;
            int previousBlockEnd = 0;
            for (int index = 0; index < highlightedBlocks.Count; index++) {
                Block block = highlightedBlocks[index];
                // Clamped into the line: with length 10, (8,5) becomes (8,2) and (12,3) becomes
                // (10,0).
                if (block.Length < 0)
                    block.Length = 0;
                if (block.StartIndex < 0)
                    block.StartIndex = 0;
                if (block.StartIndex > lineLength)
                    block.StartIndex = lineLength;
                if (block.StartIndex + block.Length > lineLength)
                    block.Length = lineLength - block.StartIndex;
                // The first pass only counts gaps so the result array can be sized exactly.
                if (previousBlockEnd != block.StartIndex)
                    emptyBlocksCount++;
                previousBlockEnd = block.StartIndex + block.Length;
            }
            if (previousBlockEnd != lineLength)
                emptyBlocksCount++;
            Block[] resultArray = new Block[highlightedBlocks.Count + emptyBlocksCount];
            int resultIndex = 0;
            previousBlockEnd = 0;
            for (int index = 0; index < highlightedBlocks.Count; index++) {
                Block block = highlightedBlocks[index];
                if (previousBlockEnd != block.StartIndex) {
                    resultArray[resultIndex] = new Block(previousBlockEnd, block.StartIndex - previousBlockEnd);
                    resultIndex++;
                }
                resultArray[resultIndex] = block;
                resultIndex++;
                previousBlockEnd = block.StartIndex + block.Length;
            }
            if (previousBlockEnd != lineLength)
                resultArray[resultIndex] = new Block(previousBlockEnd, lineLength - previousBlockEnd);
            line.Blocks = resultArray;
        }
        #endregion
        #region Support calculation maxWidth
		/// <summary>
		/// Acts as a cache: a negative width counts as 0, and sub-lines are rebuilt only when the
		/// width changes and character data exists. MaxWidth is stored last, after the sub-line
		/// info is recalculated.
		/// </summary>
		public static void SetLineMaxWidth(DocumentLine line, int maxWidth, bool isRightToLeft) {
            if (maxWidth < 0)
                maxWidth = 0;
            if (line.MaxWidth == maxWidth || line.CharInfos == null) return;
            PopulateSubLineListCore(line, maxWidth);
            DocumentTextLayoutHelper.CalculateSubLineListInfo(line.SubLineList, line.SubLineCount, line.CharInfos, isRightToLeft);
            line.MaxWidth = maxWidth;
        }
		/// <summary>
		/// Rewraps the whole line, passing the current SubLineList and forcedWidth to the helper
		/// and storing the returned list and count on the line.
		/// </summary>
		public static void PopulateSubLineListCore(DocumentLine line, int maxWidth, int forcedWidth = 0) {
            int subLinesCount;
            line.SubLineList = DocumentTextLayoutHelper.PopulateSubLineListCore(line.SubLineList, line.CharInfos, maxWidth, maxWidth,
                0, line.Text.Length - 1, forcedWidth, out subLinesCount);
            line.SubLineCount = subLinesCount;
        }
        #endregion
    }
}
