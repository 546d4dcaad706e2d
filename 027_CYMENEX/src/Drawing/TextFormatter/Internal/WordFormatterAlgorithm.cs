/*
 * Base for word-layout strategies: each keeps its constructor's WordFormatter and overrides
 * placing words on lines, closing the last line and choosing the next mode.
 */
namespace CYMENEX.Drawing.TextFormatter.Internal {
    public abstract class WordFormatterAlgorithm {
        protected WordFormatter formatter;
        public WordFormatterAlgorithm(WordFormatter formatter) {
            this.formatter = formatter;
        }
        public abstract bool ApplyWordToLines(Word word);
        public abstract void FormatLastLine(Word word);
        public abstract void SetNextMode(Word word);
        public abstract bool SupportsMode(WordFormatMode mode);
    }
}
