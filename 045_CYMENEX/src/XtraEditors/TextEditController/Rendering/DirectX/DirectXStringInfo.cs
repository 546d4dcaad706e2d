/*
 * Wraps one string for the DirectX text path, measuring and drawing it through the GraphicsCache.
 * It uses the font set by SetFontInternal or, when none is set, the provider's font metrics font.
 * UpdateLine builds a password mask for the line when the owner supplies a password character,
 * then clears the line's cached char data and width.
 */
using System;
using System.Drawing;
using CYMENEX.Utils;
using CYMENEX.Utils.Drawing;
using CYMENEX.XtraEditors.TextEdit;
using CYMENEX.XtraEditors.TextEditController.InputHandler;

namespace CYMENEX.XtraEditors.TextEditController.Rendering.DirectX
{
    internal class DirectXStringInfo : BaseStringInfo
    {
        public DirectXStringInfo(DirectXTextProvider provider)
        {
            Provider = provider;
        }
        public static DirectXStringInfo Initialize(DirectXTextProvider provider, string txt)
        {
            return new DirectXStringInfo(provider) { text = txt };
        }
        private DirectXTextProvider Provider { get; set; }

        public override void Dispose()
        {
            Provider = null;
        }

        private string text;
        private Font font;

        protected internal override void SetFontInternal(Font font)
        {
            this.font = font;
        }
        private Font Font
        {
            get { return font == null ? Provider.FontMetrics.Font : font; }
        }
        public override Size GetSizeCore(GraphicsCache cache)
        {
            return cache.Paint.CalcTextSizeInt(cache.Graphics, text, Font, StringFormatInfo.GenericDefault, int.MaxValue);
        }
        public override void Draw(GraphicsCache cache, IntPtr hdc, Rectangle destRectangle, Rectangle clipBounds, Color foreColor, StringFormat format)
        {
            // When the clip covers the target horizontally, the text is drawn directly; otherwise
            // the clip is set around the draw and restored after it.
            if (clipBounds.Right >= destRectangle.Right && clipBounds.X <= destRectangle.X)
                cache.DrawString(text, Font, cache.GetSolidBrush(foreColor), destRectangle, format);
            else
            {
                GraphicsClipState state = cache.SaveAndSetClip(clipBounds, true);
                cache.DrawString(text, Font, cache.GetSolidBrush(foreColor), destRectangle, format);
                cache.RestoreClipRelease(state);
            }
        }
        private bool GetPasswordChar(out char passChar)
        {
            return Provider.Owner.TryGetPasswordChar(out passChar);
        }
        public override void UpdateLine(GraphicsCache cache, DocumentLine line, int maxWidth)
        {
            CheckPasswordText(cache, maxWidth, line);
            line.CharInfos = null;
            line.MaxWidth = -1;
        }
        void CheckPasswordText(GraphicsCache cache, int maxWidth, DocumentLine line)
        {
            // Prompt text is shown as it is, without a mask.
            if (line.IsPromptText) return;
            char passChar;
            if (!GetPasswordChar(out passChar)) return;
            // The mask character is measured once with the current font, and that width drives the
            // sub-line split.
            int charWih = (int)cache.CalcTextSize(passChar.ToString(), Font).Width;
            DocumentLayoutCalculator.PopulateSubLineListCore(line, maxWidth, charWih);
            int index = 0;
            char[] pass = new char[line.Text.Length];
            for (int i = 0; i < line.SubLineCount; i++)
            {
                DocumentSubLineInfo subLine = line.SubLineList[i];
                // Indexes between sub-lines become spaces, and each sub-line's own range becomes
                // the password character. For example, sub-lines at 0 with length 3 and at 4 with
                // length 2 give three mask characters, a space, then two more.
                while (index < subLine.StartIndex)
                    pass[index++] = ' ';

                while (index < subLine.StartIndex + subLine.Length)
                    pass[index++] = passChar;
            }
            line.PassText = new string(pass);
        }
    }
}
